/*
 * Returns the obscured base value times the inherited multiplier on every read; example: base 2
 * with multiplier 1.5 gives 3.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class MultipliedObscuredFloat : MultipliedValue{
	public ObscuredFloat originValue;

	public MultipliedObscuredFloat(ObscuredFloat multiplier, ObscuredFloat originValue) : base(multiplier){
		this.originValue = originValue;
	}

	public ObscuredFloat Value{
		get{
			return originValue * this.multiplier;
		}
	}
}
