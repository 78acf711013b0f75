using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

namespace Decks
{
    /// <summary>
    /// Counts equal cards. When a count would reach the merge threshold, one card worth threshold
    /// times the value is put into the discard pile, and the counted card and its earlier copies
    /// are taken out of the discard and draw piles.
    /// </summary>
    public class EvolvingDeck : StaticDeck
    {
        private void OnEnable()
        {
            // Counts are rebuilt from the asset list each time the object is enabled.
            ResetDeck();
        }

        [SerializeField, Range(2, 10)]
        int _nbOfCardBeforeMerging = 2;
        [SerializeField]
        Dictionary<Card, int> _evolvedDeck = new Dictionary<Card, int>();

        internal override void AddCardTemp(Card card)
        {
            base.AddCardTemp(card);
            AddCardToDico(card);
        }

        public void ResetDeck()
        {
            // Starts from empty counts, so a null deck leaves nothing counted.
            _evolvedDeck = new Dictionary<Card, int>();
            if (_deck == null)
            {
                return;
            }
            foreach (Card c in _deck.DeckList)
            {
                AddCardToDico(c);
            }
        }

        public bool AddCardToDico (Card c)
        {
            if (_evolvedDeck.ContainsKey(c))
            {
                int nbOfExistingCard = _evolvedDeck[c];
                // With a threshold of 3, the third equal card triggers the merge: three 4-point
                // attacks give one 12-point attack.
                if (nbOfExistingCard >= _nbOfCardBeforeMerging - 1) //If becomes another card
                {
                    Card newCard = new Card(c.Type, c.Value * _nbOfCardBeforeMerging);

                    // The merged card is counted too, so enough merges can cascade into a higher
                    // tier. Like a picked card, it is in the discard pile when counted, so a
                    // cascade takes it out again.
                    Discard.Add(newCard);
                    AddCardToDico(newCard);

                    // Dropping the key restarts the count for this card at zero.
                    _evolvedDeck.Remove(c);

                    int removedCard = 0;
                    // The counted card is already in a pile, so it goes with its earlier copies.
                    // Copies are matched with Equals. The index steps back after a removal so the
                    // shifted element is still checked.
                    for (int i = 0; i < Discard.Count && removedCard <= nbOfExistingCard; ++i)
                    {
                        Card aCard = Discard[i];
                        if (aCard.Equals(c))
                        {
                            Discard.RemoveAt(i);
                            Debug.Log("Removed card");
                            i--; //Don't skip next the one now
                            removedCard++;
                        }
                    }
                    if (removedCard <= nbOfExistingCard)
                    {
                        // A Queue cannot drop items from the middle, so it is copied, filtered and
                        // rebuilt in the same order.
                        var list = new List<Card>(CardsToDraw);
                        for (int i = 0; i < list.Count && removedCard <= nbOfExistingCard; ++i)
                        {
                            Card aCard = list[i];
                            if (aCard.Equals(c))
                            {
                                list.RemoveAt(i);
                                Debug.Log("Removed card");
                                i--; //Don't skip next the one now
                                removedCard++;
                            }
                        }
                        CardsToDraw = new Queue<Card>(list);
                    }

                    // True only when a merge happened.
                    return true;
                }
                _evolvedDeck[c]++;
            }
            else
            {
                _evolvedDeck.Add(c, 1);
            }
            Debug.Log("Dico : " + string.Join("---", _evolvedDeck));
            return false;
            }
    }
}
