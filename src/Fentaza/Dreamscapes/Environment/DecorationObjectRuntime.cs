/*
 * Wraps a scene decoration's GameObject together with its per-quest states and drives what it
 * shows. Choosing an index on the active quest state picks a DecorationModel; that model's sprite
 * and local transform are copied onto the object's own SpriteRenderer, and its looping particles
 * are re-instantiated under a child container. DecorationObjectConverter builds the wrapper from a
 * DecorationObject component. The view can be built at once with SetSelectedIndex, or the index
 * can be recorded with SetSelectedIndexWithoutView and the view built on the first
 * OnVisibleByCamera. The active quest state defaults to the first entry of QuestStates, so that
 * list must be non-empty before a state or view is requested.
 */
using Dreamscapes;
using Dreamscapes.Quest;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using Vellaro.Extensions;

namespace Fentaza.Dreamscapes.Environment
{
    public class DecorationObjectConverter
    {
        public static DecorationObjectRuntime ConvertToRuntimeType(DecorationObject decoration)
        {
            return new DecorationObjectRuntime(decoration.gameObject, decoration.QuestStates, decoration.ID);
        }
    }

    [Serializable]
    public class DecorationObjectRuntime : IDecorationObject
    {
        /// <summary>
        /// Null until it is set or first read; ActiveQuestState then fills it with the first quest
        /// state.
        /// </summary>
        [SerializeField] QuestState activeQuestState = null;
        [SerializeField] Transform spawnPointTransform;
        [SerializeField] Transform _transform;
        [SerializeField] GameObject _gameObject;
        /// <summary>
        /// Stays empty until it is assigned or ID is first read, which then generates a GUID.
        /// </summary>
        [SerializeField] internal string id;
        [SerializeField] List<QuestState> questStates = new List<QuestState>(2);

        bool isSpriteInitialized = false;
        int selectedIndex;

        Transform loopingParticlesContainer;
        SpriteRenderer spriteRenderer;
        Tween colorTween;
        
        public DecorationObjectRuntime(GameObject gameObject, List<QuestState> questStates, string id)
        {
            this.gameObject = gameObject;
            this.transform = gameObject.transform;
            this.questStates = questStates;

            IsSetWithoutView = false;
            isSpriteInitialized = false;
            ID = id;
        }

        /// <summary>
        /// Leaves the quest states as the empty default list and the ID empty until it is first
        /// read.
        /// </summary>
        public DecorationObjectRuntime(GameObject gameObject)
        {
            this.gameObject = gameObject;
            transform = gameObject.transform;
        }

        public bool IsSpriteInitialized { get { return isSpriteInitialized; } set { isSpriteInitialized = value; } }

        public Transform transform
        {
            get { return _transform; }
            private set { _transform = value; }
        }

        public GameObject gameObject { 
            get { return _gameObject; }
            private set { _gameObject = value; }
        }
        
        public bool IsSetWithoutView { get; private set; }

        /// <summary>
        /// The first read with an empty id stores a new GUID string, so later reads return the same
        /// value until ForceSetId overwrites it.
        /// </summary>
        public string ID {
            get
            {
                if (string.IsNullOrEmpty(id))
                    id = Guid.NewGuid().ToString();
                return id;
            }
            private set { id = value; }
        }
        
        public Transform LoopingParticlesContainer
        {
            // Searches for the child by name on every read and creates an empty child at the local
            // origin when none is found, so the container exists after any access. The field keeps
            // the last result, which UpdateParticles checks.
            get
            {
                loopingParticlesContainer = transform.Find("LoopingParticlesContainer");
                
                if(loopingParticlesContainer == null)
                {
                    // Create Looping Particles Container
                    loopingParticlesContainer = new GameObject("LoopingParticlesContainer").transform;
                    loopingParticlesContainer.SetParent(transform, false);
                }

                return loopingParticlesContainer;
            }
        }

        public DecorationModel Model { get; private set; }

        public Transform SpawnPointTransform
        {
            get
            {
                // Remains null when no child named SpawnPoint exists, in which case the search is
                // repeated on later reads.
                if (spawnPointTransform == null)
                {
                    spawnPointTransform = transform.Find("SpawnPoint");
                }

                return spawnPointTransform;
            }
        }

        public int SelectedIndex
        {
            get
            {
                return selectedIndex;
            }
        }

        public List<QuestState> QuestStates { get { return questStates; } set { questStates = value; } }

        public void ForceSetId(string id)
        {
            this.ID = id;
        }

        public QuestState ActiveQuestState
        {
            get
            {
                // Set default at the first time call
                if (activeQuestState == null)
                {
                    SetDefaultActiveQuestState();
                }
                return activeQuestState;
            }
        }

        public SpriteRenderer SpriteRenderer
        {
            get
            {
                if (spriteRenderer == null)
                {
                    spriteRenderer = gameObject.GetComponentInChildren<SpriteRenderer>();
                }

                return spriteRenderer;
            }
        }

        public void SetQuestStates(List<QuestState> states)
        {
            questStates = states;
        }

        /// <summary>
        /// An id with no matching state throws from GetQuestStateById.
        /// </summary>
        public void SetActiveQuestState(string id)
        {
            var state = GetQuestStateById(id);

            activeQuestState = state == null ? QuestStates[0] : state;
        }

        public void SetActiveQuestState(QuestState questState)
        {
            activeQuestState = questState;
        }

