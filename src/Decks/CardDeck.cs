/*
 * Holds a serialized card list and can build a random deck whose card values spread around the
 * player's weighted health shared across the card count.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Decks
{
    [CreateAssetMenu(fileName = "Deck", menuName = "Cards/Deck")]
    public class CardDeck : ScriptableObject
    {
        [SerializeField]
        List<Card> _deckList = new List<Card>();
        [SerializeField]
        CardList _cardList;

        internal static CardDeck GetAdequatRandomDeck(int nbOfCard, float randomSpread, float PonderatedPlayerHp)
        {
            CardDeck output = ScriptableObject.CreateInstance<CardDeck>();

            List<Card> deck = new List<Card>(nbOfCard);
            int countMax = deck.Capacity;
            // For example, 10 cards for 50 weighted HP gives a mean value of 5 per card.
            float meanCardValue = PonderatedPlayerHp / countMax;
            for (int i = 0; i < countMax; i++)
            {
                deck.Add(
                    new Card(
                    Random.Range(0f, 1f) <= GameManager.PROBABILITYOFATTACKCARD ? CardType.OFFENSE : CardType.DEFENSE,
                    Mathf.Max(1, (int)(meanCardValue + LevelManagerNoScene.GetUnormalizedSpread(randomSpread * 2, meanCardValue)))
                    ));
            }
            output._deckList = deck;
            return output;

        }

        public List<Card> DeckList { get => _deckList; }
    }
}
