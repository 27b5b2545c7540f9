/*
 * Provides one persistent audio manager that hands a shared AudioController to its music,
 * sound-effect and UI-audio sub-managers. Instance first looks for an object tagged AudioManager,
 * otherwise instantiates the prefab from Resources, and caches whichever it gets. Init runs from
 * Start or can be called directly; it keeps the object alive across scene loads and initializes
 * each sub-manager once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using AdvancedInspector;
using Fentaza.Dreamscapes.Audio;
using Zenject;
using Object = UnityEngine.Object;

namespace Fentaza.Dreamscapes.Audio
{
    public class AudioControlManager : MonoBehaviour
    {
        #region SINGLETON PATTERN
        private static AudioControlManager _instance;
        public static AudioControlManager Instance
        {
            get
            {
                // Unity's overloaded null check also treats a destroyed cached component as
                // missing, so the lookup runs again after the object is destroyed.
                if (_instance == null)
                {
                    GameObject _persist = GameObject.FindGameObjectWithTag("AudioManager");
                    if (_persist != null)
                        _instance = _persist.GetComponent<AudioControlManager>();
                    if (_instance == null)
                    {
                        _instance = Instantiate(
                            Resources.Load<GameObject>("Audio/Audio Control Manager"))
                            .GetComponent<AudioControlManager>();
                    }
                }
                return _instance;
            }
        }
        #endregion

        private bool IsInitialized;
        
        #region INITIALIZED FIELDS
        public AudioController audioController;
        
        [Header("Music")]
        public BGMControlManager bgmManager;
        
        [Header("SFX")]
        public SFXControlManager sfxManager;
        
        [Header("UI Audio")]
        public UIAudioControlManager uiAudioManager;
        #endregion

        private void Start()
        {
            Init();
        }
        
        public void Init()
        {
            // The flag turns repeated calls, such as an explicit Init followed by Start, into
            // no-ops.
            if (!IsInitialized)
            {
                DontDestroyOnLoad(gameObject);
                bgmManager.Init(audioController);
                sfxManager.Init(audioController);
                uiAudioManager.Init(audioController);
                IsInitialized = true;
            }
        }
    }
}
