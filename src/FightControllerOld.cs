/*
 * Holds an earlier form of the fighter controller. It clamps health and animates the life bar the
 * same way, and damage or healing drive the animators in the same order. It differs in a few ways.
 * The maximum can change without moving current health. Start fills health itself. When cards are
 * instantiated, the UI comes from the GameManager singleton rather than a serialized field.
 */
using System;
using UnityEngine;

public class FightControllerOld : MonoBehaviour
{
    [SerializeField, Header("Brain only needed if StaticDeck has a deck")]
    protected BasicBrain _brain;

    [SerializeField] protected Decks.StaticDeck _deck;

    [SerializeField] [Range(0, 500)] private int _maxHealth;

    [SerializeField] protected LifeBarUpdater _correspondingLifeBar;
    [SerializeField] protected AnimatorInputs _animator;
    [SerializeField] protected FXManager _fx;
    protected int _currentHealth;

    /// <summary>
    /// Because it uses as, the brain is null whenever the serialized brain is not a TimedBrain.
    /// </summary>
    public TimedBrain Brain => _brain as TimedBrain;

    public int MaxHealth
    {
        get => _maxHealth;
        // A plain assignment: current health is left alone and may exceed the new maximum until
        // the next clamp.
        set => _maxHealth = value;
    }

    public float NormalizedHealth
    {
        get => _currentHealth / (float) _maxHealth;
    }

    protected virtual void Start()
    {
        // This fills health directly instead of going through CurrentHealth, so the bar gets Init
        // rather than an animated update.
        _currentHealth = _maxHealth;
        _correspondingLifeBar.Init(_currentHealth, _maxHealth);
    }

    /// <summary>
    /// The origin is a FightController, not this class, so only the newer controller can be the
    /// attacker here.
    /// </summary>
    public void TakeDamage(int value, FightController origin)
    {
        CurrentHealth -= value;
        PlayHurtParticle();
        if (IsAlive)
        {
            origin.Animator.Attack();
            _animator.Hurt();
        }
        else
        {
            origin.Animator.FinalAttack();
            _animator.Dead(true);
        }
    }

    protected virtual void PlayHurtParticle()
    {
        _fx.PlayBlood();
    }

    public void HealDamage(int value, FightController source)
    {
        _animator.Defense();
        CurrentHealth += value;
    }


    public virtual int CurrentHealth
    {
        get => _currentHealth;
        set
        {
            // The value is clamped to the range 0 to max. For example, with max 100 and 120
            // healing on 50 health, the result is 100.
            _currentHealth = Mathf.Clamp(value, 0, _maxHealth);
            _correspondingLifeBar.UpdateValueAnim(_currentHealth / (float) _maxHealth, _currentHealth.ToString());
        }
    }


    public bool IsAlive
    {
        get => _currentHealth > 0;
    }

    public AnimatorInputs Animator => _animator;
    public LifeBarUpdater CorrespondingLifeBar => _correspondingLifeBar;
    public FXManager Fx => _fx;

    public Decks.StaticDeck Deck
    {
        get => _deck;
        set => _deck = value;
    }

    internal void DrawHand(int nbOfCards, bool instantiate = false)
    {
        CanvasReferences Ui = null;

        if (instantiate)
        {
            // The canvas is looked up only when instantiating, so the pure draw path does not
            // touch the singleton.
            Ui = GameManager.Instance.Ui;
        }

        for (int i = 0; i < nbOfCards; i++)
        {
            if (instantiate)
            {
                DrawCardAndInstatiateModel(Ui);
            }
            else
            {
                _deck.DrawCardSimple();
            }
        }
    }

    public Card DrawCardAndInstatiateModel(CanvasReferences Ui)
    {
        Card drawed = _deck.DrawCardSimple();

        // The canvas must be non-null, which holds when it is reached through DrawHand with
        // instantiate set.
        Ui.InstantiatePlaybableCard(drawed);

        return drawed;
    }
}
