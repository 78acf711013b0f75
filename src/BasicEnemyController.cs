/*
 * Enemy fighter that switches its animator to combat on Awake and hooks the UI's enemy life bar
 * before the base start-up. In the editor it logs an error when it has a deck but no brain. A deck
 * counts only when the deck reference exists and reports having one.
 */
using UnityEngine;

public class BasicEnemyController : FightController
{
    private void Awake()
    {
        Debug.Log((_animator == null) +","+name);
        _animator.Combat();
    }

    protected override void Start()
    {
        // Set before base.Start, so it is already assigned when the base start-up runs.
        _correspondingLifeBar = Singleton<GameManager>.Instance.Ui.EnemyLifeBar;
        base.Start();
    }

    private void OnValidate()
    {
        if (_brain == null)
        {
            if (HasDeck)
            {
                Debug.LogError("Ennemy " + name + " has a " + _deck.Name + " deck but a null brain, this will cause runtime errors");
            }
        }
    }

    #region Properties
    public bool HasDeck
    {
        get
        {
            return _deck != null && _deck.HasDeck;
        }
    }
    #endregion

    /// <summary>
    /// The marker is instantiated as a copy, and the original empty object is destroyed.
    /// </summary>
    internal void SpawnMarker()
    {
        GameObject go = new GameObject("Ennemy marker");
        Transform part = Instantiate<GameObject>(go, transform).transform;
        Destroy(go);
        part.localPosition = Vector3.zero;
    }
}
