/*
 * Holds a card's type and value as a serializable value type with random construction, and Apply
 * acts on it: offense spawns an icon on the target's life bar and damages the target, while
 * defense does the same on the origin and heals it.
 */
using System;

using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public struct Card : IEquatable<Card>
{
    [SerializeField]
    private CardType _type;

    [SerializeField, Range(1, 9)]
    private int _value;

    /// <summary>
    /// Rolled once when the type is initialized, so every use shares the same card; the int Range
    /// max is exclusive, giving values 2 to 8.
    /// </summary>
    public static readonly Card RandomBaseCard = new Card((CardType)Random.Range(0, typeof(CardType).GetEnumValues().Length), Random.Range(2, 9));

    public Card(Card card)
    {
        _type = card.Type;
        _value = card.Value;
    }

    public Card(CardType type, int value)
    {
        _type = type;
        _value = value;
    }

    public static Card RandomCard((int, int) fork) => new Card((CardType)Random.Range(0, typeof(CardType).GetEnumValues().Length), Random.Range(fork.Item1, fork.Item2));

    public void Apply(FightController origin, FightController target)
    {
        switch (_type)
        {
            case CardType.OFFENSE:
                target.CorrespondingLifeBar.SpawnAnimatedIcon(this);
                target.TakeDamage(_value, origin);
                break;
            case CardType.DEFENSE:
                origin.CorrespondingLifeBar.SpawnAnimatedIcon(this);
                origin.HealDamage(_value, origin);
                break;
            default: throw new NotImplementedException();
        }

    }

    public CardType Type { get => _type; set => _type = value; }
    public int Value { get => _value; set => _value = value; }

    internal void Randomize(float ProbabilityOfAttackCard = 0.5f)
    {
        // Rolls below the probability give enum index 0, otherwise index 1.
        _type = (CardType)(Random.Range(0.0f, 1.0f) < ProbabilityOfAttackCard ? 0 : 1);
        _value = Random.Range(2, 9);
    }

    public override string ToString() => _value.ToString() + "," + _type.ToString();

    public bool Equals(Card x) => x.Value == this.Value && x.Type == this.Type;
    /// <summary>
    /// For example, value 5 with type index 1 hashes to 51.
    /// </summary>
    public override int GetHashCode() => this._value * 10 + (int)this._type;
}
