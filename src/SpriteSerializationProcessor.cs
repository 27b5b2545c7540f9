/*
 * Restores SpriteRenderers from sprite surrogates. The sorting order is copied at once, and the
 * sprite is looked up by texture name through IDecorationGateway, which hands back a model whose
 * PreviewIcon becomes the sprite. The name "Empty" means no sprite, matching what
 * UnitySpriteRendererSurrogate writes for a renderer without one. Both conversion methods are
 * overridden because the surrogate's own GetSerializedData does nothing, so the base versions
 * would leave the renderer untouched.
 */
using UnityEngine;
using Fentaza.Dreamscapes.Environment;

public class SpriteSerializationProcessor :
    SurrogatedSerializationProcessor<SpriteRenderer, UnitySpriteRendererSurrogate>
{
    private IDecorationGateway database;
    
    public SpriteSerializationProcessor(IDecorationGateway decorationGateway) : base()
    {
        database = decorationGateway;
    }

    #region SurrogatedSerializationProcessor implementation

    public override void ConvertFromSurrogateObject(UnitySpriteRendererSurrogate spriteSurrogate,
        SpriteRenderer spriteRenderer)
    {
        spriteRenderer.sortingOrder = spriteSurrogate.Order;
        
        // "Empty" skips the lookup and clears the sprite straight away.
        if (spriteSurrogate.TextureName != "Empty")
        {
            // The sprite is assigned inside the callback, so it changes whenever the gateway
            // invokes it, and the renderer keeps its previous sprite until then.
            database.GetDecorationByFileNameAsync(spriteSurrogate.TextureName, (decorModel) =>
            {
                if (decorModel != null)
                {
                    spriteRenderer.sprite = decorModel.PreviewIcon;
                }
                else
                {
                    // A name the gateway cannot resolve clears the sprite.
                    spriteRenderer.sprite = null;
                }
            });
        }
        else
        {
            spriteRenderer.sprite = null;
        }
    }

    public override void DeserializeToObject(string input, SpriteRenderer spriteRenderer)
    {
        // Deserializes to the surrogate first and then applies it here, instead of relying on the
        // surrogate's empty GetSerializedData.
        UnitySpriteRendererSurrogate tmpSpriteSurrogate = this.Deserialize(input);
        spriteRenderer.sortingOrder = tmpSpriteSurrogate.Order;
        
        if (tmpSpriteSurrogate.TextureName != "Empty")
        {
            database.GetDecorationByFileNameAsync(tmpSpriteSurrogate.TextureName, (decorModel) =>
            {
                if (decorModel != null)
                {
                    spriteRenderer.sprite = decorModel.PreviewIcon;
                }
                else
                {
                    spriteRenderer.sprite = null;
                    // Unlike ConvertFromSurrogateObject, this path logs the texture name that
                    // could not be resolved.
                    Debug.LogError("Model null = " + tmpSpriteSurrogate.TextureName);
                }
            });
        }
        else
        {
            spriteRenderer.sprite = null;
        }
    }

    #endregion
}
