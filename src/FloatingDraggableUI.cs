/*
 * Lets a UI element be dragged with the first touch and then glide to the nearest screen side. The
 * event system's OnDrag only arms movement and disables the attached Selectable; after that,
 * Update feeds touch positions into targetPos and moves the transform toward it each frame. When
 * the touch ends, SnapToEdge moves the target to the left or right side, and to the top or bottom
 * when near them, and re-enables the Selectable. Update then stops moving once the element is
 * within one unit of that target.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FloatingDraggableUI : MonoBehaviour, IDragHandler
{
    /// <summary>
    /// Maximum distance moved per second toward targetPos, scaled by Time.deltaTime each frame.
    /// </summary>
    public float followSpeed = 100;

    private Selectable selectable;
    private Camera mainCamera;
    private RectTransform rectTransform;
    private Vector2 targetPos;

    private bool isMoving;
    private bool isSnapping;

    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        selectable = GetComponent<Selectable>();
    }

    private void Start()
    {
        mainCamera = Camera.main;
        // Both anchors are pinned to the bottom-left corner.
        rectTransform.anchorMin = Vector2.zero;
        rectTransform.anchorMax = Vector2.zero;
        targetPos = transform.position;
    }

    private void Update()
    {
        if (Input.touchCount > 0)
        {
            var touch = Input.touches[0];

            var cursorPos = touch.position;

            switch (touch.phase)
            {
                case TouchPhase.Began:
                    OnBeginDragged(cursorPos);
                    break;

                case TouchPhase.Moved:
                case TouchPhase.Stationary:
                    OnDrag(cursorPos);
                    break;

                case TouchPhase.Ended:
                    OnEndDrag(cursorPos);
                    break;

                default:
                    break;
            }
        }

        // Nothing moves until OnDrag(PointerEventData) has set isMoving, so a touch without a drag
        // never shifts the element.
        if (!isMoving) return;
        transform.position = Vector2.MoveTowards(transform.position, targetPos, followSpeed * Time.deltaTime);

        if (!isSnapping) return;

        bool reachTargetPos = Vector2.Distance(rectTransform.anchoredPosition, targetPos) < 1;
        reachTargetPos = Vector2.Distance(transform.position, targetPos) < 1;

        // rectTransform.anchoredPosition differs from transform.position when the anchor sits in a corner, so the transform distance decides
        if (!reachTargetPos) return;

        isMoving = false;
        isSnapping = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        isMoving = true;
        if (selectable != null) selectable.interactable = false;
    }

    public void OnBeginDragged(Vector2 cursorPos)
    {
        // Touch positions are ignored until the event system has reported a drag.
        if (isMoving) targetPos = cursorPos;
    }

    public void OnDrag(Vector2 cursorPos)
    {
        if (isMoving) targetPos = cursorPos;
    }

    public void OnEndDrag(Vector2 cursorPos)
    {
        // Runs on every touch end, even without a drag; the new target is only followed while
        // isMoving is set.
        SnapToEdge();
    }

    private void SnapToEdge()
    {
        if (mainCamera == null) mainCamera = Camera.main;
        // convert screen pos to viewport point
        var screenViewportPoint = (Vector2)mainCamera.ScreenToViewportPoint(targetPos);
        // cache for size
        float sizeX = 0;
        float sizeY = 0;
        // compare screen point with threshold. snap to nearest edge
        if (screenViewportPoint.x < 0.5f)
        {
            screenViewportPoint.x = 0;
            sizeX = rectTransform.rect.size.x;
        }
        else
        {
            screenViewportPoint.x = 1;
            sizeX = -rectTransform.rect.size.x;
        }
        // compare screen point with threshold. snap to nearest edge
        if (screenViewportPoint.y <= 0.1f)
        {
            screenViewportPoint.y = 0;
            sizeY = rectTransform.rect.size.y;
        }
        else if (screenViewportPoint.y >= 0.9f)
        {
            screenViewportPoint.y = 1;
            sizeY = -rectTransform.rect.size.y;
        }
        // convert back from viewport point to screen point
        var screenPos = (Vector2)mainCamera.ViewportToScreenPoint(screenViewportPoint);
        screenPos.x += sizeX / 2;
        screenPos.y += sizeY / 2;
        // setter
        targetPos = screenPos;
        // start lerping.. 
        isSnapping = true;
        if (selectable != null) selectable.interactable = true;
    }
}
