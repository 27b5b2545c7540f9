/*
 * Draws the frame pieces around one grid cell: outer borders, outer corner edges, inner borders
 * and inner corner edges, each held by a child SpriteRenderer. SetBorder loads all sixteen sprites
 * from a BorderData. The Assign methods then turn pieces on or off using neighbour flags supplied
 * by the caller. Cells whose GridTile reports IsNone handle their outer borders differently and
 * skip outer edges altogether.
 */
using UnityEngine;

public class GridBorder : MonoBehaviour
{
    /// <summary>
    /// This field is set in Awake and read by AssignBorder and AssignEdge, so those methods need a
    /// GridTile on this GameObject.
    /// </summary>
    private GridTile _gridTile;
    
    [Header("Borders")]
    public SpriteRenderer topBorder;
    public SpriteRenderer bottomBorder;
    public SpriteRenderer leftBorder;
    public SpriteRenderer rightBorder;
    
    [Header("Edges")]
    public SpriteRenderer topLeftEdge;
    public SpriteRenderer topRightEdge;
    public SpriteRenderer bottomLeftEdge;
    public SpriteRenderer bottomRightEdge;
    
    [Header("Borders")]
    public SpriteRenderer topInnerBorder;
    public SpriteRenderer bottomInnerBorder;
    public SpriteRenderer leftInnerBorder;
    public SpriteRenderer rightInnerBorder;
    
    [Header("Inner Edges")]
    public SpriteRenderer topLeftInnerEdge;
    public SpriteRenderer topRightInnerEdge;
    public SpriteRenderer bottomLeftInnerEdge;
    public SpriteRenderer bottomRightInnerEdge;

    /// <summary>
    /// Unity calls Reset when the component is added or reset in the editor. It binds each field by
    /// child path, so the hierarchy must contain these exact names, such as "Inner Edges/top left".
    /// </summary>
    private void Reset()
    {
        topBorder = transform.Find("Borders/top").GetComponent<SpriteRenderer>();
        bottomBorder = transform.Find("Borders/bottom").GetComponent<SpriteRenderer>();
        leftBorder = transform.Find("Borders/left").GetComponent<SpriteRenderer>();
        rightBorder = transform.Find("Borders/right").GetComponent<SpriteRenderer>();
        
        topLeftEdge = transform.Find("Edges/top left").GetComponent<SpriteRenderer>();
        topRightEdge = transform.Find("Edges/top right").GetComponent<SpriteRenderer>();
        bottomLeftEdge = transform.Find("Edges/bottom left").GetComponent<SpriteRenderer>();
        bottomRightEdge = transform.Find("Edges/bottom right").GetComponent<SpriteRenderer>();
        
        topInnerBorder = transform.Find("Inner Borders/top").GetComponent<SpriteRenderer>();
        bottomInnerBorder = transform.Find("Inner Borders/bottom").GetComponent<SpriteRenderer>();
        leftInnerBorder = transform.Find("Inner Borders/left").GetComponent<SpriteRenderer>();
        rightInnerBorder = transform.Find("Inner Borders/right").GetComponent<SpriteRenderer>();
        
        topLeftInnerEdge = transform.Find("Inner Edges/top left").GetComponent<SpriteRenderer>();
        topRightInnerEdge = transform.Find("Inner Edges/top right").GetComponent<SpriteRenderer>();
        bottomLeftInnerEdge = transform.Find("Inner Edges/bottom left").GetComponent<SpriteRenderer>();
        bottomRightInnerEdge = transform.Find("Inner Edges/bottom right").GetComponent<SpriteRenderer>();
    }

    private void Awake()
    {
        _gridTile = GetComponent<GridTile>();
    }

    /// <summary>
    /// The renderers called edges take the sprites that BorderData names as corner borders.
    /// </summary>
    public void SetBorder(BorderData bd)
    {
        topBorder.sprite = bd.topBorder;
        bottomBorder.sprite = bd.bottomBorder;
        leftBorder.sprite = bd.leftBorder;
        rightBorder.sprite = bd.rightBorder;
        
        topLeftEdge.sprite = bd.topLeftBorder;
        topRightEdge.sprite = bd.topRightBorder;
        bottomLeftEdge.sprite = bd.bottomLeftBorder;
        bottomRightEdge.sprite = bd.bottomRightBorder;
        
        topInnerBorder.sprite = bd.topInnerBorder;
        bottomInnerBorder.sprite = bd.bottomInnerBorder;
        leftInnerBorder.sprite = bd.LeftInnerBorder;
        rightInnerBorder.sprite = bd.RightInnerBorder;
        
        topLeftInnerEdge.sprite = bd.topLeftInnerBorder;
        topRightInnerEdge.sprite = bd.topRightInnerBorder;
        bottomLeftInnerEdge.sprite = bd.bottomLeftInnerBorder;
        bottomRightInnerEdge.sprite = bd.bottomRightInnerBorder;
    }

    public void AssignBorder(bool top, bool bottom, bool left, bool right)
    {
        // For an IsNone cell, the outer border sprites are recentred on the cell and the flags
        // drive the inner corners instead. The enabled states of the outer borders are left
        // unchanged.
        if (_gridTile.IsNone())
        {
            topBorder.transform.localPosition = Vector3.zero;
            bottomBorder.transform.localPosition = Vector3.zero;
            leftBorder.transform.localPosition = Vector3.zero;
            rightBorder.transform.localPosition = Vector3.zero;

            // A corner shows only where both of its sides meet; for example, top and left both
            // true light the top-left inner edge.
            topLeftInnerEdge.enabled = top && left;
            topRightInnerEdge.enabled = top && right;
            bottomLeftInnerEdge.enabled = bottom && left;
            bottomRightInnerEdge.enabled = bottom && right;
        }
        else
        {
            topBorder.enabled = top;
            bottomBorder.enabled = bottom;
            leftBorder.enabled = left;
            rightBorder.enabled = right;
        }
    }

    public void AssignEdge(bool topLeft, bool topRight, bool bottomLeft, bool bottomRight)
    {
        // Outer corners change only for cells that are not IsNone and whose grid data is bordered;
        // otherwise their enabled states stay as they were.
        if (_gridTile.IsNone())
            return;
        
        if (!_gridTile.gridData.isBordered)
            return;
        
        topLeftEdge.enabled = topLeft;
        topRightEdge.enabled = topRight;
        bottomLeftEdge.enabled = bottomLeft;
        bottomRightEdge.enabled = bottomRight;
    }

    public void AssignInnerBorder(bool top, bool bottom, bool left, bool right)
    {
        topInnerBorder.enabled = top;
        bottomInnerBorder.enabled = bottom;
        leftInnerBorder.enabled = left;
        rightInnerBorder.enabled = right;
    }

    /// <summary>
    /// An inner corner appears only when its diagonal flag is set and neither adjacent side flag
    /// is. For example, topLeft true with top and left false shows the top-left corner, while top
    /// true hides it.
    /// </summary>
    public void AssignInnerEdge(bool topLeft, bool topRight, bool bottomLeft, bool bottomRight, bool top, bool bottom, bool left, bool right)
    {
        // For IsNone cells AssignBorder also writes these inner edges, so whichever of the two
        // methods runs later decides their state.
        topLeftInnerEdge.enabled = !top && !left && topLeft;
        topRightInnerEdge.enabled = !top && !right && topRight;
        bottomLeftInnerEdge.enabled = !bottom && !left && bottomLeft;
        bottomRightInnerEdge.enabled = !bottom && !right && bottomRight;
    }
}
