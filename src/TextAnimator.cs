/*
 * A scale animator that also exposes a Text set in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextAnimator : SimpleAnimator
{
    [SerializeField]
    Text _text;

    #region Properties
    public Text Text { get => _text; }
    #endregion
}
