using System;
using System.Collections.Generic;
using Slate;
using UnityEngine;

namespace Fentaza.Dreamscapes.Environment.Cinematic
{
    /// <summary>
    /// The timeline of an environment cinematic as its Slate director holds it: Length seconds of groups, each acting on
    /// the decorations of one quest group from its start time, with the group's animation and its particle, sound and
    /// decoration-change cues (times relative to the group's start).
    /// </summary>
    public class SlateDirectorCutscene : ScriptableObject
    {
        public float Length;
        public List<Group> Groups = new List<Group>();

        [Serializable]
        public class Group
        {
            public string DecorationGroup;
            public float StartTime;
            public AnimationDataCollection Animation;
            public List<Cue> Particles = new List<Cue>();
            public List<Cue> Sounds = new List<Cue>();
            public List<float> DecorationChanges = new List<float>();
        }

        /// <summary>A particle or sound by id at a time; a particle plays at its decoration's position plus Offset.</summary>
        [Serializable]
        public class Cue
        {
            public float Time;
            public string Id;
            public Vector3 Offset;
        }
    }
}
