/*
 * Creates decoration sprites lazily, when the main camera first sees a decoration. The constructor
 * puts one bounding sphere at each decoration's position and registers these with a Unity
 * CullingGroup aimed at Camera.main, which reports visibility changes to CullingEvent. The
 * decorations, childTransform and spriteList lists are parallel: the sphere index i selects the
 * decoration, its child transform and its sprite data. Dispose releases the CullingGroup.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Fentaza.Dreamscapes.Environment
{
    public class DecorationCullingEventProcessor
    {
        /// <summary>
        /// Held as a field because the CullingGroup keeps reading this array after
        /// SetBoundingSpheres.
        /// </summary>
        private BoundingSphere[] cullingPoints;
        
        private List<DecorationObjectRuntime> decorationObjectList;
        private List<UnityTransformSurrogate> childTransform;
        private List<UnitySpriteRendererSurrogate> spriteList;
        
        private UnityTransformProcessor transformFormatter;
        private SpriteSerializationProcessor spriteFormatter;
        
        private CullingGroup localCullingGroup;

        private Area area;
        
        Color darkenColor = new Color(.5f, .5f, .5f, 1);
        
        public DecorationCullingEventProcessor(Area area, List<DecorationObjectRuntime> decorations,
            List<UnityTransformSurrogate> childTransform, List<UnitySpriteRendererSurrogate> spriteDataList,
            SpriteSerializationProcessor spriteFormatter)
        {
            // Sized to the decoration count, so childTransform and spriteList need at least as
            // many entries for every sphere index to be valid.
            cullingPoints = new BoundingSphere[decorations.Count];
            
            decorationObjectList = decorations;
            this.childTransform = childTransform;
            this.spriteList = spriteDataList;
            
            this.spriteFormatter = spriteFormatter;

            this.area = area;
            
            transformFormatter = new UnityTransformProcessor();

            localCullingGroup = new CullingGroup();

            int count = decorationObjectList.Count;
            for (int i = 0; i < count; i++)
            {
                // Positions are read once here; a decoration that moves later keeps its sphere at
                // the old spot.
                cullingPoints[i].position = decorationObjectList[i].transform.position;
                // Every decoration is tested as a sphere of radius 4 world units around its
                // position.
                cullingPoints[i].radius = 4f;
            }

            localCullingGroup.onStateChanged = CullingEvent;
            localCullingGroup.SetBoundingSpheres(cullingPoints);
            // Camera.main is read once, so the group keeps testing against the camera that was
            // main at construction.
            localCullingGroup.targetCamera = Camera.main;
            // Sets the count to the full array length, so every sphere is tested.
            localCullingGroup.SetBoundingSphereCount(cullingPoints.Length);
        }

        public void Dispose()
        {
            localCullingGroup.Dispose();
            localCullingGroup = null;
        }

        void CullingEvent(CullingGroupEvent sphere)
        {
            DecorationObjectRuntime tmpDecorObjRuntime = decorationObjectList[sphere.index];
            // Only a sphere becoming visible acts, and only for a decoration whose sprite is not
            // yet initialized; becoming invisible does nothing, so sprites once built are not
            // removed.
            if (sphere.hasBecomeVisible && !decorationObjectList[sphere.index].IsSpriteInitialized)
            {
                // The new container is parented before its transform is applied, and the surrogate
                // then sets world position and rotation plus local scale.
                GameObject tmpSpriteContainer = new GameObject("SpriteContainer");
                tmpSpriteContainer.transform.SetParent(tmpDecorObjRuntime.gameObject.transform);
                
                SpriteRenderer tmpSpriteRenderer = tmpSpriteContainer.AddComponent<SpriteRenderer>();
                
                transformFormatter.ConvertFromSurrogateObject(childTransform[sphere.index], tmpSpriteContainer.transform);
                
                // For decorations set without a view, only the sorting order is copied here, and
                // the rest is left to OnVisibleByCamera.
                if (tmpDecorObjRuntime.IsSetWithoutView)
                {
                    tmpSpriteRenderer.sortingOrder = spriteList[sphere.index].Order;
                    tmpDecorObjRuntime.OnVisibleByCamera();
                }
                else
                {
                    // The sorting order is applied at once, while the sprite arrives through the
                    // gateway callback inside SpriteSerializationProcessor.
                    spriteFormatter.ConvertFromSurrogateObject(spriteList[sphere.index], tmpSpriteRenderer);
                    tmpDecorObjRuntime.IsSpriteInitialized = true;
                    
                    Color tmpColor = Color.white;
                    
                    if (!area.IsRevealed)
                    {
                        // darkenColor halves red, green and blue and keeps alpha at 1, shading
                        // decorations while the area is not revealed.
                        tmpColor = darkenColor;
                    }
                    
                    // The tint is applied through the decoration's own SpriteRenderer property.
                    tmpDecorObjRuntime.SpriteRenderer.color = tmpColor;
                }
            } 
        }
        
    }
}
