/*
 * Holds shared prefabs and data as a project asset and exposes the first enabled one through a
 * static Instance, so scripts reach the default enemy, the wall fight and the platform prefabs
 * without references of their own.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "References", menuName = "Environment/References")]
public class ReferenceHolderAsset : ScriptableObject
{
    [SerializeField]
    BasicEnemyController _defaultEnemy;

    [SerializeField]
    BossFightData _wallFight;

    [SerializeField, Tooltip("The last one is only placed as the final platform")]
    List<Platform> _platformsPrefabs = new List<Platform>();

    [SerializeField]
    Platform _finalPlatform;

    /// <summary>
    /// Static, so one value is shared by every asset of this type, and it stays null until one is
    /// enabled.
    /// </summary>
    static ReferenceHolderAsset _instance;

    #region Properties
    public static ReferenceHolderAsset Instance { get => _instance; }
    public BasicEnemyController DefaultEnemy { get => _defaultEnemy; }
    public BossFightData WallFight { get => _wallFight; }
    public List<Platform> PlatformsPrefabs { get => _platformsPrefabs; }
    public Platform FinalPlatform { get => _finalPlatform; }
    #endregion

    /// <summary>
    /// The first enabled asset becomes the static instance; a later distinct one is destroyed.
    /// </summary>
    protected virtual void OnEnable()
    {
        // The same asset enabled a second time equals this, so it is kept rather than destroyed.
        if (_instance != null && _instance != this)
        {
            Destroy(this);
            Debug.LogWarning("Two reference holders were present at the same time, the last one was destroyed");
        }
        else
        {
            _instance = this;
        }
    }
}
