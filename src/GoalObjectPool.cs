/*
 * Spawns the pop object that flies from a collected board object to its goal panel. Start
 * registers the pop prefab with the shared explosion pool. Respawn then looks up the goal panel
 * for the asset and acts only when that goal exists and is not completed. It picks a pop prefab,
 * sprite and animators from the map data, spawns the pop at the given transform and hands it the
 * panel as target. When no pop prefab is found, it fires the goal refresh signal directly so the
 * goal still updates.
 */
using UnityEngine;
using Zenject;
using Fentaza.Dreamscapes;
using static Fentaza.Dreamscapes.MatchThreeSignal;

    
    public class GoalObjectPool : MonoBehaviour
    {
        #region Injection

        [Inject] private DiContainer _container;
        [Inject] private GoalSpriteMapData _goalSpriteMapData;
        [Inject] private GoalObjectMapData _goalObjectMapData;
        [Inject(Id = "DynamicPoolExplosion")]protected DynamicPoolManager _dynamicPoolManager;
        [Inject] private GoalRefreshSignal goalRefreshSignal;

        #endregion

        public GameObject goalObjectPopPrefab;
        public int initSize = 10;

        #region Private Properties

        private CanvasGUIGame _canvasGame
        {
            // This resolves the canvas from the container on every access instead of caching it.
            get { return _container.Resolve<CanvasGUIGame>(); }
        }
        #endregion
        void Start()
        {
            Init();
        }

        private void Init()
        {
            // The pop prefab pool is created with size 15 and the Oldest expand method.
            _dynamicPoolManager.AddNewPool(goalObjectPopPrefab, 15, PoolExpandMethods.Oldest);
        }
       
        public void Respawn(Transform trans, AbstractAssetData entityData, Sprite overrideSprite = null)
        {
            var panelGoal = _canvasGame.GetPanelGoal(entityData);
            if (panelGoal != null && !panelGoal.goalProgress.IsCompleted)
            {
                var goalObjectData = _goalObjectMapData.GetGoalObjectData(entityData);
                var goalSpriteData = _goalSpriteMapData.GetGoalObjectData(entityData);

                GameObject popObject = _goalObjectMapData.defaultGoalObjectData.popObjectPrefab;
                // Sprite priority, from lowest to highest: the asset's own sprite, then the map's
                // override icon, then the overrideSprite argument.
                Sprite sprite = entityData.Sprite;

                if (goalObjectData != null)
                {
                    if (goalObjectData.popObjectPrefab != null)
                    {
                        popObject = goalObjectData.popObjectPrefab;
                    }
                    if (goalSpriteData.overideGoalIcon != null)
                    {
                        sprite = goalSpriteData.overideGoalIcon;
                    }
                }
                if(overrideSprite != null)
                {
                    sprite = overrideSprite;
                }
                    
                if (popObject != null)
                {
                    GoalObjectPop pop = _dynamicPoolManager.SpawnObject(popObject, trans.position).GetComponent<GoalObjectPop>();
                    // An asset that is not listed takes the default data's animators.
                    var animatorData = goalObjectData ?? _goalObjectMapData.defaultGoalObjectData;
                    pop.SetAnimator(animatorData.basePopAnimator, animatorData.additionalAnimator);
                    pop.Respawn(trans, sprite, panelGoal.imageGoal.transform, entityData);
                }
                else
                {
                    // With no pop prefab there is no flight, so the goal panel refreshes
                    // immediately.
                    goalRefreshSignal.Fire(entityData);
                }
            }
        }
    }
