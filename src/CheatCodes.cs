/*
 * Destroys this component as soon as it wakes, so it does nothing at runtime.
 */
using UnityEngine;

public class CheatCodes : MonoBehaviour
{
    [SerializeField, Range(1, 100000)]
    int _amount = 50;

    [SerializeField]
    FightController _ennemyToCheatOn;

    private void Awake()
    {
        Destroy(this);
    }
}
