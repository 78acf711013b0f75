/*
 * A serializable pair that lets Unity store two values of different types as one field, with both
 * halves read and replaced through properties.
 */
using System;
using UnityEngine;

[Serializable]
public class Wrapper<TFirst, TSecond>
{
    [SerializeField]
    TFirst _t0;

    [SerializeField]
    TSecond _t1;

    public Wrapper(TFirst t0, TSecond t1)
    {
        _t0 = t0;
        _t1 = t1;
    }

    #region Properties
    public TFirst T0 { get => _t0; set => _t0 = value; }
    public TSecond T1 { get => _t1; set => _t1 = value; }
    #endregion
}
