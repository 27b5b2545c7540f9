using System.Collections.Generic;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Finished tutorials: environment tutorial keys, and a done flag per match-three tutorial key.
    /// </summary>
    public class PlayerTutorialData
    {
        public ObscuredStringReactiveCollection tutorialDoneKeys = new ObscuredStringReactiveCollection();
        public Dictionary<string, bool> tutorialMatchThreeDoneKeys = new Dictionary<string, bool>();
    }
}
