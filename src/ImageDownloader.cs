/*
 * Fetches an image by URL as a texture or a sprite. It reads a cached copy from the persistent
 * data folder first and downloads only when that read fails. The cache file name is derived from
 * the URL. A downloaded image is re-encoded as PNG and written under that name. A failed write is
 * only logged, and the downloaded texture is still returned. Only three file-system exceptions
 * turn a disk read into a download; download errors reach the subscriber.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;

using UnityEngine;
using UniRx;

public class ImageDownloader
{
    public IObservable<Sprite> LoadSpriteFromCacheOrDownload(string url, Action<float> onProgress = null)
    {
        return GetTextureStream(url, onProgress)
            .SelectMany(LoadTextureAsSprite, (texture, sprite) => sprite);
    }

    public IObservable<Texture2D> LoadTextureFromCacheOrDownload(string url, Action<float> onProgress = null)
    {
        return GetTextureStream(url, onProgress).Select(texture =>{
            return texture;
        });
    }

    /// <summary>
    /// Order of Execution
    /// 1. Try load texture from disk
    /// 2. If found, return texture
    /// 3. Else if not found, fall back to download texture
    /// 4. Save download texture to disk
    /// </summary>
    IObservable<Texture2D> GetTextureStream(string url, Action<float> onProgress)
    {
        // The nested Catch calls send each of the three exception types from the disk stream to
        // the same download fallback. LoadTextureFromDisk is called while the chain is built, so
        // the file is read when this method is called rather than on subscription, and any other
        // read exception escapes the call itself.
        return  
            Observable.Catch(Observable.Catch(Observable.Catch(LoadTextureFromDisk(url, onProgress), (DirectoryNotFoundException ex) => GetTextureFallbackQuery(url, onProgress)), (IsolatedStorageException ex) => GetTextureFallbackQuery(url, onProgress)), 
                (FileNotFoundException ex) => GetTextureFallbackQuery(url, onProgress));
    }

    IObservable<Texture2D> GetTextureFallbackQuery(string url, Action<float> onProgress)
    {
        // Saving happens only after a successful download, and the save stream re-emits the same
        // texture, so the caller gets the downloaded image whether or not the write worked.
        return  DownloadTexture(url, onProgress).SelectMany(download => SaveTextureToDisk(url, download), 
            (download, save) => save);
    }

    IObservable<Sprite> LoadTextureAsSprite(Texture2D texture)
    {
        // Covers the whole texture and puts the pivot at the bottom-left corner.
        var sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
        return Observable.Return(sprite);
    }

    IObservable<Texture2D> LoadTextureFromDisk(string url, Action<float> onProgress)
    {
        //Replace / with - so it can save properly as raw file to disk
        //Replace .jpg with .png
        var filename = ReplaceSpecialCharacterWithDashAndChangeExtension(url);
        var path = Path.Combine(Application.persistentDataPath, filename);

        try
        {
            var reader = File.ReadAllBytes(path);

            // LoadImage resizes the texture to the decoded image, so the 1x1 size only serves as a
            // starting size.
            var texture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
            texture.LoadImage(reader);
            Debug.Log("Texture found in disk, returning texture");
            return Observable.Return(texture);
        }
        catch (DirectoryNotFoundException ex)
        {
            Debug.Log("Texture Not Found");
            return Observable.Throw<Texture2D>(ex);
        }
        catch (IsolatedStorageException ex)
        {
            Debug.Log("Texture Not Found");
            return Observable.Throw<Texture2D>(ex);
        }
        catch (FileNotFoundException ex)
        {
            Debug.LogError("Texture Not Found");
            return Observable.Throw<Texture2D>(ex);
        }
    }

    IObservable<Texture2D> DownloadTexture(string url, Action<float> onProgress)
    {
        // A new notifier is made on each call, and the progress callback is subscribed at once;
        // progress values arrive only after the request starts on subscription.
        ScheduledNotifier<float> scheduleNotifier = new ScheduledNotifier<float>();
        IDisposable dispose = null;

        if(onProgress != null)
        {
            dispose = scheduleNotifier.Subscribe(onProgress);
        }

        // Observable.Create defers the request until subscription, so each subscription starts its
        // own download.
        return Observable.Create<Texture2D>(
                        (obs) =>
                        {
                            Debug.Log("Downloading Texture");
                            // Disposing the texture stream disposes the request with it.
                            return ObservableWWW.GetWWW(url, null, scheduleNotifier)
                                .Subscribe(
                                    res => {
                                        Debug.Log("Download Completed");
                                        obs.OnNext (res.texture);
                                        obs.OnCompleted();
                                    }, ex =>
                                    {
                                        // Only WWW errors carry a status code and raw message for
                                        // the log; every error is still passed on to the
                                        // subscriber.
                                        var err = ex as WWWErrorException;
                                        if(err != null)
                                        {
                                            Debug.LogError("Texture Link Not Found : " + url + "\n" + err.StatusCode + "\n" + err.RawErrorMessage);
                                        }

                                        obs.OnError (ex);
                                    }
                                 );
                        }
                    );
    }

    /// <summary>
    /// Write failures are caught and logged here, so the texture is emitted whether or not caching
    /// succeeded.
    /// </summary>
    IObservable<Texture2D> SaveTextureToDisk(string url, Texture2D texture)
    {
        Debug.Log("Saving texture to disk");

        //Replace / with - so it can save properly as raw file to disk
        //Replace .jpg with .png
        var filename = ReplaceSpecialCharacterWithDashAndChangeExtension(url);
        // The bytes are always PNG, but the file name ends in .png only where the URL contained
        // .jpg.
        var data = texture.EncodeToPNG();
        var path = Path.Combine(Application.persistentDataPath, filename);

        try
        {
            File.WriteAllBytes(path, data); 
            Debug.Log("Success saving texture to disk");
        }
        catch(System.Exception ex)
        {
            Debug.Log("Failed saving texture to disk");
            Debug.LogException(ex);
        }
        return Observable.Return(texture);
    }

    /// <summary>
    /// Example: a/b:c.jpg becomes a-b-c.png, because slashes and colons become dashes and .jpg
    /// becomes .png. All other characters are kept, so strings that differ only in these characters
    /// share one cache file.
    /// </summary>
    string ReplaceSpecialCharacterWithDashAndChangeExtension(string input)
    {
        var newString = input.Replace('/', '-'). Replace('/', '-'); //Escape '/'
        newString = newString.Replace(".jpg",".png"); //Replace extension to .png
        newString = newString.Replace(":", "-");
        return newString;
    }
}
