/*
 * Reads and changes a player's booster state held in the injected PlayerBoosterData: an unlock
 * flag per booster type and two counts, one for the player's own stock and one for a system stock.
 * Each public method maps a BoosterType to the matching fields through a switch, and a type
 * outside the six handled reads as false or 0 and is not written. Totals add both stocks, spending
 * draws from the system stock first, and adding clears a negative count before the addition. Set
 * and Add report to listeners through BoosterGetSignal, while unlocking and spending fire nothing.
 */
using UnityEngine;
using Zenject;
using UniRx;
using CodeStage.AntiCheat.ObscuredTypes;


namespace Fentaza.Dreamscapes
{
	public class PlayerBoosterDataMutator
	{
		/// <summary>
		/// Shared state; every method works on the .Value of its flags and counts, and the class
		/// keeps no copy of its own.
		/// </summary>
		[Inject] private PlayerBoosterData playerBoosterData;
		/// <summary>
		/// Fired by SetBoosterAmount when fireSignal is true and by AddBoosterAmount for positive
		/// additions.
		/// </summary>
		[Inject] private GlobalSignal.BoosterGetSignal boosterGetSignal;

		/// <summary>
		/// Zenject fills the [Inject] fields after construction, so the constructor must not touch
		/// them.
		/// </summary>
		public PlayerBoosterDataMutator ()
		{
		}

		public bool IsBoosterUnlock(BoosterType boosterType)
		{
			switch (boosterType)
			{
				case BoosterType.SHOVEL:
					return playerBoosterData.shovelUnlocked.Value;
				case BoosterType.SHOVEL_STRIPE:
					return playerBoosterData.shovelStripeUnlocked.Value;
				case BoosterType.SHOVEL_AREA:
					return playerBoosterData.shovelAreaUnlocked.Value;
				case BoosterType.DOUBLE_FLYING:
					return playerBoosterData.boosterDoubleFlyingUnlocked.Value;
				case BoosterType.RAINBOW:
					return playerBoosterData.boosterRainbowUnlocked.Value;
				case BoosterType.STRIPE_AREA:
					return playerBoosterData.boosterStripeAreaUnlocked.Value;
			}

			// Reached for any booster type without a case, so such a type always reads as locked.
			return false;
		}

		/// <summary>
		/// Types without a case are ignored silently, and no signal fires for a change of unlock
		/// state.
		/// </summary>
		public void SetBoosterUnlock(BoosterType boosterType, bool val)
		{
			switch (boosterType)
			{
				case BoosterType.STRIPE_AREA:
					playerBoosterData.boosterStripeAreaUnlocked.Value = val;
					break;
				case BoosterType.RAINBOW:
					playerBoosterData.boosterRainbowUnlocked.Value = val;
					break;
				case BoosterType.DOUBLE_FLYING:
					playerBoosterData.boosterDoubleFlyingUnlocked.Value = val;
					break;
				case BoosterType.SHOVEL:
					playerBoosterData.shovelUnlocked.Value = val;
					break;
				case BoosterType.SHOVEL_STRIPE:
					playerBoosterData.shovelStripeUnlocked.Value = val;
					break;
				case BoosterType.SHOVEL_AREA:
					playerBoosterData.shovelAreaUnlocked.Value = val;
					break;
			}
		}

		public int GetBoosterAmount(BoosterType boosterType)
		{
			switch (boosterType)
			{
				case BoosterType.STRIPE_AREA:
					// Each total is player stock plus system stock: 2 owned plus 1 from the system
					// returns 3.
					return playerBoosterData.boosterStripeArea.Value + playerBoosterData.systemBoosterStripeArea.Value;
				case BoosterType.RAINBOW:
					return playerBoosterData.boosterRainbow.Value + playerBoosterData.systemBoosterRainbow.Value;
				case BoosterType.DOUBLE_FLYING:
					return playerBoosterData.boosterDoubleFlying.Value + playerBoosterData.systemBoosterDoubleFlying.Value;
				case BoosterType.SHOVEL:
					return playerBoosterData.shovel.Value + playerBoosterData.systemShovel.Value;
				case BoosterType.SHOVEL_STRIPE:
					return playerBoosterData.shovelStripe.Value + playerBoosterData.systemShovelStripe.Value;
				case BoosterType.SHOVEL_AREA:
					return playerBoosterData.shovelArea.Value + playerBoosterData.systemShovelArea.Value;
			}

			return 0;
		}

