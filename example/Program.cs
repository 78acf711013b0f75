using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The start: builds the scene, then runs frames at a fixed step and the commands read from
/// standard input, one a line.
/// </summary>
public static class Program
{
    public const float STEP = 1f / 30f;

    public static void Wait(float seconds)
    {
        for (float t = 0; t < seconds; t += STEP)
        {
            Host.Frame(STEP);
        }
    }

    /// <summary>
    /// A finger on one half of the screen for a frame.
    /// </summary>
    public static void Touch(bool left)
    {
        Input.touches = new[] { new UnityEngine.Touch { position = new Vector2(Screen.width * (left ? 0.25f : 0.75f), Screen.height / 2f), phase = TouchPhase.Began } };
        Host.Frame(STEP);
    }

    public static PlayableCardScript[] Hand(SceneBuilder.Scene scene) =>
        scene.Ui.CardZone.Cast<Transform>().Select(t => t.GetComponent<PlayableCardScript>()).ToArray();

    /// <summary>
    /// Drags a card of the hand and lets go over the drop zone, or elsewhere, as the event system
    /// would; a drag refused at its beginning goes no further.
    /// </summary>
    public static void Drag(SceneBuilder.Scene scene, int index, bool onDropZone)
    {
        PlayableCardScript card = Hand(scene)[index];
        PointerEventData data = new PointerEventData { position = card.transform.position, pointerDrag = card.gameObject };
        card.OnBeginDrag(data);
        if (data.pointerDrag != null)
        {
            data.position = onDropZone ? (Vector2)scene.Ui.DropZone.position : new Vector2(50, 50);
            card.OnDrag(data);
            card.OnEndDrag(data);
        }
        Host.Frame(STEP);
    }

    public static string Status(SceneBuilder.Scene scene)
    {
        PlayerController player = scene.Player;
        Decks.StaticDeck deck = player.FightController.Deck;
        return $"movement: {player.MovementState.CurrentState}, fight: {player.FightState.CurrentState}\n"
            + $"platform: {player.Movement.Platform?.name}, lane: {player.Movement.Lane}\n"
            + $"player HP: {scene.PlayerBar.text}, enemy HP: {scene.EnemyBar.text}, fight UI shown: {scene.Ui.LifeBars.gameObject.activeSelf}\n"
            + $"hand: [{string.Join(" | ", Hand(scene).Select(c => c.Card))}]\n"
            + $"deck: {deck.CardsToDraw.Count} to draw, {deck.Hand.Count} in hand, {deck.Discard.Count} discarded\n"
            + $"score: {scene.Score.text}, global score: {scene.UserData.GlobalScore}, message: \"{scene.Message.text}\"\n"
            + $"level: {scene.Levels.CurrentLevel?.name}, XP progress: {scene.UserData.normalizedXProgress:0.00}";
    }

    public static void Main(string[] args)
    {
        UnityEngine.Random.InitState(args.Length > 0 ? int.Parse(args[0]) : Environment.TickCount);
        SceneBuilder.Scene scene = SceneBuilder.Build();
        Host.Frame(STEP);
        Console.WriteLine("Commands: wait S, left, right, play I, miss I, status. End of input quits.");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                switch (words.FirstOrDefault())
                {
                    case "wait":
                        Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                        break;
                    case "left":
                    case "right":
                        Touch(words[0] == "left");
                        break;
                    case "play":
                    case "miss":
                        Drag(scene, int.Parse(words[1]), words[0] == "play");
                        break;
                    case "status":
                        Console.WriteLine(Status(scene));
                        break;
                    case null:
                        break;
                    default:
                        Console.WriteLine("Unknown command: " + line);
                        break;
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("Bad command: " + line);
            }
        }
    }
}
