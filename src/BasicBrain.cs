/*
 * Picks the first card of the hand; an empty hand throws.
 */
using System.Collections.Generic;
using UnityEngine;

public class BasicBrain : MonoBehaviour,IBrain
{
    public virtual Card ChooseCard(List<Card> hand)
    {
        return hand[0];
    }
}
