/*
 * Records a SpriteRenderer's sprite name and sorting order. GetSerializedData is empty, so
 * restoring a renderer happens in SpriteSerializationProcessor.
 */
using UnityEngine;

[System.Serializable]
public class UnitySpriteRendererSurrogate : ISurrogateClass<SpriteRenderer>
{
    public string TextureName;
    public int Order;

    #region ISurrogateClass implementation

    public void GetSerializedData(SpriteRenderer obj)
    {
    }

    public void SetSerializedData(SpriteRenderer input)
    {
        if (input.sprite != null)
        {
            TextureName = input.sprite.name;
        }
        else
        {
            // A renderer without a sprite is saved under the name "Empty".
            TextureName = "Empty";
        }

        Order = input.sortingOrder;
    }

    #endregion
}
