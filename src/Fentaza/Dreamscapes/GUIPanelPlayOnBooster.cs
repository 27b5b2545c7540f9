using UnityEngine;
using UnityEngine.UI;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// One bomb the play-on gives: its icon and how many.
    /// </summary>
    public class GUIPanelPlayOnBooster : MonoBehaviour
    {
        public Image imageBooster;
        public Text textAmount;

        public void SetBooster(ExplosiveData explosiveData, int amount)
        {
            imageBooster.sprite = explosiveData != null ? explosiveData.Sprite : null;
            textAmount.text = amount.ToString();
        }
    }
}
