/*
 * Picks the hand's highest-value card; ties go to the later card, and an empty hand throws.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class BestCardBrain : TimedBrain
{
    public override Card ChooseCard(List<Card> hand)
    {
        return hand.Aggregate((c1, c2) => c1.Value > c2.Value ? c1 : c2);
    }
}
