/*
 * Stores a serialized key-to-sprite dictionary as an asset and looks sprites up by key, logging a
 * warning and returning null for an unknown key.
 */
using AdvancedInspector;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Dreamscapes/Sprite Dictionary", fileName = "Sprite Dictionary", order = -1)]
public class SpriteDictionarySettings : ScriptableObject
{
    /// <summary>
    /// A concrete subclass lets Unity serialize the generic dictionary.
    /// </summary>
    [System.Serializable]
    public class StringSpriteDictionary : UDictionary<string, Sprite>
    { }

    [SerializeField]
    List<Texture2D> atlases;

    [SerializeField]
    StringSpriteDictionary spritesDictionary = new StringSpriteDictionary();

    public Sprite GetSprite(string key)
    {
        if (!spritesDictionary.ContainsKey(key))
        {
            Debug.LogWarning("No sprite found in dictionary with key " + key);
            return null;
        }
        return spritesDictionary[key];
    }
}
