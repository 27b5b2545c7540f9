/*
 * Shows config download progress. While enabled, it listens to configStreamProgressSignal and
 * copies each ProgressNotifier's CurrentPercent into the slider and its CurrentMessage into the
 * info text. Reset binds both fields by object id through ObjectIdentifierTransformExtension.
 */
using static InitialLoadSignal.PatchSystemSignal;
using Sirenix.OdinInspector;
using Fentaza.ObjectIdentifier;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class DownloadingLevelsViewController : PrefabBasedMono
{
    [SerializeField] Slider progressBar;

    [SerializeField] Text textInfo;

    [Inject] ConfigStream_Progress_Signal configStreamProgressSignal;

    public override void Reset ()
    {
        progressBar = transform.GetComponentByObjectID<Slider>("LevelDownloadingEvent/Slider/ProgressBar");
        textInfo = transform.GetComponentByObjectID<Text>("LevelDownloadingEvent/Text/Info");
    }

    void OnEnable()
    {
        configStreamProgressSignal.Listen(HandleDownloadProgress);
    }

    void OnDisable()
    {
        configStreamProgressSignal.Unlisten(HandleDownloadProgress);
    }
    
    private void HandleDownloadProgress (ProgressNotifier progress)
    {
        // The slider's own min and max decide how CurrentPercent reads on screen; nothing here
        // rescales it.
        progressBar.value = progress.CurrentPercent;
        textInfo.text = progress.CurrentMessage;
    }
}
