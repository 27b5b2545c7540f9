/*
 * Builds an Area GameObject hierarchy from a MapContainer, which can first be parsed from a JSON
 * string, and applies saved quest progress to its decorations. Each structure becomes a child
 * object under the area root. Entries with a non-empty decoration ID become interactable
 * decorations whose sprite data is handed to a DecorationCullingEventProcessor; other entries get
 * an immediate SpriteRenderer child. Afterwards every decoration is reset to its default quest
 * state, then moved into each finished quest's state and given the player's saved selection index.
 * Culling processors accumulate across MakeArea calls until Dispose releases them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dreamscapes.Quest;
using UnityEngine;
using Zenject;

namespace Fentaza.Dreamscapes.Environment
{
    /// <summary>
    /// Main class to deserialize Area json object file to GameObjects.
    /// </summary>
    public class AreaDeserializer: IDisposable
    {
        /// <summary>
        /// Gains one culling processor per MakeArea call; they outlive the call and are released
        /// only by Dispose.
        /// </summary>
        private readonly List<DecorationCullingEventProcessor> cullingGroupList = new List<DecorationCullingEventProcessor>();

        [Inject]
        private PlayerDecorationData playersaves;
        
        [Inject] 
        private QuestSystem questSystem;

        [Inject]
        private IBaseDatabase<QuestModel, QuestModelStructure> questGateway;

        [Inject]
        private IDecorationGateway decorationGateway;

        [Inject]
        private PlayerDecorationDataMutator playerDecorationDataMutator;


        public GameObject DeserializeArea(string areaString)
        {
            MapContainer jsonContainer = new JsonUtilitySerialization().Deserialize<MapContainer>(areaString);
            return MakeArea(jsonContainer);
        }

        public GameObject MakeArea(MapContainer container)
        {
            var areaRoot = new GameObject("Area");
            var area = areaRoot.AddComponent<Area>();

            area.PlayerSpawnPoint = container.IsoSpawnPoint;
            area.CameraFocusPoint = container.CameraFocusPoint;
            // Sized to the structure count, which is an upper bound because only decoration
            // entries are added to this list.
            area.decorationObjectList.Capacity = container.goStructs.Length;

            if (container.npcData != null)
            {
                area.NpcDatas =
                    container.npcData.ToList();
            }

            // Sized to the number of direct children about to be created under the root.
            areaRoot.transform.hierarchyCapacity = container.goStructs.Length;

            // Prepare Processors
            var transformProcessor = new UnityTransformProcessor();
            var spriteProcessor = new SpriteSerializationProcessor(decorationGateway);
            var decorationObjectProcessor = new DecorationObjectProcessor(questGateway);

            var areaTransform = areaRoot.transform;
            var decorationObjectContainerTransformList = new List<UnityTransformSurrogate>();
            var decorationObjectSpriteRendererList = new List<UnitySpriteRendererSurrogate>();
            var decorationVisibilityList = new List<bool>();

            // Then loop through all of the structures in the array, deserialize them into actual Unity objects
            for (var i = 0; i < container.goStructs.Length; i++)
            {
                var structure = container.goStructs[i];
                var newObj = new GameObject(structure.Name);
                var objTransform = newObj.transform;

                // set the parent transform first
                objTransform.SetParent(areaTransform);
                var objTransformParent = objTransform;

                transformProcessor.ConvertFromSurrogateObject(structure.transform, objTransformParent);

                // A decoration needs a non-null decorationObject with a non-empty ID; anything
                // else is built as a plain background sprite.
                if (structure.decorationObject != null && structure.decorationObject.ID != string.Empty)
                {
                    var decorationObject = new DecorationObjectRuntime(newObj);
                    decorationObjectProcessor.ConvertFromSurrogateObject(structure.decorationObject, decorationObject);
                    newObj.layer = LayerMask.NameToLayer("Interactable");
                    newObj.AddComponent<BoxCollider2D>();
                    newObj.AddComponent<DecorationObject>().Runtime = decorationObject;

                    area.decorationObjectList.Add(decorationObject);
                    // The container-transform list, the sprite list and area.decorationObjectList
                    // grow together, one entry per decoration, so they stay index-aligned. The
                    // sprite is not applied here; it goes to the culling processor below.
                    decorationObjectContainerTransformList.Add(structure.childTransform);
                    decorationObjectSpriteRendererList.Add(structure.sprite);
                }
                else
                {
                    // Background entries get their sprite right away on a SpriteContainer child,
                    // and childTransform is applied to that child.
                    var spriteContainer = new GameObject("SpriteContainer");
                    var backgroundObjectTransform = spriteContainer.transform;
                    backgroundObjectTransform.SetParent(objTransformParent);

                    var spriteRenderer = spriteContainer.AddComponent<SpriteRenderer>();

                    spriteProcessor.ConvertFromSurrogateObject(structure.sprite, spriteRenderer);
                    transformProcessor.ConvertFromSurrogateObject(structure.childTransform, backgroundObjectTransform);
                }
            }

            var cullingEventProcessor = new DecorationCullingEventProcessor(
                area,
                area.decorationObjectList,
                decorationObjectContainerTransformList,
                decorationObjectSpriteRendererList,
                spriteProcessor);

            cullingGroupList.Add(cullingEventProcessor);

            var finishedQuests = questSystem.GetFinishedQuestIds();
            var tempDecorationObjects = new List<DecorationObjectRuntime>();

            // Built only after all decorations exist. It maps each quest ID to every
            // state/decoration pair that declares that ID.
            var decorationLookUp = ConvertDecorationObjectsListToLookup(area);
            SetDecorationObjectActiveQuestState(
                area, 
                finishedQuests, 
                tempDecorationObjects, 
                decorationLookUp);
            return areaRoot;
        }

        /// <summary>
        /// Runs three passes whose order matters. First, every decoration is reset to its default.
        /// Second, each finished quest's state is applied. Third, the saved selection index is
        /// restored for each decoration touched in the second pass. A decoration with states for
        /// several finished quests receives SetActiveQuestState once per quest, in collection
        /// order, and is added to the temp list once per quest.
        /// </summary>
        private void SetDecorationObjectActiveQuestState(
            Area area,
            ObscuredStringReactiveCollection finishedQuests, 
            List<DecorationObjectRuntime> tempDecorationObjects,
            ILookup<string, QuestStateToDecorationObjectGrouping> decorGroup)
        {
            var count = area.decorationObjectList.Count;
            for (var i = 0; i < count; i++)
            {
                area.decorationObjectList[i].SetDefaultActiveQuestState();
            }
            
            count = finishedQuests.Count;
            for (var i = 0; i < count; i++)
            {
                var finishedQuestId = (string) finishedQuests[i];
                // Indexing an ILookup with an absent key yields an empty sequence, so finished
                // quests that touch no decoration in this area are skipped without error.
                var groupings = decorGroup[finishedQuestId];
                foreach (var grouping in groupings)
                {
                    grouping.obj.SetActiveQuestState(finishedQuestId);
                    tempDecorationObjects.Add(grouping.obj);
                }
            }
            
            count = tempDecorationObjects.Count;
            for (var i = 0; i < count; i++)
            {
                var deco = tempDecorationObjects[i];
                // Uses the quest ID of ActiveQuestState as it stands after the second pass.
                var decoIndex = playerDecorationDataMutator.GetDecorationIndex(deco.ActiveQuestState.QuestId);
                deco.SetSelectedIndexWithoutView(decoIndex);
            }
        }

        /// <summary>
        /// SelectMany emits one pairing per quest state of each decoration, and ToLookup groups
        /// them by QuestId. A decoration with three states can therefore appear under up to three
        /// keys.
        /// </summary>
        private ILookup<string, QuestStateToDecorationObjectGrouping> ConvertDecorationObjectsListToLookup(Area area)
        {
            return area.decorationObjectList
                .SelectMany(x => x.QuestStates, (x, y) =>
                    new QuestStateToDecorationObjectGrouping(y, x))
                .ToLookup(x => x.state.QuestId);
        }

        /// <summary>
        /// Pairs a quest state with the decoration that owns it, so a quest ID lookup can return
        /// the decoration.
        /// </summary>
        private class QuestStateToDecorationObjectGrouping
        {
            public QuestStateToDecorationObjectGrouping(QuestState state, DecorationObjectRuntime obj)
            {
                this.state = state;
                this.obj = obj;
            }

            public QuestState state { get; private set; }

            public DecorationObjectRuntime obj { get; private set; }
        }

        /// <summary>
        /// Disposes every culling processor created by MakeArea and empties the list, so a second
        /// call finds nothing to dispose.
        /// </summary>
        public void Dispose()
        {
            foreach (var group in cullingGroupList)
            {
                group.Dispose();
            }

            cullingGroupList.Clear();
        }
    }
}
