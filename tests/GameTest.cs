using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game from a fresh scene, seeded, with its own saved data.
/// </summary>
public abstract class GameTest
{
    protected readonly SceneBuilder.Scene _scene;

    protected GameTest()
    {
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
        UnityEngine.Random.InitState(7);
        _scene = SceneBuilder.Build();
        Host.Frame(Program.STEP);
    }

    protected PlayerController Player => _scene.Player;
    protected FightController PlayerFighter => _scene.Player.FightController;

    protected static void RunUntil(Func<bool> condition, float maxSeconds = 60)
    {
        for (float t = 0; !condition(); t += Program.STEP)
        {
            Assert.True(t < maxSeconds, "timed out");
            Host.Frame(Program.STEP);
        }
    }

    protected Platform[] Platforms => _scene.Environment.transform.Cast<Transform>().Select(t => t.GetComponent<Platform>()).ToArray();

    protected BasicEnemyController RunToNextFight()
    {
        RunUntil(() => Player.FightState.CurrentState == FightStates.PLAYER_TURN);
        return Player.Movement.Platform.FightOnThisPlatform.Enemy;
    }

    /// <summary>
    /// Plays a card of the given type from the hand, its model's card made the given one.
    /// </summary>
    protected void Play(Card card)
    {
        PlayableCardScript model = Program.Hand(_scene)[0];
        PlayerFighter.Deck.Hand[PlayerFighter.Deck.Hand.IndexOf(model.Card)] = card;
        model.Card = card;
        Program.Drag(_scene, 0, true);
    }
}
