using AbstractStateMachine;
using UnityEngine;

/// <summary>
/// The player's fights, turn by turn, from the moment the run stops at a fight.
/// </summary>
public class FightStateMachine : StateMachine<FightStates, PlayerController>
{
    [SerializeField, Range(1, 10)]
    int _nbOfCardsInHand = 4;

    FightScript _fight;

    protected override void InitStates()
    {
        AddState<IdleState>(new object[0]);
        AddState<PlayerTurnState>(new object[0]);
        AddState<EnemyTurnState>(new object[0]);
    }

    public void StartFight(FightScript fight)
    {
        _fight = fight;
        GameManager.Instance.ShowFightUI();
        fight.Enemy.InitHpBar();
        _owner.FightController.DrawHand(_nbOfCardsInHand, true);
        if (fight.Enemy.HasDeck)
        {
            fight.Enemy.DrawHand(fight.Data.NbOfCardsInHand);
        }
        TransitionToState(FightStates.PLAYER_TURN);
    }

    /// <summary>
    /// The card dropped on the drop zone is played on the enemy and its model replaced by a new
    /// card's.
    /// </summary>
    public void PlayerPlays(PlayableCardScript card)
    {
        FightController player = _owner.FightController;
        player.Deck.Play(card.Card, player, _fight.Enemy);
        Destroy(card.gameObject);
        player.DrawCardAndInstatiateModel();
        AfterCard(FightStates.ENEMY_TURN);
    }

    /// <summary>
    /// An enemy without a deck skips its turn.
    /// </summary>
    void EnemyPlays()
    {
        BasicEnemyController enemy = _fight.Enemy;
        if (enemy.HasDeck)
        {
            enemy.Deck.Play(enemy.Brain.ChooseCard(enemy.Deck.Hand), enemy, _owner.FightController);
            enemy.Deck.DrawCardSimple();
        }
        AfterCard(FightStates.PLAYER_TURN);
    }

    /// <summary>
    /// A dead enemy ends the fight won. A dead player fails the level, or passes it at the wall,
    /// as a dead wall does.
    /// </summary>
    void AfterCard(FightStates next)
    {
        if (!_fight.Enemy.IsAlive && !_fight.IsBossFight)
        {
            _owner.FightController.Deck.DiscardWholeHand();
            TransitionToState(FightStates.IDLE);
            GameManager.Instance.Score.ScoredMedium();
            _owner.MovementState.TransitionToState(PlayerMovementStates.RUNNING);
        }
        else if (!_owner.FightController.IsAlive || !_fight.Enemy.IsAlive)
        {
            if (_fight.IsBossFight)
            {
                GameManager.Instance.LevelPassed();
            }
            else
            {
                GameManager.Instance.LevelFailed();
            }
        }
        else
        {
            TransitionToState(next);
        }
    }

    /// <summary>
    /// Out of a fight, in whatever way it ended: no card models and no fight UI.
    /// </summary>
    class IdleState : State<FightStates, PlayerController>
    {
        public IdleState(PlayerController p) : base(p, FightStates.IDLE)
        {
        }

        public override void OnEnterState()
        {
            foreach (Transform card in GameManager.Instance.Ui.CardZone)
            {
                Destroy(card.gameObject);
            }
            GameManager.Instance.HideFightUI();
        }
    }

    class PlayerTurnState : State<FightStates, PlayerController>
    {
        public PlayerTurnState(PlayerController p) : base(p, FightStates.PLAYER_TURN)
        {
        }
    }

    /// <summary>
    /// The enemy plays once the turn duration, and the delay of a timed brain, have passed.
    /// </summary>
    class EnemyTurnState : State<FightStates, PlayerController>
    {
        float _playTime;

        public EnemyTurnState(PlayerController p) : base(p, FightStates.ENEMY_TURN)
        {
        }

        public override void OnEnterState()
        {
            FightScript fight = Owner.FightState._fight;
            _playTime = Time.time + fight.Data.TurnDuration + ((fight.Enemy.Brain as TimedBrain)?.Delay ?? 0f);
        }

        public override void OnUpdateState()
        {
            if (Time.time >= _playTime)
            {
                Owner.FightState.EnemyPlays();
            }
        }
    }
}
