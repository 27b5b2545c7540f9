/*
 * Loads DecorationModel assets by file name from the decorationdata asset bundle, caches them, and
 * delivers them through callbacks. GetDecorationByFileNameAsync wraps LoadDecorationFileCoroutine
 * in an observable that starts running when it is subscribed. A cached model goes straight to the
 * callback. A file that is already loading gets the callback added to its waiting list. Otherwise
 * the first requester starts LoadAssetFromBundleAsync, waits on a flag, caches any non-null
 * result, and invokes every waiting callback before clearing the list.
 */
using AssetBundles;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using UnityEngine;
using UniRx;

namespace Fentaza.Dreamscapes.Environment
{    
    public class DecorationGateway : MonoBehaviour, IDecorationGateway
    {
        /// <summary>
        /// Maps a file name to the callbacks waiting on its load; an entry exists only while that
        /// load is running.
        /// </summary>
        OrderedDictionary ModelRequesterDictionary = new OrderedDictionary();
        /// <summary>
        /// Only non-null models are stored here, so a failed load is attempted again on the next
        /// request.
        /// </summary>
        OrderedDictionary decorationDictionary = new OrderedDictionary();

        public void GetDecorationByFileNameAsync(string fileName, Action<DecorationModel> callback)
        {
            // The cancellation token is not passed on, so a started load runs to its end.
            Observable.FromCoroutine((observer, cancellation) => LoadDecorationFileCoroutine(fileName, observer, callback))
                      .Subscribe();
        }

        public DecorationModel GetDecorationByFileName(string fileName)
        {
            return null;
        }

        IEnumerator LoadDecorationFileCoroutine(string fileName, IObserver<Unit> observer, Action<DecorationModel> callback)
        {
            // The OrderedDictionary indexer yields null for a missing key, so a cache miss leads
            // into the loading path instead of throwing.
            DecorationModel model = (DecorationModel)decorationDictionary[fileName];

            if (null == model)
            {
                // The waiting callback is invoked later by the coroutine that started the load;
                // this one completes at once.
                if (ModelRequesterDictionary.Contains(fileName))
                {
                    ((List<Action<DecorationModel>>)ModelRequesterDictionary[fileName]).Add(callback);
                    observer.OnNext(Unit.Default);
                    observer.OnCompleted();
                }
                else
                {
                    List<Action<DecorationModel>> initialCallbackList = new List<Action<DecorationModel>>();
                    initialCallbackList.Add(callback);
                    ModelRequesterDictionary.Add(fileName, initialCallbackList);

                    bool isLoaded = false;
                    // Completion is signalled by the flag, with a null model when the bundle
                    // request is null.
                    StartCoroutine(LoadAssetFromBundleAsync(fileName, (obj) => { model = obj; isLoaded = true; }));
                    // Polls each frame until the bundle coroutine reports back through the
                    // closure, which also writes the loaded model into this local.
                    while (!isLoaded) { yield return null; }

                    if (null != model)
                    {
                        decorationDictionary.Add(fileName, model);
                    }

                    // The list is read again after the wait because callers that arrived during
                    // the load appended to it.
                    var callbackList = (List<Action<DecorationModel>>)ModelRequesterDictionary[fileName];
                    for (int i = 0; i < callbackList.Count; i++)
                    {
                        callbackList[i].Invoke(model);
                    }

                    ModelRequesterDictionary.Remove(fileName);
                    observer.OnNext(Unit.Default);
                    observer.OnCompleted();
                }
            }
            else
            {
                if(null != callback)
                {
                    callback(model);
                }

                observer.OnNext(Unit.Default);
                observer.OnCompleted();
            }
        }

        IEnumerator LoadAssetFromBundleAsync(string assetName, Action<DecorationModel> onComplete)
        {
            AssetBundleLoadAssetOperation request = AssetBundleManager.LoadAssetAsync("decorationdata", assetName, typeof(DecorationModel));
            // A null request ends the coroutine with a null model.
            if (request == null)
            {
                onComplete?.Invoke(null);
                yield break;
            }

            yield return StartCoroutine(request);

            // Get the asset.
            DecorationModel model = request.GetAsset<DecorationModel>();

            if(null != onComplete)
            {
                onComplete(model);

                if (null == model)
                {
                    Debug.LogError("There is no decoration with id = " + assetName);
                }
            }
        }
    }
}
