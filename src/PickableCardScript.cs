/*
 * Collectible card in the level. When collected, it moves onto the player's anchor point, plays
 * its animation and pickup effect, shrinks every row sibling and hands its card to the player. A
 * flag tells the player whether it beat all its siblings.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PickableCardScript : AnimatedCard
{
    [SerializeField]
    SimpleAnimator _shrinkAnimator;

    [SerializeField]
    ParticleSystem _pickedUpFx;

    List<PickableCardScript> _siblings = new List<PickableCardScript>();

    #region Properties
    public List<PickableCardScript> Siblings { get => _siblings; set => _siblings = value; }
    #endregion

    protected override void AfterVisualUpdated()
    {

    }

    public void CardCollected()
    {
        PlayerController _p = GameManager.Instance.Player;
        transform.parent = _p.AdditionalAnchorPoint;
        transform.localPosition -= new Vector3(0, .2f, 0);
        Animator().Play();
        // The effect is scheduled for destruction after its main duration and detached from the
        // card, so it stays where the pickup happened.
        Destroy(_pickedUpFx.gameObject, _pickedUpFx.main.duration);
        _pickedUpFx.transform.parent = null;
        _pickedUpFx.Play();
        // flag stays true only if no sibling has a higher value; for example, picking a 5 beside a
        // 3 and a 7 gives false.
        bool flag = true;
        foreach (PickableCardScript _card in Siblings)
        {
            _card._shrinkAnimator.Play();
            if (flag)
            {
                if (_card.Card.Value > Card.Value)
                {
                    flag = false;
                }
            }
        }
        _p.AddCard(Card,flag);
    }
}
