/*
 * Card visuals that also drive a SimpleAnimator. Chosen animations can be retargeted at the card's
 * current value objects and icon before the animator is handed out.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

[RequireComponent(typeof(SimpleAnimator))]
public abstract class AnimatedCard : CardScriptBase
{
    [SerializeField]
    SimpleAnimator _animator;

    public void Retarget(params int[] index)
    {
        // The target list is the value's selected objects followed by the selected icon, and it is
        // given to each listed animation index.
        List<GameObject> list = _value.Selected.ToList();
        list.Add(_icon.Selected);
        foreach (int i in index)
        {
            _animator.Retarget(i, list);
        }
    }

    /// <summary>
    /// Retargets the given animations first, so they act on the card's current visuals, then
    /// returns the animator.
    /// </summary>
    public SimpleAnimator Animator(params int[] indexOfAnimationsThatDependsOnCardValue)
    {
        Retarget(indexOfAnimationsThatDependsOnCardValue);
        return _animator;
    }
    public SimpleAnimator Animator()
    {
        return _animator;
    }
}
