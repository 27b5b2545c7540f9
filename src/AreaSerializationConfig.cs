/*
 * Holds string constants naming the transform, sprite, decoration and name entries of serialized
 * areas; being const, their values are compiled into each caller.
 */
using UnityEngine;

public class AreaSerializationConfig
{
    public const string PARENT_TRANSFORM_STRING = "Transform";
    public const string SPRITE_CONTAINER_STRING = "SpriteContainer";
    public const string SPRITE_RENDERER_STRING = "SpriteRenderer";
    public const string SPRITE_TRANSFORM_STRING = "SpriteTransform";
    public const string DECORATION_ARRAY_NAME = "Decorations";
    /// <summary>
    /// Has the same value as the "Empty" literal that UnitySpriteRendererSurrogate writes for a
    /// missing sprite.
    /// </summary>
    public const string EMPTY_SPRITE_STRING = "Empty";
    public const string NAME_STRING = "Name";
    public const string DECORATION_OBJECT_COMPONENT_STRING = "DecorationObject";
}
