using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Reads a level file: {"hard": false, "moves": 20 (or "time": seconds), "tiles": ["Red", ...],
    /// "kinds": {"C": "Chocolate"}, "board": ["..x..", ...], "elements": [{"data": "TeleporterData",
    /// "kind": "Teleporter", "col": 0, "row": 6, "spawnerColumn": 3, "spawnerRow": 0}, ...], "goals":
    /// [{"tile": "Red", "count": 10}, {"tile": "Rock", "type": "CLEAR_TILE"}]}. "tiles" are the kinds
    /// dealt at random; in "board", one string a row, '.' is a random tile, 'x' a hole, and a letter
    /// the kind "kinds" gives it, else the first listed random kind whose id starts with it. Each
    /// element is the level data class "data" names (EntityBehaviourData when none) with its fields,
    /// of the kind "kind": a GridEntityData makes its cell of that kind; decorations and board elements
    /// go to LevelData.entities. Kinds are ids (TileDataCenter).
    /// </summary>
    public static class LevelGoalModelParser
    {
        /// <summary>
        /// Null, with the reason logged as an error, when the text is not such a level.
        /// </summary>
        public static LevelGoalModel ParseLevelGoalModel(string levelId, string text)
        {
            try
            {
                JObject json = JObject.Parse(text);
                LevelData levelData = new LevelData();
                foreach (string id in json["tiles"].ToObject<List<string>>())
                {
                    levelData.RandomTilesList.Add(new RandomTileData(GetTileData(id)));
                }
                JObject kinds = (JObject)json["kinds"] ?? new JObject();
                List<string> board = json["board"].ToObject<List<string>>();
                levelData.Row = board.Count;
                levelData.Column = board[0].Length;
                for (int r = 0; r < board.Count; r++)
                {
                    if (board[r].Length != levelData.Column) throw new FormatException("board row " + r + " is not " + levelData.Column + " cells long");
                    for (int c = 0; c < levelData.Column; c++)
                    {
                        char cell = board[r][c];
                        if (cell == 'x') continue;
                        levelData.grids.Add(new GridEntityData { col = c, row = r });
                        if (cell == '.') continue;
                        string kindId = (string)kinds[cell.ToString()];
                        RandomTileData kind = levelData.RandomTilesList.Find(t => char.ToUpperInvariant(t.TileData.TileId[0]) == char.ToUpperInvariant(cell));
                        if (kindId == null && kind == null) throw new FormatException("no tile kind for '" + cell + "'");
                        levelData.tiles.Add(new TileEntityData(kindId != null ? GetTileData(kindId) : kind.TileData) { col = c, row = r });
                    }
                }
                foreach (JToken element in json["elements"] ?? new JArray())
                {
                    EntityBehaviourData entity = (EntityBehaviourData)element.ToObject(typeof(EntityBehaviourData).Assembly.GetType("Fentaza.Dreamscapes." + ((string)element["data"] ?? "EntityBehaviourData"), true));
                    entity.entityData = GetAsset((string)element["kind"]);
                    int cellIndex = levelData.grids.FindIndex(g => g.col == entity.col && g.row == entity.row);
                    if (entity is GridEntityData) levelData.grids[cellIndex] = (GridEntityData)entity;
                    else levelData.entities.Add(entity);
                }
                LevelContentData content = new LevelContentData
                {
                    levelData = levelData,
                    moveLimit = (int?)json["moves"] ?? 0,
                    timeLimit = (float?)json["time"] ?? 0
                };
                if (content.moveLimit <= 0 && content.timeLimit <= 0) throw new FormatException("no moves or time");
                foreach (JToken goal in json["goals"])
                {
                    GoalType type = (GoalType)Enum.Parse(typeof(GoalType), (string)goal["type"] ?? "COLLECT");
                    content.goals.Add(new Goal(type, GetAsset((string)goal["tile"]), (int?)goal["count"] ?? 0));
                }
                return new LevelGoalModel { levelId = levelId, isHardLevel = (bool?)json["hard"] ?? false, levelContentData = content };
            }
            catch (Exception e)
            {
                Debug.LogError("Level " + levelId + " cannot be read: " + e.Message);
                return null;
            }
        }

        private static TileData GetTileData(string id)
        {
            TileData tileData = TileDataCenter.Instance.GetData<TileData>(id);
            if (tileData == null) throw new FormatException("no tile kind " + id);
            return tileData;
        }

        private static AbstractAssetData GetAsset(string id)
        {
            AbstractAssetData asset = TileDataCenter.Instance.GetData<AbstractAssetData>(id);
            if (asset == null) throw new FormatException("no kind " + id);
            return asset;
        }
    }
}
