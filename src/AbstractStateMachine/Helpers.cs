/*
 * Wraps a parameterless condition as a predicate of any type that ignores its argument.
 */
using UnityEngine;
using System;

namespace AbstractStateMachine
{
    public static class Helpers
    {
        public static Predicate<V> AsPredicate<V>(Func<bool> condition)
        {
            return new Predicate<V>(entry => condition());
        }
    }
}
