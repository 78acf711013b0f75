using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;

public class OptimizedBrain : TimedBrain
{
    [SerializeField]
    FightController _fight;

    /// <summary>
    /// Heal cards are capped at the health this fighter is missing, e.g. 10 of 30 missing caps
    /// a value of 15 at 10.
    /// </summary>
    public override Card ChooseCard(List<Card> hand)
    {
        int maxHeal = _fight.MaxHealth - _fight.CurrentHealth;
        return hand.Aggregate((c1, c2) => MaxedValue(c1,maxHeal)> MaxedValue(c2,maxHeal) ? c1 : c2);
    }

    public int MaxedValue(Card c, int max)
    {
        if (c.Type == CardType.DEFENSE)
        {
            return Mathf.Min(c.Value, max);
        }
        else
        {
            return c.Value;
        }
    }
}
