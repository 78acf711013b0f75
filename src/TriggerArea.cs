using UnityEngine;

/// <summary>
/// Base of the areas that react to what enters them.
/// </summary>
public class TriggerArea : MonoBehaviour
{
}
