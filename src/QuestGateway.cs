/*
 * Serves QuestModel assets read-only from the already loaded questdata asset bundle, loading each
 * id on first request and caching it. Initialize must run before GetItemById because it fetches
 * the bundle and creates the cache. Adding or removing data throws NotSupportedException.
 */
using Dreamscapes;
using AssetBundles;
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

public class QuestGateway : IInitializable, IQuestDataProvider, IBaseDatabase<QuestModel, QuestModelStructure>
{
    public QuestModel AddData(string id, QuestModelStructure data)
    {
        throw new NotSupportedException();
    }

    public QuestModel GetItemById(string id)
    {
        // A missing asset is cached as null, so the error is logged once and later calls return
        // null without loading again.
        if(!questModelDict.ContainsKey(id))
        {
            var model = bundle.LoadAsset<QuestModel>(id);

            questModelDict.Add(id, model);

            if (null == model)
            {
                Debug.LogError("There is no quest with id = " + id);
            }
        }

        return questModelDict[id];
    }

    public void RemoveData(string id)
    {
        throw new NotSupportedException();
    }

    const string assetBundleName = "questdata";

    AssetBundle bundle;
    Dictionary<string, QuestModel> questModelDict;

    public void Initialize()
    {
        string error;
        var loadedBundle = AssetBundleManager.GetLoadedAssetBundle(assetBundleName, out error);

        if (Debug.isDebugBuild)
            Debug.Log(error);

        bundle = loadedBundle.m_AssetBundle;
        questModelDict = new Dictionary<string, QuestModel>();
    }
}
