/*
 * A trigger area holding a turn Direction, caching its transform on Awake.
 */
using UnityEngine;

public class TurnTrigger : TriggerArea
{

    private Transform _transform;
    private Direction _turn;


    public Direction Turn { get => _turn; set => _turn = value; }

    void Awake()
    {

        _transform = transform;
    }
}
