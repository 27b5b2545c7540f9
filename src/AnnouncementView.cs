/*
 * Turns an announcement popup's three button clicks into C# events that callers subscribe to, and
 * switches between a loading indicator and the downloaded picture. Click listeners exist only
 * between OnEnable and OnDisable. SetProgress fills the loading image while no texture is set, and
 * SetAnnouncementTexture with a texture hides the loading images.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AnnouncementView : PrefabBasedMono 
{
	public event Action OnCloseButtonClicked;
	public event Action OnBannerButtonClicked;
	public event Action OnDontShowButtonClicked;

	public Button buttonClose;
	public Button buttonBanner;
	public Button buttonDontShow;

	public Image imageAnnouncementLoadingDark;
	public Image imageAnnouncementLoading;
	public RawImage imageAnnouncement;

	public override void Reset()
	{
	}

	/// <summary>
	/// Paired with OnDisable, so disabling and re-enabling the view never registers the same
	/// handler twice on a button.
	/// </summary>
	private void OnEnable()
	{
		buttonClose.onClick.AddListener(HandleOnCloseButtonClicked);
		buttonBanner.onClick.AddListener(HandleOnBannerButtonClicked);
		buttonDontShow.onClick.AddListener(HandleOnDontShowButtonClicked);
	}

	private void OnDisable()
	{
		buttonClose.onClick.RemoveListener(HandleOnCloseButtonClicked);
		buttonBanner.onClick.RemoveListener(HandleOnBannerButtonClicked);
		buttonDontShow.onClick.RemoveListener(HandleOnDontShowButtonClicked);
	}

	private void HandleOnCloseButtonClicked()
	{
		// The null check skips raising the event when nobody has subscribed.
		if (this.OnCloseButtonClicked != null) this.OnCloseButtonClicked();
	}

	private void HandleOnBannerButtonClicked()
	{
		if (this.OnBannerButtonClicked != null) this.OnBannerButtonClicked();
	}

	private void HandleOnDontShowButtonClicked()
	{
		if (this.OnDontShowButtonClicked != null) this.OnDontShowButtonClicked();
	}

	public void SetAnnouncementTexture(Texture texture)
	{
		// A null texture means the picture is not ready: both loading images show and the RawImage
		// hides; any non-null texture reverses that.
		if (texture != null)
		{
			imageAnnouncementLoadingDark.enabled = false;
			imageAnnouncementLoading.enabled = false;
			imageAnnouncement.enabled = true;	
		}
		else
		{
			imageAnnouncementLoadingDark.enabled = true;
			imageAnnouncementLoading.enabled = true;
			imageAnnouncement.enabled = false;
		}
		// Assigned in both branches, so passing null also clears a texture shown earlier.
		imageAnnouncement.texture = texture;
	}

	public void SetProgress(float progress)
	{
		// Unity clamps fillAmount to 0..1, so 0.5 fills the loading image halfway.
		this.imageAnnouncementLoading.fillAmount = progress;
	}
}
