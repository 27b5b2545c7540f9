namespace Dreamscapes.Quest
{
	/// <summary>
	/// The quest the player has just finished, kept while its finishing state (decorate, fix, end
	/// of day, dialogue) runs; Decoration is the variant picked on the way.
	/// </summary>
	public class FinishedQuest
	{
		public Quest Quest { get; private set; }

		public int Decoration;

		public string Id
		{
			get { return Quest == null ? null : Quest.questId; }
		}

		public FinishedQuest()
		{
		}

		public FinishedQuest(Quest quest)
		{
			Quest = quest;
		}
	}
}
