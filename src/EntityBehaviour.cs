/*
 * Places and scales a board entity from its data: it moves the entity to the center of its
 * width-by-height cell footprint and stretches its scale by width and height.
 */
using Fentaza.Dreamscapes;
using UnityEngine;

public class EntityBehaviour : MonoBehaviour
{
    #region injections

    [Zenject.Inject] private MatchThreeSetting _mTSetting;
    
    #endregion
    
    #region public properties
    
    public EntityBehaviourData entityBehaviourData { get; private set;}
    
    #endregion

    #region public methods

    public virtual void SetEntityData(EntityBehaviourData en)
    {
        entityBehaviourData = en;
        // Centering works by half the extra span, so an entity of width 3 at col 2 sits at 2 +
        // (3-1)/2 = 3, its middle column.
        transform.position = _mTSetting.GetFloatTilePosition(entityBehaviourData.col + ((entityBehaviourData.width - 1) / 2f), entityBehaviourData.row + ((entityBehaviourData.height - 1) / 2f));

        Vector3 scale = Vector3.one;
        scale.x *= en.width;
        scale.y *= en.height;
        
        transform.localScale = scale;
    }
    
    #endregion
}