		public int GetBoosterAmount(BoosterType boosterType, PlayerBoosterSource source)
		{
			// Any source other than PLAYER selects the system counts in the else branch.
			if (source == PlayerBoosterSource.PLAYER)
			{
				switch (boosterType)
				{
					case BoosterType.SHOVEL:
						return playerBoosterData.shovel.Value;
					case BoosterType.SHOVEL_STRIPE:
						return playerBoosterData.shovelStripe.Value;
					case BoosterType.SHOVEL_AREA:
						return playerBoosterData.shovelArea.Value;
					case BoosterType.DOUBLE_FLYING:
						return playerBoosterData.boosterDoubleFlying.Value;
					case BoosterType.RAINBOW:
						return playerBoosterData.boosterRainbow.Value;
					case BoosterType.STRIPE_AREA:
						return playerBoosterData.boosterStripeArea.Value;
				}
			}
			else
			{
				switch (boosterType)
				{
					case BoosterType.SHOVEL:
						return playerBoosterData.systemShovel.Value;
					case BoosterType.SHOVEL_STRIPE:
						return playerBoosterData.systemShovelStripe.Value;
					case BoosterType.SHOVEL_AREA:
						return playerBoosterData.systemShovelArea.Value;
					case BoosterType.DOUBLE_FLYING:
						return playerBoosterData.systemBoosterDoubleFlying.Value;
					case BoosterType.RAINBOW:
						return playerBoosterData.systemBoosterRainbow.Value;
					case BoosterType.STRIPE_AREA:
						return playerBoosterData.systemBoosterStripeArea.Value;
				}
			}

			return 0;
		}

		/// <summary>
		/// Overwrites one stock rather than adding to it. The signal fires after the switch with
		/// val itself, even for a type that had no case and even when val is 0; passing fireSignal
		/// false changes a count silently.
		/// </summary>
		public void SetBoosterAmount(BoosterType boosterType, int val, PlayerBoosterSource source = PlayerBoosterSource.PLAYER, bool fireSignal = true)
		{
			if (source == PlayerBoosterSource.PLAYER)
			{
				switch (boosterType)
				{
					case BoosterType.STRIPE_AREA:
						playerBoosterData.boosterStripeArea.Value = val;
						break;
					case BoosterType.RAINBOW:
						playerBoosterData.boosterRainbow.Value = val;
						break;
					case BoosterType.DOUBLE_FLYING:
						playerBoosterData.boosterDoubleFlying.Value = val;
						break;
					case BoosterType.SHOVEL:
						playerBoosterData.shovel.Value = val;
						break;
					case BoosterType.SHOVEL_STRIPE:
						playerBoosterData.shovelStripe.Value = val;
						break;
					case BoosterType.SHOVEL_AREA:
						playerBoosterData.shovelArea.Value = val;
						break;
				}
			}
			else
			{
				switch (boosterType)
				{
					case BoosterType.STRIPE_AREA:
						playerBoosterData.systemBoosterStripeArea.Value = val;
						break;
					case BoosterType.RAINBOW:
						playerBoosterData.systemBoosterRainbow.Value = val;
						break;
					case BoosterType.DOUBLE_FLYING:
						playerBoosterData.systemBoosterDoubleFlying.Value = val;
						break;
					case BoosterType.SHOVEL:
						playerBoosterData.systemShovel.Value = val;
						break;
					case BoosterType.SHOVEL_STRIPE:
						playerBoosterData.systemShovelStripe.Value = val;
						break;
					case BoosterType.SHOVEL_AREA:
						playerBoosterData.systemShovelArea.Value = val;
						break;
				}
			}

			if (fireSignal)
			{
				boosterGetSignal.Fire(boosterType, val);
			}
		}

