/*
 * Tracks one fighter's health, drawn cards and feedback. Health changes go through CurrentHealth,
 * which clamps the value and animates the linked life bar. TakeDamage and HealDamage drive both
 * the attacker's and this fighter's animator from the resulting state. On Start the fighter is set
 * to full health before the bar is initialised, so the bar begins full. Drawing a hand either just
 * pulls cards from the deck or also builds a playable card in the UI.
 */
using System;
using UnityEngine;

public class FightController : MonoBehaviour
{
    [SerializeField, Header("Brain only needed if StaticDeck has a deck")]
    protected BasicBrain _brain;

    [SerializeField] protected Decks.StaticDeck _deck;

    [SerializeField] [Range(0, 500)] private int _maxHealth;

    [SerializeField] protected LifeBarUpdater _correspondingLifeBar;
    [SerializeField] protected AnimatorInputs _animator;
    [SerializeField] protected FXManager _fx;

    [SerializeField] private CanvasReferences _ui;


    protected int _currentHealth;

    public IBrain Brain => _brain;

    public int MaxHealth
    {
        get => _maxHealth;
        set
        {
            // Raising or lowering the maximum moves current health by the same amount, without
            // clamping. For example, with max 100 and health 60, setting the max to 150 gives
            // health 110.
            var temp = this._maxHealth;
            this._maxHealth = value;
            this._currentHealth += value - temp;
        }
    }

    public void IncreaseMaxHealth(int value){
        // Unlike the setter, this adds to both values directly, so health keeps its gap below the
        // maximum.
        _maxHealth += value;
        _currentHealth += value;
        
    }

    public float NormalizedHealth
    {
        get => _currentHealth / (float) _maxHealth;
    }

    protected virtual void Start()
    {
        // This must run before InitHpBar, because the bar is initialised from the health values
        // this sets.
        FullLife = true;
        InitHpBar();
    }

    public void InitHpBar()
    {
        _correspondingLifeBar.Init(_currentHealth, _maxHealth);
    }

    public void TakeDamage(int value, FightController origin)
    {
        // Health is lowered first, so IsAlive reflects this hit and decides whether the attacker
        // plays a normal or a final attack.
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
            // The value is clamped to the range 0 to max. For example, with max 100, health 30 and
            // damage 50, health becomes 0, not -20.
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

    public bool FullLife
    {
        get => _currentHealth == _maxHealth;
        set
        {
            // Assigning false has no effect; only true restores health and clears the dead
            // animation.
            if (value)
            {
                _currentHealth = _maxHealth;
                Animator.Dead(false);
            }
        }
    }

    internal void DrawHand(int nbOfCards, bool instantiate = false)
    {
        if (instantiate)
        {
            // The instantiate path also creates a UI card for each draw, through the serialized
            // canvas references.
            for (int i = 0; i < nbOfCards; i++)
            {
                DrawCardAndInstatiateModel();
            }
        }
        else
        {
            for (int i = 0; i < nbOfCards; i++)
            {
                _deck.DrawCardSimple();
            }
        }
    }

    public Card DrawCardAndInstatiateModel()
    {
        Card drawed = _deck.DrawCardSimple();

        _ui.InstantiatePlaybableCard(drawed);

        return drawed;
    }
}
