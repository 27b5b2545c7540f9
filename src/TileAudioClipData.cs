using System;
using UnityEngine;

/// <summary>
/// The sound of one tile kind.
/// </summary>
[Serializable]
public class TileAudioClipData
{
    public TileData tileData;
    public AudioClip audioClip;
}
