/*
 * Maps tile data to spawn audio clips; the lookup returns the clip of the first entry whose
 * tileData equals the given tile, or null when no entry matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

[Serializable]
public class MatchThreeAudioData
{
    public List<TileAudioClipData> tileAudioClipDataSpawn;

     public AudioClip GetAudioClipSpawnForTileData(TileData td)
     {
         TileAudioClipData clipData = tileAudioClipDataSpawn.Find(x => x.tileData.Equals(td));
         if (clipData != null)
         {
             return clipData.audioClip;
         }
         return null;
     }
 }
