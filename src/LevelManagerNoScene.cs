using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes the levels in the running scene, from the first one on.
/// </summary>
public class LevelManagerNoScene : MonoBehaviour
{
    [SerializeField]
    EnvironmentGenerator _environment;

    [SerializeField]
    LevelEnvironmentData _firstLevel;

    [SerializeField]
    UserPersistentData _userData;

    [SerializeField, Header("Difficulty"), Range(0.1f, 2f)]
    float _difficulty = 1f;

    [SerializeField, Range(0.1f, 1f), Tooltip("Share of the difficulty kept after a loss")]
    float _difficultyAfterLoss = 0.8f;

    [SerializeField, Range(1, 100), Tooltip("Levels passed before the platform counts reach their max")]
    int _nbOfLevelsToMaxPlatforms = 10;

    [SerializeField, Tooltip("Min and max count of each platform prefab")]
    List<Wrapper<int, int>> _minMaxNbOfPlatform = new List<Wrapper<int, int>>();

    LevelEnvironmentData _currentLevel;
    int _nbOfLevelsPassed;

    #region Properties
    public LevelEnvironmentData CurrentLevel { get => _currentLevel; }
    public float Difficulty { get => _difficulty; }
    #endregion

    void Start()
    {
        _currentLevel = _firstLevel;
        LoadCurrentLevel();
        GameManager.Instance.Player.MovementState.TransitionToState(PlayerMovementStates.RUNNING);
    }

    public void LoadCurrentLevel()
    {
        _environment.LevelToGenerate = _currentLevel;
        _environment.Generate();
    }

    public LevelEnvironmentData CreateNewLevel(PlayerController player, string name)
    {
        LevelEnvironmentData level = ScriptableObject.CreateInstance<LevelEnvironmentData>();
        level.name = name;
        Randomize(level, player);
        return level;
    }

    public void NextLevel(PlayerController player)
    {
        _nbOfLevelsPassed++;
        _currentLevel = CreateNewLevel(player, "Level " + (_nbOfLevelsPassed + 1));
        LoadCurrentLevel();
    }

    /// <summary>
    /// After a loss: a lower difficulty, and the current level's fights made again with it.
    /// </summary>
    public void AdjustDifficulty()
    {
        _difficulty *= _difficultyAfterLoss;
        Randomize(_currentLevel, GameManager.Instance.Player);
    }

    void Randomize(LevelEnvironmentData level, PlayerController player)
    {
        float levelsProgress = Mathf.Clamp01(_nbOfLevelsPassed / (float)_nbOfLevelsToMaxPlatforms);
        level.RandomizeAdequatly(player, _userData.normalizedXProgress, _difficulty, levelsProgress, _minMaxNbOfPlatform);
    }

    /// <summary>
    /// A random offset between -spread and +spread times the value.
    /// </summary>
    public static float GetUnormalizedSpread(float spread, float value)
    {
        return Random.Range(-spread, spread) * value;
    }

    /// <summary>
    /// hp times difficulty, drawn toward that times the player's progress by the importance.
    /// </summary>
    public static float PonderateFactors(float difficulty, float playerProgress, float importance, float hp)
    {
        float hpWithDifficulty = hp * difficulty;
        return Mathf.Lerp(hpWithDifficulty, hpWithDifficulty * playerProgress, importance);
    }
}
