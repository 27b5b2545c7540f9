using Zenject;
using Fentaza.Dreamscapes;

/// <summary>
/// The match-three tutorial steps: one is on show until the tutorial has ended.
/// </summary>
public class GameplayTutorialManager
{
    [Inject] private BookKeepingMatchThreeData _bookKeepingMatchThreeData;

    public bool ShowingTutorial()
    {
        return !_bookKeepingMatchThreeData.tutorialEnd;
    }
}
