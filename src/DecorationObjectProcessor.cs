/*
 * Turns decoration surrogates back into IDecorationObject instances, then gives each quest state
 * the quest database that the surrogate does not carry.
 */
using UnityEngine;
using Fentaza.Dreamscapes.Environment;

public class DecorationObjectProcessor :
    SurrogatedSerializationProcessor<IDecorationObject, DecorationObjectSurrogate>
{
    IBaseDatabase<QuestModel, QuestModelStructure> database;

    public DecorationObjectProcessor(IBaseDatabase<QuestModel, QuestModelStructure> database)
        : base()
    {
        this.database = database;
    }

    #region SurrogatedSerializationProcessor implementation

    public override void ConvertFromSurrogateObject(DecorationObjectSurrogate surrogate, IDecorationObject obj)
    {
        // The base call must run first, because it fills QuestStates from the surrogate; the loop
        // below then sets Database on every state in the list, including any that were there
        // before.
        base.ConvertFromSurrogateObject(surrogate, obj);

        int totalStates = obj.QuestStates.Count;
        for (int i = 0; i < totalStates; i++)
        {
            obj.QuestStates[i].Database = database;
        }
    }

    #endregion
}
