using System.Collections.Generic;
using UnityEngine;

public class FightScript : MonoBehaviour
{
    [SerializeField] private FightData _data;
    
    private BasicEnemyController _enemy;

    [SerializeField] Transform _playerPos;
    [SerializeField] Transform _cameraPos;
    [SerializeField] Transform _lanesContainer;
    [SerializeField] Transform _enemyPos;

    [SerializeField]
    private List<Transform> _lanes = new List<Transform>(GameManager.NBOFLANES);

    public bool IsBossFight => _enemy is BossFightController;
    
    
    [SerializeField]
    public void ValidateFightData()
    {
        // Clears any enemy from an earlier fight so that only one sits under the enemy slot.
        foreach (Transform enemy in _enemyPos)
        {
            Destroy(enemy.gameObject);
        }

        _enemy = Instantiate(_data.EnemyToPlace, _enemyPos);
        
        // Only enemies that have a deck get one generated from the fight data.
        if( _enemy.Deck != null )
            _enemy.Deck.GenerateDeck(_data.EnemyDeck);

        // Goes through the MaxHealth setter, so current health shifts by the difference from the
        // prefab's max.
        _enemy.MaxHealth = _data.Hp;
    }

    public void ValidateFightDataWithRandomness()
    {
        // Runs with the current data before it is replaced, so this enemy is still built from the
        // old settings. The new data is a fresh asset with the default enemy, as FightData's
        // OnValidate gives an asset without one.
        ValidateFightData();
        _data = ScriptableObject.CreateInstance<FightData>();
        _data.EnemyToPlace = ReferenceHolderAsset.Instance.DefaultEnemy;
        _enemy.GetComponent<ModelSelector>().PickRandom(1);
    }
    
    public BasicEnemyController Enemy
    {
        get => _enemy;
    }

    public Transform PlayerPos
    {
        get => _playerPos;
        set => _playerPos = value;
    }

    public Transform CameraPos
    {
        get => _cameraPos;
        set => _cameraPos = value;
    }

    public List<Transform> Lanes
    {
        get => _lanes;
    }

    internal FightData Data
    {
        get => _data;
        set => _data = value;
    }
}
