/*
 * A pop-up message. Show activates it, restores the colours captured in Awake, scales it up to 2
 * and then settles it at 1.6. After lifeTime seconds, text and image fade out over one second, and
 * then the object is deactivated.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MessageBox : MonoBehaviour
{
    private Image uiImage;
    private Text uiText;
    private Color originalTextColor;
    private Color originalImageColor;
    [SerializeField] private float lifeTime = 2f;

    #region Public Methods
    public void Show()
    {
        gameObject.SetActive(true);
        // Undoes the fade and scale left by an earlier showing, so every showing starts from the
        // same look.
        ResetUi();

        transform
            .DOScale(new Vector3(2, 2, 1), 0.3f)
            .Play();

        // Delayed by 0.3 s so it starts when the first scale tween ends.
        transform.DOScale(new Vector3(1.6f, 1.6f, 1), 0.2f)
            .SetDelay(0.3f)
            .Play();

        StartCoroutine(WaitForHide(lifeTime));
    }

    public void Hide()
    {
        uiText.DOFade(0, 1)
            .Play();

        // Deactivation waits for the image fade; the text fade runs alongside it over the same
        // second.
        uiImage.DOFade(0, 1)
            .Play()
            .OnComplete(()=>
            {
                gameObject.SetActive(false);
            });
    }

    public void SetText(string text)
    {
        uiText.text = text;
    }
    #endregion Public Methods

    #region Built-In Methods
    private void Awake()
    {
        uiText = GetComponentInChildren<Text>();
        uiImage = GetComponentInChildren<Image>();

        originalTextColor = uiText.color;
        originalImageColor = uiImage.color;
    }
    #endregion Built-In Methods

    #region Private Methods
    private void ResetUi()
    {
        transform.localScale = Vector3.one;
        uiText.color = originalTextColor;
        uiImage.color = originalImageColor;
    }

    private IEnumerator WaitForHide(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        Hide();
    }
    #endregion Private Methods
}
