// Stand-in for I2 Localization's Localize component: the Text beside it shows its term in the current language.
using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc
{
    /// <summary>While enabled, the Text on this object shows Term in the current language, again after each change.</summary>
    public class Localize : MonoBehaviour
    {
        public string Term;

        void OnEnable()
        {
            LocalizationManager.OnLocalizeEvent += OnLocalize;
            OnLocalize();
        }

        void OnDisable()
        {
            LocalizationManager.OnLocalizeEvent -= OnLocalize;
        }

        void OnLocalize()
        {
            GetComponent<Text>().text = LocalizationManager.GetTranslation(Term);
        }
    }
}
