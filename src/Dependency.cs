using UnityEngine;

/// <summary>
/// A component that works for a T of the same scene.
/// </summary>
public class Dependency<T> : MonoBehaviour
{
}
