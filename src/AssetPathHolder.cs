using System;

/// <summary>
/// A folder that a database loads its assets from (its path under Resources).
/// </summary>
[Serializable]
public class AssetPathHolder
{
    public string FolderName;
}
