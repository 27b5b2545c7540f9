using System.Collections.Generic;
using System.Linq;
using Dreamscapes;
using UnityEngine;

/// <summary>
/// This class contains a list of particle position to be accessed by outer objects 
/// </summary>
[CreateAssetMenu(fileName = "ParticlePositionDatabase", menuName = "Dreamscapes/Create Particle Position Database")]
public class ParticlePositionDatabase : ScriptableObject
{
    [SerializeField]
    List<ParticleQuestDecorationPair> particlePosList = null;

    /// <summary>
    /// Built in Awake and again after each Add or Remove, so GetDataOnRuntime sees what GetData and
    /// GetDataArray see.
    /// </summary>
    private ILookup<string, ParticleQuestDecorationPair> particlePosLookup;

    public List<ParticleQuestDecorationPair> ParticlePosList
    {
        set
        {
            particlePosList = value;
        }

        get
        {
            return particlePosList;
        }
    }
    
    private void Awake()
    {
        InitLookup();
    }

    private void InitLookup()
    {
        // A null list leaves the lookup null; an empty one gives an empty lookup.
        if (particlePosList != null)
            particlePosLookup = particlePosList.ToLookup(x => x.QuestId);
    }

    public ParticleQuestDecorationPair GetDataOnRuntime(string questId, string decorationId)
    {
        // An unknown questId gives an empty group, so the result is null.
        return particlePosLookup[questId].FirstOrDefault(x => x.DecorationObjectID == decorationId);
    }

    public ParticleQuestDecorationPair[] GetDataArray(string questId, string decorationId)
    {
        return particlePosList.Where(x => x.QuestId == questId && x.DecorationObjectID == decorationId).ToArray();
    }

    public ParticleQuestDecorationPair GetData(string questId, string decorationId)
    {
        // Returns the first match, or null if there is none.
        return particlePosList.FirstOrDefault(x => x.QuestId == questId && x.DecorationObjectID == decorationId);
    }
    
    public void RemoveData(ParticleQuestDecorationPair data)
    {
        if(particlePosList != null) 
            particlePosList.Remove(data);
        InitLookup();
    }
    
    public void AddParticlePositionData(ParticleQuestDecorationPair data)
    {
        if (particlePosList == null)
        {
            particlePosList = new List<ParticleQuestDecorationPair>();
        }

        particlePosList.Add(data);
        InitLookup();
    }
}