        public void SetDefaultActiveQuestState() { activeQuestState = QuestStates[0]; }

        /// <summary>
        /// Checks existence first, so an unknown id throws instead of returning null; duplicate ids
        /// resolve to the first match.
        /// </summary>
        public QuestState GetQuestStateById(string id)
        {
            if (!questStates.Exists(q => q.QuestId == id))
            {
                throw new System.Exception("Can't find quest states with id: " + id);
            }
            return questStates.Find(q => q.QuestId == id);
        }

        /// <summary>
        /// Records the index only, without loading a model or touching the view; OnVisibleByCamera
        /// later builds the view from this index.
        /// </summary>
        public void SetSelectedIndexWithoutView(int index)
        {
            selectedIndex = index;
            IsSetWithoutView = true;
        }

        /// <summary>
        /// Loads the model for the index from the active quest state. An EMPTY category clears the
        /// sprite, a model without a decoration object stops there, and otherwise the sprite and
        /// particles are rebuilt. This method does not set IsSpriteInitialized, so the first
        /// OnVisibleByCamera afterwards builds the view again.
        /// </summary>
        public void SetSelectedIndex(int index)
        {
            selectedIndex = index;
            Model = ActiveQuestState.GetDecorationModel(selectedIndex);

            // Set the object to empty
            if (Model.Category == "EMPTY")
            {
                SetToEmpty();
            }

            // If there is no decoration object, return
            if (Model.DecorationObject == null)
                return;

            UpdateView();
            UpdateParticles();
        }

        public void OnVisibleByCamera()
        {
            // Builds the view once, on first visibility, to defer sprite setup for decorations off
            // screen; a model without a decoration object leaves the view as it is.
            if(!IsSpriteInitialized)
            {
                Model = ActiveQuestState.GetDecorationModel(selectedIndex);
                if (Model.DecorationObject != null)
                {
                    UpdateView();
                    UpdateParticles();
                }

                // Set even when the model has no decoration object, so this method does not try
                // again on later visibility.
                IsSpriteInitialized = true;
            }
        }

        Material _decorationMaterial;
        public Material DecorationMaterial
        {
            get
            {
                // Loaded from Resources on first read and cached; if the asset is missing, the
                // field stays null and the load is repeated on each read.
                if (_decorationMaterial == null)
                {
                    _decorationMaterial = Resources.Load<Material>("SpriteDecorationMaterial");
                }

                return _decorationMaterial;
            }
        }

        /* FX and utils
        ------------------*/
        void ResetColor()
        {
            SpriteRenderer.color = new Color(1f, 1f, 1f, 1f);
        }

        /// <summary>
        /// Off kills any running tween and restores white. On starts a linear ping-pong between the
        /// current colour, which is white after the reset, and grey at 190/255 per channel. The
        /// tween takes 0.65 seconds each way and repeats forever.
        /// </summary>
        public void ActivateFx(bool isOn)
        {
            ResetColor();

            if(isOn == false)
            {
                if (colorTween != null)
                    colorTween.Kill();

                ResetColor();
                return;
            }

            var targetColor = new Color32(190, 190, 190, 255);

            // The tween from an earlier call is killed first, so a second call while on leaves one
            // tween running.
            if (colorTween != null)
                colorTween.Kill();

            colorTween = SpriteRenderer.DOColor(targetColor, 0.65f)
                             .SetLoops(-1, LoopType.Yoyo)
                             .SetEase(Ease.Linear);

            colorTween.Play();
        }

        /* Private Methods
        --------------------*/
        void SetToEmpty()
        {
            SpriteRenderer.sprite = null;
        }

        /// <summary>
        /// Copies the sprite and local transform of the prefab's first SpriteRenderer onto this
        /// object's renderer instead of instantiating the prefab, so the prefab must contain a
        /// SpriteRenderer.
        /// </summary>
        void UpdateView()
        {
            var src = Model.DecorationObject.GetComponentInChildren<SpriteRenderer>();

            // Create original decoration AND override its transform
            SpriteRenderer.sprite = src.sprite;
            SpriteRenderer.transform.localPosition = src.transform.localPosition;
            SpriteRenderer.transform.localRotation = src.transform.localRotation;
            SpriteRenderer.transform.localScale = src.transform.localScale;
        }

        /// <summary>
        /// With the flag off, the container is destroyed only if an earlier
        /// LoopingParticlesContainer read cached it. With the flag on, DestroyChildren is called on
        /// a non-empty container before one new copy is instantiated.
        /// </summary>
        void UpdateParticles()
        {
            if (Model.HasLoopingParticles() == false)
            {
                if (loopingParticlesContainer != null)
                    GameObject.Destroy(loopingParticlesContainer.gameObject);
                return;
            }

            if (Model.LoopingParticles == null)
            {
                Debug.LogWarningFormat("DecorationModel {0} is marked with 'HasLoopingParticles' but has no 'LoopingParticles' assigned!", Model.name);
                return;
            }

            if (LoopingParticlesContainer.childCount > 0)
            {
                LoopingParticlesContainer.DestroyChildren();
            }

            var ps = GameObject.Instantiate(Model.LoopingParticles);
            // Assigning parent keeps the world position, so scale and local position are set right
            // after to place the copy relative to the container.
            ps.transform.parent = LoopingParticlesContainer;

            ps.transform.localScale = Vector3.one;
            ps.transform.localPosition = Model.LoopingParticlesLocalPosition;
        }
    }
}
