using System.Runtime.Serialization;
using Fentaza.Dreamscapes;
#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Tile entity whose colour can be chosen in the editor separately from its base tile data.
    /// </summary>
    public class ColoredTileEntityData : TileEntityData
    {

		#region MATCH THREE EDITOR CONFIGURATION

		[MatchableTilePicker]
        public TileData tileColor;

		/// <summary>
		/// The colour is serialized by tile id and looked up again on load; a null name clears the
		/// colour.
		/// </summary>
		[DataMember]
		public string TileColorDataName
		{
			get
			{
				return tileColor != null ? tileColor.TileId : null;
			}
			set
			{
				if (value != null)
				{
					tileColor = TileDataCenter.Instance.GetData<TileData>(value);
				}
				else
				{
					tileColor = null;
				}
			}
		}

		#endregion

		public ColoredTileEntityData() : base()
		{

		}

		public ColoredTileEntityData(TileData tileData)
		{
			entityData = tileData;
		}

        public override void Init(TileData tileData)
        {
            entityData = tileData;
        }

        public override Sprite Sprite
        {
	        get
	        {
		        // With no colour chosen, the base tile sprite is used.
		        if (tileColor != null)
		        {
			        return ColoredTileData.GetSpriteForColor(tileColor);
		        }

				return ColoredTileData.Sprite;
			}
        }

        public ColoredTileData ColoredTileData
        {
	        get
	        {
		        return (ColoredTileData) entityData;
	        }
        }
    }
}
