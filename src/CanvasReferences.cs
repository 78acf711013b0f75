using UnityEngine;

public class CanvasReferences : MonoBehaviour
{
    [SerializeField]
    Canvas _canvas;

    [SerializeField]
    LifeBarUpdater _enemyLifeBar;

    [SerializeField, Tooltip("Holds both life bars")]
    RectTransform _lifeBars;

    [SerializeField, Tooltip("Holds the models of the cards in hand")]
    RectTransform _cardZone;

    [SerializeField]
    RectTransform _dropZone;

    [SerializeField]
    TextAnimator _textAnimator;

    [SerializeField, Tooltip("Plays when a card is dragged out of turn")]
    SimpleAnimator _badAction;

    #region Properties
    public Canvas Canvas { get => _canvas; }
    public LifeBarUpdater EnemyLifeBar { get => _enemyLifeBar; }
    public RectTransform LifeBars { get => _lifeBars; }
    public RectTransform CardZone { get => _cardZone; }
    public RectTransform DropZone { get => _dropZone; }
    public TextAnimator TextAnimator { get => _textAnimator; }
    public SimpleAnimator BadAction { get => _badAction; }
    #endregion

    /// <summary>
    /// Puts a playable model of the card into the card zone.
    /// </summary>
    public PlayableCardScript InstantiatePlaybableCard(Card card)
    {
        PlayableCardScript playable = Instantiate(CardList.Instance.GetPlayableCardPrefab(0), _cardZone);
        playable.Card = card;
        return playable;
    }
}
