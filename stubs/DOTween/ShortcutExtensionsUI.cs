// Stand-in for DOTween's UI module: DOFade on Image and Text, DOFillAmount on Image.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensionsUI
    {
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return new ValueTweener<float>(target, () => target.color.a, a => target.color = WithAlpha(target.color, a), endValue, duration, Mathf.Lerp);
        }

        public static Tweener DOFade(this Text target, float endValue, float duration)
        {
            return new ValueTweener<float>(target, () => target.color.a, a => target.color = WithAlpha(target.color, a), endValue, duration, Mathf.Lerp);
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return new ValueTweener<float>(target, () => target.fillAmount, f => target.fillAmount = f, Mathf.Clamp01(endValue), duration, Mathf.Lerp);
        }

        static Color WithAlpha(Color color, float alpha)
        {
            return new Color(color.r, color.g, color.b, alpha);
        }
    }
}
