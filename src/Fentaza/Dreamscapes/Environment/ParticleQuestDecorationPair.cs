using System;
using Fentaza.Dreamscapes.Environment;
using UnityEngine;

/**
 * Serialize to json key as 'questId + groupId' to dictionary of decoration id and this class
 * Then will return (decorationId, ParticleQuestDecorationPair)
 */
namespace Fentaza.Dreamscapes.Environment
{
    [Serializable]
    public class QuestDecorationPair
    {
        public string QuestId;

        public string GroupId;

        // Holding the index of group ordering
        public int GroupSortingIndex;

        public int GroupIdIndex;

        public string DecorationId;

        // Default constructor for serialization.
        // Do not use it
        private QuestDecorationPair()
        {
        }

        /// <summary>
        /// The index fields are left at 0 and must be set separately.
        /// </summary>
        public QuestDecorationPair(string questId, string groupId, string decorationId)
        {
            QuestId = questId;
            GroupId = groupId;
            DecorationId = decorationId;
        }
    }
}

/**
 * Base on QuestDecorationPair, as particles are spawned as well as quest decorations.
 */
[Serializable]
public class ParticleQuestDecorationPair
{
    public string ParticleId;
    
    public string DecorationObjectID;

    public string QuestId;

    public Vector3 Position;

    public int SortingIndex;

    /// <summary>
    /// The parameter order differs from the field order, so decorationObjectId comes second and
    /// questId third.
    /// </summary>
    public ParticleQuestDecorationPair(
        string particleId,
        string decorationObjectId,
        string questId,
        Vector3 position,
        int sortingIndex)
    {
        ParticleId = particleId;
        QuestId = questId;
        Position = position;
        SortingIndex = sortingIndex;
        DecorationObjectID = decorationObjectId;
    }
}
