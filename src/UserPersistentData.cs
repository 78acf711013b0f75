using UnityEngine;

/// <summary>
/// The global score and the XP, kept across launches. XP level n takes n + 1 times the XP of the
/// first one.
/// </summary>
public class UserPersistentData : MonoBehaviour
{
    const string GLOBALSCOREKEY = "GlobalScore";
    const string XPKEY = "Xp";

    [SerializeField, Range(1, 10000)]
    int _xpOfFirstLevel = 100;

    int _globalScore;
    int _xp;

    #region Properties
    public int GlobalScore { get => _globalScore; }
    public int Xp { get => _xp; }
    public int XpLevel { get => XpLevelAndProgress.level; }

    /// <summary>
    /// How far the current XP level is done, from 0 to 1.
    /// </summary>
    public float normalizedXProgress { get => XpLevelAndProgress.progress; }

    (int level, float progress) XpLevelAndProgress
    {
        get
        {
            int level = 0, rest = _xp;
            while (rest >= _xpOfFirstLevel * (level + 1))
            {
                rest -= _xpOfFirstLevel * (level + 1);
                level++;
            }
            return (level, rest / (float)(_xpOfFirstLevel * (level + 1)));
        }
    }
    #endregion

    void Awake()
    {
        _globalScore = PlayerPrefs.GetInt(GLOBALSCOREKEY);
        _xp = PlayerPrefs.GetInt(XPKEY);
    }

    /// <summary>
    /// Adds the level's score to the global one and empties it.
    /// </summary>
    public void IncrementScore(ref int score)
    {
        _globalScore += score;
        score = 0;
        Save();
    }

    /// <summary>
    /// Returns how many XP levels were reached with it.
    /// </summary>
    public int AddXp(int xp)
    {
        int levelBefore = XpLevel;
        _xp += xp;
        Save();
        return XpLevel - levelBefore;
    }

    void Save()
    {
        PlayerPrefs.SetInt(GLOBALSCOREKEY, _globalScore);
        PlayerPrefs.SetInt(XPKEY, _xp);
        PlayerPrefs.Save();
    }
}
