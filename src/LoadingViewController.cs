using System;
using System.Collections;
using Fentaza.Dreamscapes.UI;
using UnityEngine;

/// <summary>
/// The loading screen view (scene 03-Loading): shows one tip at a time under tipsContainer and
/// plays the Enter state of its Animator, calling back when it has played.
/// </summary>
public class LoadingViewController : MonoBehaviour
{
    private const string ENTER_ANIMATOR_STATE = "Enter";

    public Transform tipsContainer;
    public Animator animator;

    private GameObject currentTips;

    /// <summary>
    /// Replaces the tip shown with a copy of the given tip prefab.
    /// </summary>
    public void ChangeTips(GameObject tipsPrefab)
    {
        if (currentTips != null)
        {
            Destroy(currentTips);
        }
        currentTips = Instantiate(tipsPrefab, tipsContainer);
    }

    public void PlayEnterAnimation(Action onComplete)
    {
        animator.Play(ENTER_ANIMATOR_STATE, 0, 0);
        StartCoroutine(WaitAnimation(ENTER_ANIMATOR_STATE, onComplete));
    }

    private IEnumerator WaitAnimation(string stateName, Action onComplete)
    {
        do
        {
            yield return null;
        }
        while (!animator.CheckAnimatorStateIsCompleted(stateName));
        onComplete.SafeInvokeCallback();
    }
}
