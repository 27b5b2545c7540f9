/*
 * A scriptable asset that pairs a string identifier with the map an area is built from.
 */
using Fentaza.Dreamscapes.Environment;
using UnityEngine;

public class AreaScriptable : ScriptableObject
{
    public string Id;
    public MapContainer map;
}
