/*
 * A ScriptableObject asset that holds decoration models, loaded lazily from a Resources folder,
 * along with inspector lists of valid categories, subcategories and parts. Looking up a model by
 * file name first checks an OrderedDictionary cache keyed by that name. On a miss it searches
 * DecorationModels linearly and caches only a successful hit. The async lookup wraps the same
 * synchronous lookup and calls the callback right away. SortList keeps the Empty marker at the
 * head of a sorted string list.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using AdvancedInspector;
using Assets.UltimateIsometricToolkit.Scripts.Utils;
using Fentaza.Dreamscapes.Environment;
using UnityEngine;
using System.Linq;
using Random = System.Random;

/**
Database related to store normal decoration assets (i.e. Tilemap Assets).
 */
[CreateAssetMenu(fileName = "DecorationDatabase", menuName = "Dreamscapes/Environment/Data/Decoration Database")]
public class DecorationDatabase : ScriptableObject, IDecorationGateway
{
    // An empty decoration
    [HideInInspector] public const string Empty = "EMPTY";

    /// <summary>
    /// Cache from file name to model. It is not serialized, so GetDecorationByFileName recreates it
    /// when it is null.
    /// </summary>
    [HideInInspector] private OrderedDictionary decorationDictionary = new OrderedDictionary();

    /// <summary>
    /// Stays null until DecorationModels is first read. After that the loaded list is reused, so
    /// models added to Resources later are not picked up.
    /// </summary>
    private List<DecorationModel> decorationModels = null;
    
    [UnityEngine.SerializeField] [Group("Validation")] private List<string> validCategories;

    [UnityEngine.SerializeField] [Group("Validation")]
    private List<string> validSubcategories;

    [UnityEngine.SerializeField] [Group("Validation")]
    private List<string> validParts;
    /// <summary>
    /// Each of these getters returns the serialized list itself, so changes made by a caller change
    /// the asset's list.
    /// </summary>
    public List<String> ValidCategories
    {
        get { return validCategories; }
    }
    public List<String> ValidSubCategories
    {
        get { return validSubcategories; }
    }
    public List<String> ValidParts
    {
        get { return validParts; }
    }

    [UnityEngine.SerializeField] private TextAsset textAsset;
    [UnityEngine.SerializeField] private String outputFolder;
    [UnityEngine.SerializeField] public List<AssetPathHolder> tilesetFoldersPath;
    public AssetPathHolder ResourceFolder;
    [UnityEngine.SerializeField] private String[] prefabInputFolders;

    [UnityEngine.SerializeField]
    [UnityEngine.TooltipAttribute("From EditorDefaultResources")]
    private String iconInputFolder;

    OrderedDictionary ModelRequesterDictionary = new OrderedDictionary();

    public List<DecorationModel> DecorationModels
    {
        get
        {
            if (decorationModels == null)
            {
                // Loads every DecorationModel under the folder name with a trailing slash, e.g.
                // "Decorations" becomes "Decorations/".
                decorationModels = Resources.LoadAll<DecorationModel>(ResourceFolder.FolderName + "/").ToList();
            }

            return decorationModels;
        }
    }

    /// <summary>
    /// The callback runs synchronously before this method returns. With a null callback, no lookup
    /// happens at all.
    /// </summary>
    public void GetDecorationByFileNameAsync(string fileName, Action<DecorationModel> callback)
    {
        if (callback != null)
        {
            callback(GetDecorationByFileName(fileName));
        }
    }

    /// <summary>
    /// Reads the cached entry, or finds the model by FileName among DecorationModels and caches it.
    /// </summary>
    public DecorationModel GetDecorationByFileName(string fileName)
    {
        if (decorationDictionary == null)
        {
            decorationDictionary = new OrderedDictionary();
        }

        // The non-generic OrderedDictionary indexer yields null for an absent key, so a miss falls
        // through to the search below.
        DecorationModel result = decorationDictionary[fileName] as DecorationModel;

        // Find returns the first model whose FileName matches. Names that are not found are never
        // cached, so each miss searches the list again.
        if (result == null && (result = DecorationModels.Find(model => model.FileName == fileName)) != null)
        {
            decorationDictionary.Add(fileName, result);
        }

        return result;
    }

    /// <summary>
    /// Removes the first Empty, sorts the rest and puts Empty at index 0. For example,
    /// ["b","EMPTY","a"] becomes ["EMPTY","a","b"]. A list without Empty gains one.
    /// </summary>
    private void SortList(List<string> list)
    {
        list.Remove(Empty);
        list.Sort();
        list.Insert(0, Empty);
    }

    DecorationModel cachedDecorationModel;
}
