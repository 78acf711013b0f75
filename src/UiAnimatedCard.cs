using UnityEngine;

/// <summary>
/// Animated card that is placed by setting its anchored position directly.
/// </summary>
public class UiAnimatedCard : AnimatedCard
{
    [SerializeField]
    RectTransform _transform;

    public void Align(Vector2 position)
    {
        _transform.anchoredPosition = position;
    }
}
