/*
 * Each play starts a coroutine that lerps, every frame, the local scale of every target of each
 * animation from From to To by elapsed time over the duration. It then sets To exactly, clears
 * IsPlaying and runs the optional callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scales its targets from one size to another over a set duration.
/// </summary>
public class SimpleAnimator : MonoBehaviour
{
    [Serializable]
    public class ScaleAnimation
    {
        public List<GameObject> Targets = new List<GameObject>();
        public Vector3 From = Vector3.one;
        public Vector3 To = Vector3.one;
    }

    [SerializeField]
    List<ScaleAnimation> _animations = new List<ScaleAnimation>();

    [SerializeField, Range(0, 5)]
    float _duration = 0.5f;

    #region Properties
    public bool IsPlaying { get; private set; }
    #endregion

    public void Play()
    {
        PlayAndThen(null);
    }

    /// <summary>
    /// The callback runs once the animation has reached its end.
    /// </summary>
    public void PlayAndThen(Action then)
    {
        StartCoroutine(Animate(then));
    }

    /// <summary>
    /// Replaces the whole target list of one animation; an index outside the list throws.
    /// </summary>
    public void Retarget(int index, List<GameObject> objects)
    {
        _animations[index].Targets = objects;
    }

    IEnumerator Animate(Action then)
    {
        IsPlaying = true;
        // With a duration of 0 the loop never runs and the targets jump straight to To. Example: a
        // 0.5 s duration with 0.25 s frames applies 0, then 0.5, then the final 1.
        for (float t = 0; t < _duration; t += Time.deltaTime)
        {
            Apply(t / _duration);
            yield return null;
        }
        Apply(1);
        IsPlaying = false;
        then?.Invoke();
    }

    void Apply(float progress)
    {
        foreach (ScaleAnimation animation in _animations)
        {
            foreach (GameObject target in animation.Targets)
            {
                target.transform.localScale = Vector3.Lerp(animation.From, animation.To, progress);
            }
        }
    }
}
