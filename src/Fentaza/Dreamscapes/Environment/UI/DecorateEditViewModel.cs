/*
 * Keeps one DecorateEditButton per quest ID as children of this object. Buttons are created on
 * demand through the injected factory and set up with the quest model's edit position and icon.
 * Scan adds hidden buttons for new IDs, while Show and Hide apply to every button created so far.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;

namespace Fentaza.Dreamscapes.Environment.UI
{
    public class DecorateEditViewModel : MonoBehaviour
    {
        [Inject]
        private DecorationsManager decorationsManager;

        [Inject]
        private DecorateEditButton.Factory buttonFactory;

        [Inject]
        private IBaseDatabase<QuestModel, QuestModelStructure> questDatabase;

        private readonly Dictionary<string, DecorateEditButton> decorateEditButtonsDictionary
            = new Dictionary<string, DecorateEditButton>();

        /// <summary>
        /// Builds a new array from the dictionary values on each access.
        /// </summary>
        public DecorateEditButton[] DecorateEditButtons
        {
            get
            {
                return decorateEditButtonsDictionary.Values.ToArray();
            }
        }

        public void Show()
        {
            foreach (var button in DecorateEditButtons)
                button.Show();
        }
        
        public void Hide()
        {
            foreach (var button in DecorateEditButtons)
                button.Hide();
        }

        public void Scan(string[] questIds)
        {
            for (var i = 0; i < questIds.Length; i++)
            {
                var questId = questIds[i];
                // Existing IDs are skipped, so repeated scans neither duplicate buttons nor hide
                // ones already shown.
                if (IsExist(questId))
                    continue;
                
                // New buttons start hidden until Show is called.
                AddOrGetEditButton(questId).Hide();
            }
        }

        public DecorateEditButton AddOrGetEditButton(string id)
        {
            if (IsExist(id))
                return decorateEditButtonsDictionary[id];

            DecorateEditButton button = InstantiateEditButton(id);
            decorateEditButtonsDictionary.Add(id, button);
            return button;
        }

        private bool IsExist(string id)
        {
            return decorateEditButtonsDictionary.ContainsKey(id);
        }

        private DecorateEditButton InstantiateEditButton(string id)
        {
            // The quest model is looked up before the factory is used, so an unknown ID throws
            // without creating a button or a dictionary entry.
            var questModel = questDatabase.GetItemById(id);

            if (questModel == null)
            {
                throw new Exception("Quest Model for id: " + id + " when instantiating DecorateEditButton");
            }

            var editButton = buttonFactory.Create();

            // After reparenting, local position is reset to the parent's origin and scale to one.
            // SetupData then receives the quest's DecorateEditPosition.
            editButton.transform.SetParent(transform);
            editButton.transform.localPosition = Vector3.zero;
            editButton.transform.localScale = Vector3.one;
            editButton.name = id;

            editButton.SetupData(id, questModel.DecorateEditPosition, questModel.DecorateEditIcon);
            return editButton;
        }
    }
}
