/// <summary>
/// The quest data (QuestModel) by quest id.
/// </summary>
public interface IQuestDataProvider
{
    QuestModel GetItemById(string id);
}
