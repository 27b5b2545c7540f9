/*
 * Shows the coming-soon window. SetActiveInfo picks which info text and banner are visible for a
 * given ProgressMaxReason. The close and buttonCheckFacebook clicks are re-raised as events for a
 * controller. Click listeners are attached only while the object is enabled.
 */
using Sirenix.OdinInspector;
using System;
using Fentaza.Dreamscapes;
using UnityEngine;
using UnityEngine.UI;

public class ComingSoonView : PrefabBasedMono
{
    [Title ("Info")]
    public GameObject textInfoLevel;
    public GameObject textInfoQuest;

    [Title ("Banner")]
    public GameObject bannerLevel;
    public GameObject bannerQuest;

    [Title ("Button")]
    public Button buttonClose;
    public Button buttonCheckFacebook;

    public event Action OnCloseButtonClicked;
    public event Action OnCheckFacebookButtonClicked;
    public override void Reset ()
    {
    }

    private void OnEnable()
    {
        buttonClose.onClick.AddListener(CloseButtonClickHandler);
        buttonCheckFacebook.onClick.AddListener(CheckFacebookButtonClickHandler);
    }

    private void OnDisable()
    {
        buttonClose.onClick.RemoveListener(CloseButtonClickHandler);
        buttonCheckFacebook.onClick.RemoveListener(CheckFacebookButtonClickHandler);
    }

    private void CloseButtonClickHandler()
    {
        if (OnCloseButtonClicked != null)
        {
            OnCloseButtonClicked();
        }
    }

    private void CheckFacebookButtonClickHandler()
    {
        if(OnCheckFacebookButtonClicked != null)
        {
            OnCheckFacebookButtonClicked();
        }
    }

    public void SetActiveInfo(ProgressMaxReason progressMaxReason)
    {
        // Each object is shown only for its own reason. For example, QUEST hides the level pair
        // and shows the quest pair, and a value that is neither LEVEL nor QUEST hides all four.
        // Unassigned references are skipped rather than throwing.
        if (textInfoLevel != null) textInfoLevel.SetActive(progressMaxReason == ProgressMaxReason.LEVEL);
        if (bannerLevel != null) bannerLevel.SetActive(progressMaxReason == ProgressMaxReason.LEVEL);
        if (textInfoQuest != null) textInfoQuest.SetActive(progressMaxReason == ProgressMaxReason.QUEST);
        if (bannerQuest != null) bannerQuest.SetActive(progressMaxReason == ProgressMaxReason.QUEST);
    }
}
