using System;

/// <summary>
/// 储存Level信息
/// </summary>
[Serializable]
public class LevelDataManifestModel
{
    /// <summary>
    /// Level的ID，是其他数据的指针
    /// </summary>
    public string levelID;

    /// <summary>
    /// 默认构造
    /// </summary>
    public LevelDataManifestModel()
    {
    }

    /// <summary>
    /// 通过LevelID构造
    /// </summary>
    /// <param name="levelID"></param>
    public LevelDataManifestModel(string levelID)
    {
        // The parameterless constructor leaves levelID null. This one stores the given id as
        // passed, null included.
        this.levelID = levelID;
    }
}
