/*
 * Stores named outlines of collider points in a serialized list and looks them up by key. Entries
 * are matched by exact string comparison, and the first match wins.
 */
using Assets.UltimateIsometricToolkit.Scripts.Core;
using Assets.UltimateIsometricToolkit.Scripts.Pathfinding;
using System;
using System.Collections.Generic;
using Fentaza.Dreamscapes.Environment;
using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;

[CreateAssetMenu(fileName = "DecorationDatabase", menuName = "Dreamscapes/Environment/Data/Decoration Collider Database")]
public class DecorationColliderDatabase : ScriptableObject
{
    [SerializeField]
    DecorationDatabase decorationDatabase;

    [SerializeField]
    QuestDatabase questDatabase;

    public List<StringVector2> CollidersData = new List<StringVector2>();

    /// <summary>
    /// Scans the list twice, once to test for the key and once to fetch it. With duplicate keys,
    /// the first entry's points are returned. A missing key logs a warning and returns null, so
    /// callers must handle null.
    /// </summary>
    public Vector2[] GetColliderPoints(string key)
    {
        if (CollidersData.Exists(x => x.key == key) == false)
        {
            Debug.LogWarning("Collider with key: " + key + " not found in database");
            return null;
        }

        return CollidersData.Find(x => x.key == key).points;
    }

    [Serializable]
    public struct StringVector2
    {
        public string key;
        public Vector2[] points;
    }
}
