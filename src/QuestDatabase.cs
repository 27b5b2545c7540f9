/*
 * A quest asset database built on AssetDbDatabase that serves QuestModel records to consumers
 * through IQuestDataProvider.
 */
using Dreamscapes.Quest;
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "QuestDatabase", menuName = "Dreamscapes/Environment/Data/Quest Database")]
public class QuestDatabase : AssetDbDatabase<QuestModel, QuestModelStructure>, IQuestDataProvider, IBaseDatabase<QuestModel, QuestModelStructure>
{
    [SerializeField]
    private TextAsset textAsset;

    [SerializeField]
    private AssetPathHolder decorateEditIconFolder;
}
