using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Fentaza.Dreamscapes;
using Fentaza.Dreamscapes.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UniRx;
using UnityEngine;
using Zenject;
using static InitialLoadSignal.PatchSystemSignal;

/// <summary>
/// Gets new levels when the home opens with the player past the last level held: the level server's manifest (its
/// address in Resources "Data/Level Patch"), then each level it lists that is not held, one a frame, into the
/// persistent data folder, with the download window showing the progress. Then the server's manifest is kept, and the
/// home's Play opens the player's level now held; a manifest or level that can't be had shows the failed window instead.
/// </summary>
public class LevelPatchDownloader : IInitializable
{
    public static string LevelFolder
    {
        get { return Path.Combine(Application.persistentDataPath, "Levels"); }
    }

    [Inject] private PlayerStateData playerStateData;
    [Inject] private BookKeepingLoadData bookKeepingLoadData;
    [Inject] private LevelConfigManager levelConfigManager;
    [Inject] private LevelGoalModelLoader levelGoalModelLoader;
    [Inject] private DiContainer container;
    [Inject] private UIEvent uiEvent;
    [Inject] private ConfigStream_Start_Signal startSignal;
    [Inject] private ConfigStream_Progress_Signal progressSignal;
    [Inject] private ConfigStream_Success_Signal successSignal;
    [Inject] private ConfigStream_Error_Signal errorSignal;
    [Inject] private ConfigStream_End_Signal endSignal;

    public void Initialize()
    {
        if (playerStateData.level.Value > bookKeepingLoadData.levelDataManifestContainer.Count)
        {
            Observable.FromCoroutine(Download).Subscribe();
        }
    }

    private IEnumerator Download()
    {
        yield return null;
        startSignal.Fire();
        JObject patch = JObject.Parse(Resources.Load<TextAsset>("Data/Level Patch").text);
        var manifest = new WWW((string)patch["manifestURL"]);
        if (manifest.error != null)
        {
            Fail(manifest.error);
            yield break;
        }
        List<LevelDataManifestModel> levels = JsonConvert.DeserializeObject<List<LevelDataManifestModel>>(manifest.text);
        List<string> missing = levels.Select(level => level.levelID).Where(id => levelConfigManager.LoadLevelContent(id) == null).ToList();
        uiEvent.TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.LevelDownloading);
        Directory.CreateDirectory(LevelFolder);
        for (int i = 0; i < missing.Count; i++)
        {
            yield return null;
            var level = new WWW(string.Format((string)patch["levelURL"], missing[i]));
            if (level.error != null)
            {
                Fail("Level " + missing[i] + ": " + level.error);
                yield break;
            }
            File.WriteAllText(Path.Combine(LevelFolder, missing[i] + ".json"), level.text);
            progressSignal.Fire(new ProgressNotifier((i + 1f) / missing.Count, string.Format("Level {0} ({1}/{2})", missing[i], i + 1, missing.Count)));
        }
        File.WriteAllText(Path.Combine(LevelFolder, "manifest.json"), manifest.text);
        bookKeepingLoadData.levelDataManifestContainer = levels;
        container.Rebind<LevelGoalModel>().FromInstance(levelGoalModelLoader.GetLevelFromLevelNumber(playerStateData.level.Value));
        foreach (UIOpenLoadout play in Object.FindObjectsOfType<UIOpenLoadout>()) container.Inject(play);
        successSignal.Fire();
        endSignal.Fire();
        uiEvent.TriggerChangeActiveState(EnumButtonBehavior.PopState, EnumState.None);
    }

    private void Fail(string error)
    {
        Debug.LogWarning("Level download failed: " + error);
        errorSignal.Fire(new InitialLoadError(error));
        endSignal.Fire();
        uiEvent.TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.LevelDownloading_Failed);
    }
}
