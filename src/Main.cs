/*
 * Holds the player's progress and the level table. The Sington accessor makes one Main object that
 * survives scene loads and reads the table once, from the "LevelData.csv" resource embedded in the
 * assembly. Callers look levels up by key ("Level" plus a number) or walk the keys in table order.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using GameDataEditor;

/// <summary>
/// The game's data: the player's progress and the level table that ships as LevelData.csv. It lives
/// on its own object that survives scene loads.
/// </summary>
public class Main : MonoBehaviour
{
    public class UserData
    {
        public int nowlevel = 1;
        public string nowcar = "Bus1";
        public int money;
        public string nowScene;
    }

    static Main sington;
    UserData userData = new UserData();
    List<string> levelKeys = new List<string>();
    Dictionary<string, GDELevelDataData> levels = new Dictionary<string, GDELevelDataData>();

    /// <summary>
    /// The first call creates the object and loads the table. Later calls return that same object.
    /// </summary>
    public static Main Sington()
    {
        if (!sington)
        {
            sington = new GameObject("Main").AddComponent<Main>();
            DontDestroyOnLoad(sington);
            sington.LoadLevelTable();
        }
        return sington;
    }

    void LoadLevelTable()
    {
        var reader = new StreamReader(typeof(Main).Assembly.GetManifestResourceStream("LevelData.csv"));
        // The first line is a header and is skipped.
        reader.ReadLine();
        // Reading stops at the end of the stream or at the first empty line.
        for (string line = reader.ReadLine(); !string.IsNullOrEmpty(line); line = reader.ReadLine())
        {
            // The columns are, in order: key, time, the three star times, money, extra money,
            // unlocked flag and scene.
            string[] c = line.Split(',');
            var level = new GDELevelDataData
            {
                Key = c[0], Time = Number(c[1]), g1st = Number(c[2]), g2st = Number(c[3]), g3st = Number(c[4]),
                money = (int)Number(c[5]), exmoney = (int)Number(c[6]), isunlcok = c[7] == "1", belongscene = c[8]
            };
            levelKeys.Add(level.Key);
            levels[level.Key] = level;
        }
    }

    /// <summary>
    /// The invariant culture makes "12.5" parse the same way in every locale.
    /// </summary>
    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    public UserData GetUserData() { return userData; }

    public GDELevelDataData GetNowLevelData(int level)
    {
        GDELevelDataData data;
        // The level number is turned into a key, so 2 becomes "Level2". The method returns null
        // for a level that is not in the table.
        return levels.TryGetValue("Level" + level, out data) ? data : null;
    }

    /// <summary>The keys of the level table, in level order.</summary>
    public List<string> GetKeysBySchema(string schema) { return new List<string>(levelKeys); }

    /// <summary>
    /// Returns this object itself, so that GetGameDate().TryGetCustom reads the same table.
    /// </summary>
    public Main GetGameDate() { return this; }

    public bool TryGetCustom(string key, out GDELevelDataData data) { return levels.TryGetValue(key, out data); }
}
