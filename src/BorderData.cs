using UnityEngine;

/// <summary>
/// The pieces of the board's frame: the edges and corners around the board (outer) and around its holes (inner).
/// </summary>
[CreateAssetMenu(menuName = "Match 3/Border Data")]
public class BorderData : ScriptableObject
{
    public Sprite topBorder;
    public Sprite bottomBorder;
    public Sprite leftBorder;
    public Sprite rightBorder;
    public Sprite topLeftBorder;
    public Sprite topRightBorder;
    public Sprite bottomLeftBorder;
    public Sprite bottomRightBorder;
    public Sprite topInnerBorder;
    public Sprite bottomInnerBorder;
    public Sprite LeftInnerBorder;
    public Sprite RightInnerBorder;
    public Sprite topLeftInnerBorder;
    public Sprite topRightInnerBorder;
    public Sprite bottomLeftInnerBorder;
    public Sprite bottomRightInnerBorder;
}
