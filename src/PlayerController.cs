using UnityEngine;

public class PlayerController : MonoBehaviour
{
    [SerializeField]
    FightController _fightController;

    [SerializeField]
    PlayerMovement _movement;

    [SerializeField]
    PlayerMovementStateMachine _movementState;

    [SerializeField]
    FightStateMachine _fightState;

    [SerializeField, Tooltip("Where the cards picked up ride")]
    Transform _additionalAnchorPoint;

    [SerializeField, Header("Progression"), Range(0, 1000)]
    int _xpPerLevel = 40;

    [SerializeField, Range(0, 100)]
    int _healthPerXpLevel = 10;

    #region Properties
    public FightController FightController { get => _fightController; }
    public AnimatorInputs Animator { get => _fightController.Animator; }
    public PlayerMovement Movement { get => _movement; }
    public PlayerMovementStateMachine MovementState { get => _movementState; }
    public FightStateMachine FightState { get => _fightState; }
    public Transform AdditionalAnchorPoint { get => _additionalAnchorPoint; }
    public bool CanPlayCard { get => _fightState.CurrentState == FightStates.PLAYER_TURN; }
    #endregion

    /// <summary>
    /// Cards already riding with the player are not picked up again.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        PickableCardScript card = other.GetComponent<PickableCardScript>();
        if (card != null && card.transform.parent != _additionalAnchorPoint)
        {
            card.CardCollected();
        }
    }

    /// <summary>
    /// The card joins the deck; the best card of its row scores big, any other small.
    /// </summary>
    public void AddCard(Card card, bool bestOfRow)
    {
        _fightController.Deck.AddCardTemp(card);
        GameManager.Instance.Score.Scored(bestOfRow ? 0 : -1);
    }

    public void PlayFromUI(PlayableCardScript card)
    {
        _fightState.PlayerPlays(card);
    }

    public void ResetStatesMachine()
    {
        _movementState.TransitionToState(PlayerMovementStates.IDLE);
        _fightState.TransitionToState(FightStates.IDLE);
    }

    public void ResetForLevelStart(Vector3 point)
    {
        transform.position = point;
        _movement.Lane = GameManager.NBOFLANES / 2;
        foreach (Transform card in _additionalAnchorPoint)
        {
            Destroy(card.gameObject);
        }
    }

    /// <summary>
    /// Full health, shown on the bar.
    /// </summary>
    public void SetHP()
    {
        _fightController.FullLife = true;
        _fightController.InitHpBar();
    }

    /// <summary>
    /// The level's score goes to the global one and each XP level reached raises the max health,
    /// which the player starts the next level with.
    /// </summary>
    public void GainXp(UserPersistentData data)
    {
        GameManager.Instance.Score.AddToGlobal(data);
        for (int levels = data.AddXp(_xpPerLevel); levels > 0; levels--)
        {
            _fightController.IncreaseMaxHealth(_healthPerXpLevel);
        }
        SetHP();
    }
}
