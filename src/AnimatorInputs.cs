using UnityEngine;

/// <summary>
/// Names the Animator's triggers and bool for the fighters.
/// </summary>
public class AnimatorInputs : MonoBehaviour
{
    [SerializeField]
    Animator _animator;

    public void Combat()
    {
        _animator.SetTrigger("Combat");
    }

    public void Attack()
    {
        _animator.SetTrigger("Attack");
    }

    public void FinalAttack()
    {
        _animator.SetTrigger("FinalAttack");
    }

    public void Hurt()
    {
        _animator.SetTrigger("Hurt");
    }

    public void Defense()
    {
        _animator.SetTrigger("Defense");
    }

    public void SuperYay()
    {
        _animator.SetTrigger("SuperYay");
    }

    public void Dead(bool isDead)
    {
        _animator.SetBool("Dead", isDead);
    }
}