		/// <summary>
		/// A negative current count is first reset to 0 so the addition starts from zero: with -2
		/// stored and val 3 the result is 3, not 1. That reset goes through SetBoosterAmount with
		/// its default fireSignal, so listeners also receive a 0 before the final signal.
		/// </summary>
		public void AddBoosterAmount(BoosterType boosterType, int val, PlayerBoosterSource source = PlayerBoosterSource.PLAYER)
		{
			int curr = GetBoosterAmount(boosterType, source);
			if (curr < 0)
			{
				SetBoosterAmount(boosterType, 0, source);
			}

			if (source == PlayerBoosterSource.PLAYER)
			{
				switch (boosterType)
				{
					case BoosterType.STRIPE_AREA:
						playerBoosterData.boosterStripeArea.Value += val;
						break;
					case BoosterType.RAINBOW:
						playerBoosterData.boosterRainbow.Value += val;
						break;
					case BoosterType.DOUBLE_FLYING:
						playerBoosterData.boosterDoubleFlying.Value += val;
						break;
					case BoosterType.SHOVEL:
						playerBoosterData.shovel.Value += val;
						break;
					case BoosterType.SHOVEL_STRIPE:
						playerBoosterData.shovelStripe.Value += val;
						break;
					case BoosterType.SHOVEL_AREA:
						playerBoosterData.shovelArea.Value += val;
						break;
				}
			}
			else
			{
				switch (boosterType)
				{
					case BoosterType.STRIPE_AREA:
						playerBoosterData.systemBoosterStripeArea.Value += val;
						break;
					case BoosterType.RAINBOW:
						playerBoosterData.systemBoosterRainbow.Value += val;
						break;
					case BoosterType.DOUBLE_FLYING:
						playerBoosterData.systemBoosterDoubleFlying.Value += val;
						break;
					case BoosterType.SHOVEL:
						playerBoosterData.systemShovel.Value += val;
						break;
					case BoosterType.SHOVEL_STRIPE:
						playerBoosterData.systemShovelStripe.Value += val;
						break;
					case BoosterType.SHOVEL_AREA:
						playerBoosterData.systemShovelArea.Value += val;
						break;
				}
			}

			// Only positive additions are reported, and with the added amount rather than the new
			// total; a negative val lowers the count with no signal and no floor.
			if (val > 0)
			{
				boosterGetSignal.Fire(boosterType, val);
			}
		}

		/// <summary>
		/// Picks one stock and takes the whole val from it with no split across stocks: system 1
		/// and player 4 with val 2 leaves system at -1 and player at 4. A system count of 0 or
		/// below sends the spend to the player stock.
		/// </summary>
		public void UseBoosterAmount(BoosterType boosterType, int val)
		{
			int systemCount = GetBoosterAmount(boosterType, PlayerBoosterSource.SYSTEM);
			if (systemCount > 0)
			{
				UseBoosterAmount(boosterType, val, PlayerBoosterSource.SYSTEM);
			}
			else
			{
				UseBoosterAmount(boosterType, val, PlayerBoosterSource.PLAYER);
			}
		}

		/// <summary>
		/// Subtracts with no lower bound and fires no signal; a count driven below zero is cleared
		/// by AddBoosterAmount before its next addition, or overwritten by SetBoosterAmount.
		/// </summary>
		public void UseBoosterAmount(BoosterType boosterType, int val, PlayerBoosterSource source)
		{
			if (source == PlayerBoosterSource.PLAYER)
			{
				switch (boosterType)
				{
					case BoosterType.STRIPE_AREA:
						playerBoosterData.boosterStripeArea.Value -= val;
						break;
					case BoosterType.RAINBOW:
						playerBoosterData.boosterRainbow.Value -= val;
						break;
					case BoosterType.DOUBLE_FLYING:
						playerBoosterData.boosterDoubleFlying.Value -= val;
						break;
					case BoosterType.SHOVEL:
						playerBoosterData.shovel.Value -= val;
						break;
					case BoosterType.SHOVEL_STRIPE:
						playerBoosterData.shovelStripe.Value -= val;
						break;
					case BoosterType.SHOVEL_AREA:
						playerBoosterData.shovelArea.Value -= val;
						break;
				}
			}
			else
			{
				switch (boosterType)
				{
					case BoosterType.STRIPE_AREA:
						playerBoosterData.systemBoosterStripeArea.Value -= val;
						break;
					case BoosterType.RAINBOW:
						playerBoosterData.systemBoosterRainbow.Value -= val;
						break;
					case BoosterType.DOUBLE_FLYING:
						playerBoosterData.systemBoosterDoubleFlying.Value -= val;
						break;
					case BoosterType.SHOVEL:
						playerBoosterData.systemShovel.Value -= val;
						break;
					case BoosterType.SHOVEL_STRIPE:
						playerBoosterData.systemShovelStripe.Value -= val;
						break;
					case BoosterType.SHOVEL_AREA:
						playerBoosterData.systemShovelArea.Value -= val;
						break;
				}
			}
		}
	}
}
