using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Fentaza.Dreamscapes.Environment.UI
{
    /// <summary>
    /// Edit mode's button over the decoration of a finished quest, at the quest's edit position with its edit icon; a
    /// quest without an edit icon has nothing to redecorate, so its button never shows. A click asks to decorate the
    /// quest again (EnvironmentSignal.DecorateEditSignal).
    /// </summary>
    public class DecorateEditButton : MonoBehaviour
    {
        [SerializeField] private Button button;
        [SerializeField] private Image icon;

        [Inject] private EnvironmentSignal.DecorateEditSignal decorateEditSignal;

        private string questId;

        private void Awake()
        {
            button.onClick.AddListener(() => decorateEditSignal.Fire(questId));
        }

        public void SetupData(string id, Vector3 position, Sprite sprite)
        {
            questId = id;
            transform.position = position;
            icon.sprite = sprite;
        }

        public void Show()
        {
            gameObject.SetActive(icon.sprite != null);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public class Factory : PlaceholderFactory<DecorateEditButton>
        {
        }
    }
}
