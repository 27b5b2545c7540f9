namespace Dreamscapes.Quest
{
	/// <summary>
	/// One quest of the home story, as its row in the quest data describes it: what finishing it
	/// asks of the player (Goal), which quests must be finished before it (Prerequisite), the NPCs
	/// shown while it is active, the day it belongs to and the dust it costs.
	/// </summary>
	public class Quest
	{
		public enum GoalType
		{
			Decorate,
			Fix,
			EndDay,
			Dialogue
		}

		public string questId;
		public string groupId;
		public GoalType Goal;
		public string[] Prerequisite;
		public string[] ActiveNpcs;
		public int Day;
		public int Cost;
		public bool IsAreaRestored;

		/// <summary>
		/// A quest's dialogue has the quest's own id.
		/// </summary>
		public string DialogueId => questId;

		public Quest(QuestModelStructure data)
		{
			questId = data.QuestId;
			groupId = data.GroupId;
			Goal = data.Goal;
			Prerequisite = data.Prerequisite ?? new string[0];
			ActiveNpcs = data.ActiveNpcs ?? new string[0];
			Day = data.Day;
			Cost = data.Cost;
			IsAreaRestored = data.IsAreaRestored;
		}
	}
}
