/*
 * Brain base that holds an inspector delay between 0 and 1 and makes subclasses choose cards.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class TimedBrain : BasicBrain
{
    [SerializeField,Range(0,1)]private float _delay;

    #region Properties
    public float Delay
    {
        get
        {
            return _delay;
        }
    }
    #endregion

    public abstract override Card ChooseCard(List<Card> hand);
}
