/*
 * Follows the run on foot. The platforms chain through Next, and the player moves from each
 * platform to the next on its current lane until a fight stops it. A lane change steers the player
 * onto a card, which joins the deck and the score, and equal picked cards merge into doubled ones.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests : GameTest
{
    [Fact]
    public void TheRunPassesThePlatformsInOrderAndTurnsOnToEachNextOne()
    {
        Platform[] platforms = Platforms;
        // Each platform's Next is the platform after it among the environment's children.
        Assert.Equal(platforms.Skip(1), platforms.SkipLast(1).Select(p => p.Next));
        ParticleSystem dust = Player.transform.Cast<Transform>().First(t => t.name == "Dust").GetComponent<ParticleSystem>();
        Assert.True(dust.isPlaying);
        Platform current = Player.Movement.Platform;
        Assert.Same(platforms[0], current);
        // On each platform change, the new platform must be the old one's Next and the player must
        // lie on its current lane. Because Ray stores a unit direction, the cross product's
        // magnitude is the distance from that line, which must stay under 0.01.
        RunUntil(() =>
        {
            if (Player.Movement.Platform != current)
            {
                Assert.Same(current.Next, Player.Movement.Platform);
                current = Player.Movement.Platform;
                Ray lane = current.Lanes[Player.Movement.Lane];
                Assert.True(Vector3.Cross(Player.transform.position - lane.origin, lane.direction).magnitude < 0.01f);
            }
            return Player.MovementState.CurrentState == PlayerMovementStates.FIGHTING;
        });
        Assert.NotSame(platforms[0], current);
        Assert.True(current.HasFight);
        Assert.False(dust.isPlaying);
    }

    [Fact]
    public void ALaneChangeMovesThePlayerOntoTheCardOfThatLaneWhichLandsInTheDeckAndScore()
    {
        Transform collectibles = Platforms[0].transform.GetChild(0);
        PickableCardScript leftCard = collectibles.GetChild(0).GetComponent<PickableCardScript>();
        PickableCardScript middleCard = collectibles.GetChild(1).GetComponent<PickableCardScript>();
        int deckCount = PlayerFighter.Deck.Count;

        // Two touches with true bring the player to lane 0, the left card's lane.
        Program.Touch(true);
        Program.Touch(true);
        Assert.Equal(0, Player.Movement.Lane);
        RunUntil(() => leftCard.transform.parent == Player.AdditionalAnchorPoint, 5);

        // Only the left card is taken; the middle card stays under the collectibles.
        Assert.Equal(collectibles, middleCard.transform.parent);
        Assert.Equal(deckCount + 1, PlayerFighter.Deck.Count);
        Assert.Equal(leftCard.Card, PlayerFighter.Deck.Discard.Last());
        // The pick scores 10 when no sibling card has a higher value, and 5 otherwise.
        bool bestOfRow = !leftCard.Siblings.Any(c => c.Card.Value > leftCard.Card.Value);
        Assert.Equal(bestOfRow ? 10 : 5, _scene.GameManager.Score.CurrentScore);
    }

    [Fact]
    public void EqualCardsPickedUpMergeInTheEvolvingDeck()
    {
        int deckCount = PlayerFighter.Deck.Count;
        int power = PlayerFighter.Deck.CalculatePower();
        // Two offense 8 cards merge into an offense 16 and bring the score to 15.
        Player.AddCard(new Card(CardType.OFFENSE, 8), false);
        Player.AddCard(new Card(CardType.OFFENSE, 8), true);

        Assert.DoesNotContain(new Card(CardType.OFFENSE, 8), PlayerFighter.Deck.Discard);
        Assert.Contains(new Card(CardType.OFFENSE, 16), PlayerFighter.Deck.Discard);
        Assert.Equal(15, _scene.GameManager.Score.CurrentScore);

        // Two more 8s leave the deck only one card larger than at first, now holding an offense
        // 32, and raise its power by 32.
        Player.AddCard(new Card(CardType.OFFENSE, 8), false);
        Player.AddCard(new Card(CardType.OFFENSE, 8), false);
        Assert.Equal(deckCount + 1, PlayerFighter.Deck.Count);
        Assert.Contains(new Card(CardType.OFFENSE, 32), PlayerFighter.Deck.Discard);
        Assert.Equal(power + 32, PlayerFighter.Deck.CalculatePower());

        // An offense 32 added straight to the discard, without merging, raises the power by
        // another 32.
        PlayerFighter.Deck.Discard.Add(new Card(CardType.OFFENSE, 32));
        Assert.Equal(power + 64, PlayerFighter.Deck.CalculatePower());
    }
}
