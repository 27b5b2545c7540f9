/*
 * Keeps the object bobbing: Start records its resting local Y, then StartFloating loops a linear
 * yoyo tween from there up by floatingDistance.
 */
using DG.Tweening;
using Vellaro.Extension;
using UnityEngine;

public class FairyView : MonoBehaviour
{
    [SerializeField]
    private float floatingDistance = .1f;
    private Tweener tweenerFloat;

    private float initY;

    private void Start()
    {
        initY = transform.localPosition.y;

        StartFloating();
    }

    public void StartFloating()
    {
        transform.localPosition = transform.localPosition.WithY(initY);

        if (tweenerFloat != null && tweenerFloat.IsPlaying())
            return;

        // Loop count -1 means endless; with initY 2 and distance 0.1 the object moves from 2 to
        // 2.1 in 0.5 s and back, again and again.
        tweenerFloat = transform
            .DOLocalMoveY(initY + floatingDistance, .5f)
            .SetLoops(-1, LoopType.Yoyo)
            .SetEase(Ease.Linear);
        tweenerFloat.Play();
    }
}
