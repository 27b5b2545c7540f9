/*
 * Slate clip that, on entering, swaps the serialized Image's sprite for the chosen Sprite. If
 * either of them is unassigned, it leaves the Image unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Slate.ActionClips
{
    [Name("Change Sprite")]
    [Category("RGT")]    
    [Attachable(typeof(ActorActionTrack))]
    public class ChangeImageClip : ActionClip
    {
        [SerializeField]
        private Image _image;

        [Tooltip("Image to replace the sprite")]
        [SerializeField]
        private Sprite _sprite;
               
        protected override void OnEnter()
        {
            if(_image != null && _sprite != null)
            {
                _image.sprite = _sprite;                
            }
            base.OnEnter();
        }
    }
}
