/*
 * Plays fights end to end on a seeded scene from the shared test base. RunToNextFight steps frames
 * until the player's turn. Play swaps the first hand card for a chosen card and drags it onto the
 * enemy, and Program.Wait advances time so the enemy can answer. The tests check life-bar texts,
 * hands, scores, movement and fight states, and the level change at the wall. A last test calls
 * each enemy brain on one fixed hand.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class FightTests : GameTest
{
    [Fact]
    public void APlayedCardHurtsTheEnemyWhichAnswersAfterItsTurnAndItsDefeatSendsThePlayerRunning()
    {
        BasicEnemyController enemy = RunToNextFight();
        Assert.True(_scene.Ui.LifeBars.gameObject.activeSelf);
        Assert.Equal(4, Program.Hand(_scene).Length);
        Assert.Equal("10", _scene.EnemyBar.text);
        Assert.Equal(3, enemy.Deck.Hand.Count);

        // A drag ending with false plays nothing, so the fight stays in the player's turn.
        Program.Drag(_scene, 0, false);
        Assert.Equal(FightStates.PLAYER_TURN, Player.FightState.CurrentState);
        // Offense 2 against an enemy bar of 10 leaves 8.
        Play(new Card(CardType.OFFENSE, 2));
        Assert.Equal("8", _scene.EnemyBar.text);
        Assert.Equal(1, _scene.Ui.EnemyLifeBar.transform.GetChild(2).childCount);
        Assert.Equal(4, Program.Hand(_scene).Length);
        // After the play the hand is back to four cards, but the player may not play again before
        // the enemy answers. A second drag only starts the bad-action animation and leaves the bar
        // at 8.
        Assert.False(Player.CanPlayCard);
        Program.Drag(_scene, 0, true);
        Assert.True(_scene.Ui.BadAction.IsPlaying);
        Assert.Equal("8", _scene.EnemyBar.text);

        // The enemy answers between 0.4 and 0.6 seconds after the play. Its discard grows by one,
        // its hand is back to three, and the player may play again.
        int enemyDiscard = enemy.Deck.Discard.Count;
        Program.Wait(0.4f);
        Assert.Equal(enemyDiscard, enemy.Deck.Discard.Count);
        Program.Wait(0.2f);
        Assert.Equal(enemyDiscard + 1, enemy.Deck.Discard.Count);
        Assert.Equal(3, enemy.Deck.Hand.Count);
        Assert.True(Player.CanPlayCard);

        int score = _scene.GameManager.Score.CurrentScore;
        // Offense 50 against the 8 left ends the fight. The player runs on, the fight goes idle,
        // the bars are hidden, both hand views are emptied, and the score rises by the card's 50.
        Play(new Card(CardType.OFFENSE, 50));
        Assert.Equal(PlayerMovementStates.RUNNING, Player.MovementState.CurrentState);
        Assert.Equal(FightStates.IDLE, Player.FightState.CurrentState);
        Assert.False(_scene.Ui.LifeBars.gameObject.activeSelf);
        Assert.Empty(PlayerFighter.Deck.Hand);
        Assert.Empty(Program.Hand(_scene));
        Assert.Equal(score + 50, _scene.GameManager.Score.CurrentScore);
    }

    [Fact]
    public void ThePlayersDefeatFailsTheLevelAndATouchReloadsItEasierWithFullHealth()
    {
        BasicEnemyController enemy = RunToNextFight();
        LevelEnvironmentData level = _scene.Levels.CurrentLevel;
        float difficulty = _scene.Levels.Difficulty;
        // With 1 health and the enemy's hand forced to a single offense 5, the enemy's answer to
        // the offense 1 defeats the player.
        PlayerFighter.CurrentHealth = 1;
        enemy.Deck.Hand = new List<Card> { new Card(CardType.OFFENSE, 5) };

        Play(new Card(CardType.OFFENSE, 1));
        RunUntil(() => _scene.Message.text == "Level failed, try again..", 2);
        Assert.Equal(PlayerMovementStates.IDLE, Player.MovementState.CurrentState);
        Assert.Empty(Program.Hand(_scene));
        // A second later the player is still idle, so only the touch restarts the run.
        Program.Wait(1);
        Assert.Equal(PlayerMovementStates.IDLE, Player.MovementState.CurrentState);

        // The touch reloads the same level at a lower difficulty, with health 50, the player
        // running from the first platform, and an empty hand.
        Program.Touch(true);
        Assert.Same(level, _scene.Levels.CurrentLevel);
        Assert.True(_scene.Levels.Difficulty < difficulty);
        Assert.Equal("50", _scene.PlayerBar.text);
        Assert.Equal(PlayerMovementStates.RUNNING, Player.MovementState.CurrentState);
        Assert.Equal(1f, Time.timeScale);
        Assert.Same(Platforms[0], Player.Movement.Platform);
        Assert.Empty(PlayerFighter.Deck.Hand);
    }

    [Fact]
    public void AtTheWallABrokenLayerMultipliesTheScoreAndTheDefeatPassesTheLevel()
    {
        // Turning onto the last platform makes the next fight the wall.
        Player.Movement.Turn(Platforms.Last());
        BossFightController wall = Assert.IsType<BossFightController>(RunToNextFight());
        _scene.GameManager.Score.CurrentScore = 100;

        // With the score at 100, offense 20 doubles the score to 200. The wall's bar then reads 30
        // and the selected layer's animation plays.
        Play(new Card(CardType.OFFENSE, 20));
        Assert.Equal(200, _scene.GameManager.Score.CurrentScore);
        Assert.Equal("30", _scene.EnemyBar.text);
        Assert.True(wall.GetComponent<GameObjectAdditiveSelector>().Selected.GetComponent<SimpleAnimator>().IsPlaying);

        // With the player at 1 health, the fight ends within three seconds and the level is
        // reported passed.
        PlayerFighter.CurrentHealth = 1;
        RunUntil(() => _scene.Message.text == "Level passed", 3);
        float xpProgress = _scene.UserData.normalizedXProgress;
        // After the touch, Level 2 loads. XP progress has grown, the global score holds the 200,
        // the shown score is reset and health is back to 50.
        Program.Wait(3);
        Program.Touch(true);
        Assert.Equal("Level 2", _scene.Levels.CurrentLevel.name);
        Assert.True(_scene.UserData.normalizedXProgress > xpProgress);
        Assert.Equal(200, _scene.UserData.GlobalScore);
        Assert.Equal("000000", _scene.Score.text);
        Assert.Equal("50", _scene.PlayerBar.text);
        Assert.Equal(PlayerMovementStates.RUNNING, Player.MovementState.CurrentState);

        // A second scene built in the same test reads the same prefs file, so the global score of
        // 200 carries over.
        Assert.Equal(200, SceneBuilder.Build().UserData.GlobalScore);
    }

    [Fact]
    public void BreakingTheLastLayerOfTheWallPassesTheLevel()
    {
        Player.Movement.Turn(Platforms.Last());
        BossFightController wall = Assert.IsType<BossFightController>(RunToNextFight());
        // Starting on the last layer, one offense 20 ends the wall.
        wall.CurrentLayer = ReferenceHolderAsset.Instance.WallFight.NbOfLayer - 1;

        Play(new Card(CardType.OFFENSE, 20));
        Assert.False(wall.IsAlive);
        RunUntil(() => _scene.Message.text == "Level passed", 3);
    }

    [Fact]
    public void EachBrainChoosesItsCard()
    {
        // The hand holds values 4, 9, 6 and 6. BasicBrain takes the first card and BestCardBrain
        // the highest value. From offense 6 and defense 6, BestCardBrain returns the defense.
        List<Card> hand = new List<Card> { new Card(CardType.OFFENSE, 4), new Card(CardType.DEFENSE, 9), new Card(CardType.OFFENSE, 6), new Card(CardType.DEFENSE, 6) };
        GameObject go = new GameObject("Brains");
        Assert.Equal(hand[0], go.AddComponent<BasicBrain>().ChooseCard(hand));
        Assert.Equal(hand[1], go.AddComponent<BestCardBrain>().ChooseCard(hand));
        Assert.Equal(hand[3], go.GetComponent<BestCardBrain>().ChooseCard(hand.Skip(2).ToList()));

        // After one frame, the first enemy whose brain is an OptimizedBrain picks offense 6 at
        // full health and defense 9 after taking 10 damage.
        Host.Frame(Program.STEP);
        FightController optimized = Platforms.Select(p => p.FightOnThisPlatform?.Enemy).First(e => e?.Brain is OptimizedBrain);
        Assert.Equal(hand[2], optimized.Brain.ChooseCard(hand));
        optimized.TakeDamage(10, PlayerFighter);
        Assert.Equal(hand[1], optimized.Brain.ChooseCard(hand));
    }
}
