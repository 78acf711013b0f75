/*
 * Shows an integer as plain text. Subclasses override UpdateValue to format it, and Selected hands
 * out the text's game object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ValueUpdater : MonoBehaviour
{
    [SerializeField]
    protected Text _text;

    #region Properties
    /// <summary>
    /// The objects that show the value.
    /// </summary>
    public IEnumerable<GameObject> Selected { get => new[] { _text.gameObject }; }
    #endregion

    public virtual void UpdateValue(int value)
    {
        _text.text = value.ToString();
    }
}
