using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;

namespace Fentaza.Dreamscapes.UI
{
    /// <summary>
    /// On the UI prefab. At Start it builds the windows that UISettings lists for the active scene,
    /// registers each in UIModel and binds the game components on it in the scene container (so
    /// they can be resolved by type), starts the state stack, hides the windows outside the first
    /// state and shows that state, then raises onUIHierarchyFinished. A modal request
    /// (SetModalSignal) builds the modal under the Modal window from the settings row of its id.
    /// </summary>
    public class UIHierarchyGenerator : MonoBehaviour
    {
        public static event Action onUIHierarchyFinished;

        [Inject] private DiContainer container;
        [Inject] private UISettings uiSettings;
        [Inject] private UIModel uiModel;
        [Inject] private UIEvent uiEvent;
        [Inject] private SetModalSignal setModalSignal;

        public Transform windowParent;
        public ModalViewController modalPrefab;
        public List<ModalWindowStruct> modalWindowStructs = new List<ModalWindowStruct>();

        private readonly List<UIWindowBehaviour> windows = new List<UIWindowBehaviour>();

        void OnEnable()
        {
            setModalSignal.Listen(HandleSetModal);
        }

        void OnDisable()
        {
            setModalSignal.Unlisten(HandleSetModal);
        }

        void Start()
        {
            string sceneName = SceneManager.GetActiveScene().name;
            Transform parent = windowParent != null ? windowParent : transform;
            foreach (var group in uiSettings.sceneWindowGroupStruct.Where(group => group.sceneName == sceneName))
            {
                foreach (var prefab in group.windowGroupPrefabs)
                {
                    GameObject instance = container.InstantiatePrefab(prefab, parent);
                    foreach (var window in instance.GetComponentsInChildren<UIWindowBehaviour>(true))
                    {
                        BindWindowComponents(window.gameObject);
                        uiModel.AddWindowBehaviour(window);
                        windows.Add(window);
                    }
                }
            }

            uiModel.Init();

            var firstWindows = uiModel.activeState.WindowBehaviours ?? new List<UIWindowBehaviour>();
            foreach (var window in windows.Where(window => !firstWindows.Contains(window)))
            {
                if (window.canvas != null) window.canvas.enabled = false;
                if (window.graphicRaycaster != null) window.graphicRaycaster.enabled = false;
            }
            uiEvent.ShowUIOnly(uiModel.activeState.Name);

            if (onUIHierarchyFinished != null)
            {
                onUIHierarchyFinished();
            }
        }

        private void BindWindowComponents(GameObject window)
        {
            foreach (MonoBehaviour component in window.GetComponents<MonoBehaviour>())
            {
                Type type = component.GetType();
                if (type.Assembly != typeof(UIHierarchyGenerator).Assembly) continue;
                container.Bind(new[] { type }.Concat(type.GetInterfaces()).ToArray()).FromInstance(component);
            }
        }

        private void HandleSetModal(ModalStruct modalStruct)
        {
            int index = modalWindowStructs.FindIndex(row => row.id == modalStruct.id);
            if (index < 0)
            {
                Debug.LogErrorFormat("Modal \"{0}\" has no settings row in the UIHierarchyGenerator", modalStruct.id);
                return;
            }
            UIWindowBehaviour modalWindow = windows.Find(window => window.name == EnumWindowName.Modal);
            GameObject modal = container.InstantiatePrefab(modalPrefab, modalWindow != null ? modalWindow.transform : transform);
            modal.GetComponent<ModalViewController>().SetModalDataBinding(modalStruct.id, modalWindowStructs[index], modalStruct);
        }
    }
}
