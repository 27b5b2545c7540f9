/*
 * Plain holder for one quest's raw fields: id, area, cost, day, goal type, group, restored flag,
 * prerequisites, waiting time, active NPC names and weight. The constructor copies each argument
 * into the matching field with no validation. The two arrays are stored by reference, so later
 * changes to them by the caller show through here.
 */
using Dreamscapes.Quest;

public class QuestModelStructure
{
    public string QuestId;
    public int Area;
    public int Cost;
    public int Day;
    public Quest.GoalType Goal;
    public string GroupId;
    public bool IsAreaRestored;
    public string[] Prerequisite;
    public int WaitingTime;
    public string[] ActiveNpcs;
    public float Weight;

    public QuestModelStructure(string questId, int area, int cost, int day, Quest.GoalType goal, string groupId, bool isAreaRestored, string[] prerequisite, int waitingTime, string[] activeNpcs, float weight)
    {
        QuestId = questId;
        Area = area;
        Cost = cost;
        Day = day;
        Goal = goal;
        GroupId = groupId;
        IsAreaRestored = isAreaRestored;
        Prerequisite = prerequisite;
        WaitingTime = waitingTime;
        ActiveNpcs = activeNpcs;
        Weight = weight;
    }
}
