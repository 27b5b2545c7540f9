/*
 * Slate clip for the track type DialogueNameTrack. On entering, it writes nameToShow into the
 * serialized Text, and it skips this when no Text is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Slate.ActionClips
{
    [Name("Dialogue Name")]
    [Attachable(typeof(DialogueNameTrack))]
    [Category("RGT")]
    public class DialogueNameClip : ActionClip
    {        

        [SerializeField]
        private Text name;

        [SerializeField]
        private string nameToShow;

        
        protected override void OnEnter()
        {
            if(name != null)
            {
                name.text = nameToShow;
            }
            base.OnEnter();
        }        
    }

}
