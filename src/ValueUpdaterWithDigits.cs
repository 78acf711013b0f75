using UnityEngine;

/// <summary>
/// Writes the value with leading zeros up to a fixed count of digits.
/// </summary>
public class ValueUpdaterWithDigits : ValueUpdater
{
    [SerializeField, Range(1, 10)]
    int _nbOfDigits = 6;

    public override void UpdateValue(int value)
    {
        _text.text = value.ToString("D" + _nbOfDigits);
    }
}
