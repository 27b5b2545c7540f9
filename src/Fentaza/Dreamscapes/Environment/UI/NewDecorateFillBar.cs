/*
 * A UI fill bar that starts hidden, is placed over a world object or at a given position, and
 * fills to full with a linear DOTween tween. Activate shows or hides it. Hiding kills any running
 * fill tween and resets the fill to zero, so the next showing starts empty. FillAmount reads and
 * writes the Image's fillAmount directly. The inspector help methods check that the image is
 * assigned and is of the Filled type, since fillAmount only changes what a Filled image shows.
 */
using AdvancedInspector;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using System;

namespace Fentaza.Dreamscapes.Environment.UI
{
    public class NewDecorateFillBar: MonoBehaviour
    {
        [Inject(Id = "EnvironmentConstant")]
        private Canvas canvas;

        [Help("FillImageHelp")]
        [SerializeField]
        private Image fillImage;

        [Inspect("FillImageIsValid")]
        [RangeValue(0.0f,1.0f)]
        public float FillAmount
        {
            set
            {
                fillImage.fillAmount = value;
            }
            get
            {
                return fillImage.fillAmount;
            }
        }

        private RectTransform rectTransform;

        /// <summary>
        /// Fetched lazily, so a caller such as SetTarget still gets the RectTransform before Awake
        /// has run.
        /// </summary>
        public RectTransform RectTransform
        {
            get 
            {
                if(rectTransform == null)
                {
                    rectTransform = GetComponent<RectTransform>();
                }
                return rectTransform;
            }
        }

        private Tweener sliderTweener;

        private void Awake()
        {
            rectTransform = GetComponent<RectTransform>();
            // The bar stays hidden until Activate(true) is called.
            gameObject.SetActive(false);
        }

        public void Activate(bool isActive)
        {
            gameObject.SetActive(isActive);

            if (!isActive)
            {
                if(sliderTweener != null)
                {
                    sliderTweener.Kill();
                }
                FillAmount = 0f;
            }
        }

        public void SetTarget(Transform target)
        {
            // Uses the canvas injected under the EnvironmentConstant id; UguiUtils turns the
            // target's world position into an offset from the canvas size.
            RectTransform.anchoredPosition = global::Vellaro.UI.UguiUtils.GetCanvasSpacePosition(canvas, target);
        }

        /// <summary>
        /// The z value is dropped, so the object is placed at world z = 0.
        /// </summary>
        public void SetPosition(Vector3 position)
        {
            Vector2 res = new Vector2(position.x, position.y);

            transform.position = res;
        }

        public void SetPosition(Vector2 position)
        {
            transform.position = position;
        }

        public void TweenSlider(float duration = 0.5f, Action onCompleteCallback = null)
        {
            // Fills from whatever fillAmount currently holds up to 1 over half a second;
            // Activate(false) puts it back to 0.
            sliderTweener = fillImage.DOFillAmount(1f, .5f);
            sliderTweener.SetEase(Ease.Linear);
            if (onCompleteCallback != null)
            {
                sliderTweener.OnComplete(()=>
                {
                    onCompleteCallback();
                });
            }
            sliderTweener.Play();
        }

        #region Inspector Help
        private HelpItem FillImageHelp()
        {
            if (fillImage == null)
            {
                return new HelpItem(HelpType.Error, "Assign fill image");
            }
            if (fillImage.type != Image.Type.Filled)
            {
                return new HelpItem(HelpType.Error, "Image type must be 'Filled'");
            }
            return new HelpItem(HelpType.None, string.Empty);
        }

        private bool FillImageIsValid()
        {
            if (fillImage == null)
            {
                return false;
            }
            return fillImage.type == Image.Type.Filled;
        }
        #endregion Inspector Help
    }
}
