/*
 * Shows one quest tick mark. IsOn reads and sets the tick object's own active flag.
 * AnimateCheck(true) shows the tick and then fires the Trigger-Enter animator trigger, while
 * AnimateCheck(false) only hides it, with no animation.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

namespace Fentaza.Dreamscapes.UI
{
	public class QuestCountLayoutElementViewController : PrefabBasedMono
	{
        public GameObject tickGO;
        public Animator animator;

        public bool IsOn { get => tickGO.activeSelf; set => tickGO.SetActive(value); }

        public override void Reset()
        {
        }

        public void AnimateCheck(bool isCheck)
        {
            if (isCheck)
            {
                IsOn = true;
                animator.SetTrigger("Trigger-Enter");
            }
            else
            {
                IsOn = false;
            }
        }
    }
}
