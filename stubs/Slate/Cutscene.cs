// Stand-in for Slate's Cutscene: plays its groups' tracks' clips over frames (OnEnter, OnUpdate, OnExit), read from Resources/Cutscenes.
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Slate
{
    /// <summary>
    /// A cutscene. Its content is the data file Resources "Cutscenes/NAME" (NAME is the object's name without "(Clone)"):
    /// {"length": seconds, "groups": [{"$type": group class, "actor": path, "tracks": [{"$type": track class, "clips":
    /// [{"$type": clip class, "startTime": seconds, and the clip's serialized fields}]}]}]}. A field holding a GameObject
    /// or a component is given as a path below the cutscene, else as a scene path; assets are resource paths.
    /// Play initializes every track and clip, enters the tracks and raises OnCutsceneStarted; each frame (in LateUpdate,
    /// after the camera has followed its targets) the time moves on and each clip is entered at its start, updated with
    /// its own time and exited at its end; at the length, or on Stop, entered clips and the tracks exit and
    /// OnCutsceneStopped is raised. Play on a paused cutscene resumes it.
    /// </summary>
    public class Cutscene : MonoBehaviour
    {
        public static event Action<Cutscene> OnCutsceneStarted;
        public static event Action<Cutscene> OnCutsceneStopped;

        static Cutscene()
        {
            Engine.Resetting += () =>
            {
                OnCutsceneStarted = null;
                OnCutsceneStopped = null;
            };
        }

        [NonSerialized] public List<CutsceneGroup> groups;
        public float length;
        public float currentTime { get; set; }
        public bool isPaused { get; private set; }

        bool isActive;
        Action onStop;
        readonly HashSet<ActionClip> entered = new HashSet<ActionClip>();
        readonly HashSet<ActionClip> passed = new HashSet<ActionClip>();

        public void Play()
        {
            Play(null);
        }

        public void Play(Action callback)
        {
            if (isActive)
            {
                isPaused = false;
                return;
            }
            if (groups == null) Load();
            onStop = callback;
            currentTime = 0f;
            entered.Clear();
            passed.Clear();
            isActive = true;
            isPaused = false;
            foreach (CutsceneTrack track in Tracks())
            {
                track.OnInitialize();
                foreach (ActionClip clip in track.clips) clip.OnInitialize();
            }
            foreach (CutsceneTrack track in Tracks()) track.OnEnter();
            OnCutsceneStarted?.Invoke(this);
            Sample();
        }

        public void Pause()
        {
            if (isActive) isPaused = true;
        }

        public void Stop()
        {
            if (!isActive) return;
            isActive = false;
            isPaused = false;
            foreach (CutsceneTrack track in Tracks())
                foreach (ActionClip clip in track.clips)
                    if (entered.Remove(clip)) clip.OnExit();
            foreach (CutsceneTrack track in Tracks()) track.OnExit();
            OnCutsceneStopped?.Invoke(this);
            Action callback = onStop;
            onStop = null;
            callback?.Invoke();
        }

        void LateUpdate()
        {
            if (!isActive || isPaused) return;
            currentTime += Time.deltaTime;
            Sample();
            if (isActive && !isPaused && currentTime >= length) Stop();
        }

        void Sample()
        {
            foreach (CutsceneTrack track in Tracks())
            {
                foreach (ActionClip clip in track.clips)
                {
                    if (!isActive) return;
                    if (!entered.Contains(clip))
                    {
                        if (passed.Contains(clip) || currentTime < clip.startTime) continue;
                        entered.Add(clip);
                        clip.OnEnter();
                    }
                    clip.OnUpdate(Math.Min(currentTime, clip.endTime) - clip.startTime);
                    if (currentTime >= clip.endTime && entered.Remove(clip))
                    {
                        passed.Add(clip);
                        clip.OnExit();
                    }
                }
            }
        }

        IEnumerable<CutsceneTrack> Tracks()
        {
            foreach (CutsceneGroup group in groups)
                foreach (CutsceneTrack track in group.tracks)
                    yield return track;
        }

        void Load()
        {
            groups = new List<CutsceneGroup>();
            string path = "Cutscenes/" + name.Replace("(Clone)", "");
            var asset = Resources.Load<TextAsset>(path);
            if (asset == null)
            {
                Debug.LogError("Slate: no cutscene data " + path);
                return;
            }
            JObject data = JObject.Parse(asset.text);
            length = (float)data["length"];
            foreach (JObject groupData in data["groups"])
            {
                var group = Read<CutsceneGroup>(groupData, "tracks");
                group.root = this;
                groups.Add(group);
                foreach (JObject trackData in groupData["tracks"])
                {
                    var track = Read<CutsceneTrack>(trackData, "clips");
                    track.parent = group;
                    group.tracks.Add(track);
                    foreach (JObject clipData in trackData["clips"])
                    {
                        var clip = Read<ActionClip>(clipData, null);
                        clip.parent = track;
                        track.clips.Add(clip);
                    }
                }
            }
        }

        /// <summary>An element of the class named by "$type", its fields set from the data.</summary>
        T Read<T>(JObject data, string children)
        {
            data = (JObject)data.DeepClone();
            Type type = Resources.FindType((string)data["$type"]);
            data.Remove("$type");
            if (children != null) data.Remove(children);
            var element = (T)Activator.CreateInstance(type, true);
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool sceneObject = field.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(field.FieldType);
                    if (!sceneObject || data[field.Name]?.Type != JTokenType.String) continue;
                    field.SetValue(element, Find((string)data[field.Name], field.FieldType));
                    data.Remove(field.Name);
                }
            }
            using (var reader = data.CreateReader()) UnitySerialization.Serializer.Populate(reader, element);
            return element;
        }

        Object Find(string path, Type type)
        {
            Transform below = transform.Find(path);
            GameObject found = below != null ? below.gameObject : GameObject.Find(path);
            if (found == null)
            {
                Debug.LogError("Slate: cutscene " + name + " finds no object " + path);
                return null;
            }
            return type == typeof(GameObject) ? found : found.GetComponent(type);
        }
    }
}
