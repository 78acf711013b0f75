/*
 * Lets player states be registered by animator parameter name and an optional exit time.
 */
using UnityEngine;
using System;
using AbstractStateMachine;
namespace StateMachinesExample
{
    public abstract class PlayerStateMachine<E> : AbstractStateMachine.StateMachine<E, SamplePlayerController> where E : Enum
    {
        public virtual TypeOfState AddState<TypeOfState>(String paramName = "", float exitTime = -1f) where TypeOfState : PlayerState<E>
        {
            // The exit time is appended only when positive, so untimed states get a one-element
            // argument array.
            var arrayParams = exitTime > 0f ? new object[] { paramName, exitTime } : new object[] { paramName };
            return AddState<TypeOfState>(arrayParams);
        }
    }

}
