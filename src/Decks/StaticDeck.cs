using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace Decks
{
    //Warning this class was never tested outside of not using a deck at ALL(so no ScriptableObject fed to it)
    //Changes to the code of this class may or may not have effect on scriptableObject decks
    //Previously actually named DeckHelper only (DeckHelperDynamic)
    public class StaticDeck : Dependency<FightController>
    {
        [SerializeField]
        [Header("Null deck will make AIDriven characters skip all turns")] //Actually no, but effectively yes
        protected CardDeck _deck;

        [SerializeField]
        Queue<Card> _cardsToDraw = new Queue<Card>();
        [SerializeField]
        List<Card> _hand = new List<Card>();
        [SerializeField]
        List<Card> _discard;

        #region Properties
        public List<Card> Hand
        {
            get => _hand;
            set
            {
                _hand = value;
            }
        }

        /// <summary>
        /// The complete queue cards that can still be drawn
        /// </summary>
        public Queue<Card> CardsToDraw
        {
            get => _cardsToDraw;
            protected set
            {
                _cardsToDraw = value;
            }
        }

        /// <summary>
        /// List of cards that have been played
        /// </summary>
        public List<Card> Discard
        {
            get => _discard;
            set
            {
                _discard = value;
            }
        }

        public string Name
        {
            get
            {
                // Needs HasDeck; a null deck throws here.
                return _deck.name;
            }
        }

        /// <summary>
        /// Returns whether the deck exist or not
        /// </summary>
        public bool HasDeck
        {
            get
            {
                return _deck != null;
            }
        }

        /// <summary>
        /// Returns the total number of cards contained in the deck (not the nb of cards in the hand)
        /// </summary>
        public int Count
        {
            get
            {
                // Cards in discard, draw pile and hand together.
                return _discard.Count + _cardsToDraw.Count + _hand.Count;
            }
        }

        /// <summary>
        /// Enumeration of all the cards contained in the deck (used for couting for example)
        /// </summary>
        private IEnumerable<Card> AllCards
        {
            get
            {
                return _discard.Concat(_cardsToDraw).Concat(_hand);
            }
        }
        #endregion

        public int CalculatePower()
        {
            int power = 0;

            foreach (Card c in AllCards)
            {
                power += c.Value;
            }

            return power;
        }

        #region Deck handling
        /// <summary>
        /// Simply add the parametrized card to the deck (for now)
        /// </summary>
        /// <param name="card"></param>
        internal virtual void AddCardTemp(Card card)
        {
            // New cards go to the discard pile, so they only become drawable after a reshuffle.
            _discard.Add(card);
        }

        /// <summary>
        /// Fill the deck with the cards of the given CardDeck object
        /// </summary>
        /// <param name="deck">CardDeck used to generate the current deck</param>
        public void GenerateDeck(CardDeck deck)
        {
            // A null deck is stored, but the existing piles are left as they are.
            _deck = deck;
            if (_deck != null)
            {
                GenerateDeck();
            }
        }

        private void Awake()
        {
            // Cards start in the discard pile; the first draw shuffles them into the draw pile.
            GenerateDeck();
        }

        /// <summary>
        /// Fill the deck with the cards of the given/own CardDeck object
        /// </summary>
        public void GenerateDeck()
        {
            // Only the discard pile is replaced; hand and draw pile keep their cards.
            _discard = new List<Card>();
            if (_deck != null)
            {
                _discard.AddRange(_deck.DeckList);
            }
        }

        public Card DrawCardSimple()
        {
            // Reshuffles the discard pile when the draw pile is empty. If both are empty, Dequeue
            // throws.
            if (_cardsToDraw.Count == 0)
            {
                ShuffleUnsafe();
            }

            Card card = _cardsToDraw.Dequeue();
            _hand.Add(card);
            return card;
        }

        public void Play(Card card, FightController origin, FightController target)
        {
            // The card leaves the hand before its effect applies.
            MoveFromHandToDiscard(card);
            card.Apply(origin, target);
        }

        internal void DiscardWholeHand()
        {
            // The count is taken first because each move shrinks the hand; index 0 is always the
            // next card.
            int nbOfCards = _hand.Count;
            for (int i = 0; i < nbOfCards; i++)
            {
                MoveFromHandToDiscard(_hand[0]);
            }
        }

        private void MoveFromHandToDiscard(Card card)
        {
            _discard.Add(card);
            RemoveCardFromHand(card);
        }

        private string display()
        {
            return _discard.Count + " discount " + transform.parent.name;
        }

        private void RemoveCardFromHand(Card card)
        {
            // Only the first equal card is removed.
            if (!_hand.Remove(card))
            {
                Debug.LogError("A card was played but wasn't in hand");
            }
        }

        public void Shuffle()
        {
            // Queued cards go back to the discard pile first, so every card not in hand is
            // reshuffled.
            _discard.AddRange(_cardsToDraw);
            _cardsToDraw.Clear();
            ShuffleUnsafe();
        }

        /// <summary>
        /// Shuffle the draw pile without first putting back the
        /// existing cards to be drawn (queued ones) into the discard
        /// </summary>
        private void ShuffleUnsafe()
        {
            //Shuffle algorithm begins
            int n = _discard.Count;
            int counter = 0;
            // Moves the whole discard pile into the queue in random order. With 5 cards, k is
            // picked from 0..4, then 0..3, and so on, since the int Range excludes its upper
            // bound.
            while (n > 0)
            {
                n--;
                int k = UnityEngine.Random.Range(0, n + 1);
                Card card = _discard[k];
                _discard.RemoveAt(k);
                _cardsToDraw.Enqueue(card);
                counter++;
            }
            //End of shuffle algorithm
        }
        #endregion
    }
}
