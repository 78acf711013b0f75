using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LifeBarUpdater : MonoBehaviour
{
    [SerializeField]
    Image _fill;

    [SerializeField]
    Text _text;

    [SerializeField, Range(0, 2)]
    float _fillDuration = 0.3f;

    [SerializeField, Header("Card icons"), Range(0, 5)]
    float _iconDuration = 1f;

    [SerializeField]
    Transform _iconAnchor;

    public void Init(int current, int max)
    {
        _fill.fillAmount = current / (float)max;
        _text.text = current.ToString();
    }

    /// <summary>
    /// The text changes at once; the fill moves to the fraction over the fill duration.
    /// </summary>
    public void UpdateValueAnim(float fraction, string text)
    {
        _text.text = text;
        StartCoroutine(MoveFill(fraction));
    }

    IEnumerator MoveFill(float fraction)
    {
        float start = _fill.fillAmount;
        for (float t = 0; t < _fillDuration; t += Time.deltaTime)
        {
            _fill.fillAmount = Mathf.Lerp(start, fraction, t / _fillDuration);
            yield return null;
        }
        _fill.fillAmount = fraction;
    }

    /// <summary>
    /// Shows the icon of the applied card on the bar for a moment.
    /// </summary>
    public void SpawnAnimatedIcon(Card card)
    {
        PlayableCardScript icon = Instantiate(CardList.Instance.GetIconVariantCardPrefab((int)card.Type), _iconAnchor);
        icon.Card = card;
        Destroy(icon.gameObject, _iconDuration);
    }
}
