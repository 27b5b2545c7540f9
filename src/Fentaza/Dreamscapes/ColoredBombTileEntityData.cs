/*
 * Coloured tile entity data that also stores a serialized countdown, which defaults to ten.
 */
using System.Runtime.Serialization;

namespace Fentaza.Dreamscapes
{
	public class ColoredBombTileEntityData : ColoredTileEntityData
    {
	    [DataMember]
	    public int countDown = 10;
	}
}
