/*
 * Plays the blood and dust particle effects for a fighter and lets callers recolour the blood.
 */
using UnityEngine;

public class FXManager : MonoBehaviour
{
    [SerializeField] private ParticleSystem _blood;
    [SerializeField] private ParticleSystem _dust;

    public void SetBloodColor(Color c)
    {
        // The main module is a struct in Unity, but setting startColor on this copy still writes
        // through to the particle system.
        var main = _blood.main;
        main.startColor = c;
    }

    public void PlayBlood()
    {
        _blood.Play();
    }

    public void ToggleDust(bool activeState)
    {
        if (activeState)
            _dust.Play();
        else
            _dust.Stop();
    }
}
