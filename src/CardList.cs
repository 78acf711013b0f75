/*
 * ScriptableObject holding the default deck contents and pairs of pickable and playable card
 * prefabs, reached through a static instance set when the asset is enabled. A second enabled asset
 * destroys itself, and the first stays the instance.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Cards", menuName = "Cards/CardSource")]
public class CardList : ScriptableObject
{
    [SerializeField]
    List<Wrapper<Card, int>> _cardsInDefaultDeck;

    [SerializeField]
    List<Wrapper<PickableCardScript,PlayableCardScript>> _cardPrefabs;

    [SerializeField]
    PlayableCardScript _iconVariant;
    static CardList _instance;

    public PickableCardScript PickableCardPrefab(int index)
    {
        // T0 of each pair is the pickable prefab and T1 the playable one; an out-of-range index
        // throws.
        return _cardPrefabs[index].T0;
    }
    public PlayableCardScript GetPlayableCardPrefab(int index)
    {
        return _cardPrefabs[index].T1;
    }

    /// <summary>
    /// The index is ignored; the single icon variant prefab is returned for every card.
    /// </summary>
    public PlayableCardScript GetIconVariantCardPrefab(int index)
    {
        return IconVariant;
    }

    #region Properties
    public PlayableCardScript IconVariant
    {
        get
        {
            return _iconVariant;
        }
    }

    public static CardList Instance
    {
        get
        {
            return _instance;
        }
    }

    public List<Wrapper<Card, int>> CardsInDefaultDeck
    {
        get
        {
            return _cardsInDefaultDeck;
        }

        set
        {
            _cardsInDefaultDeck = value;
        }
    }
    #endregion

    protected virtual void OnEnable()
    {
        // Only a different asset is rejected, so re-enabling the current instance keeps it.
        if(_instance!=null && _instance != this)
        {
            Destroy(this);
            Debug.LogWarning("Two cardListAsset where present at the same time, the last one was destroyed");
        }
        else
        {
            _instance = this;
        }
    }
}
