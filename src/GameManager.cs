/*
 * Coordinates level flow from a singleton. On a win or a loss it slows time, resets the player's
 * state machines, shows a message and, once the text animation finishes, waits for a screen touch.
 * After the touch, a win grants XP and advances the level, while a loss refills health, adjusts
 * difficulty and reloads the same level. Both paths end in InitLevel. InitLevel restores normal
 * time, places the player at the first platform's start, snaps every camera and resets the deck.
 */
using System.Collections;
using Cinemachine;
using UnityEngine;

public class GameManager : Singleton<GameManager>
{
    Transform _transform;
    [SerializeField] PlayerController _player;
    [SerializeField] LevelManagerNoScene _levels;
    [SerializeField] FightScript _currentFight;
    [SerializeField] CanvasReferences _ui;

    [SerializeField] CinemachineVirtualCamera _steadyCamera;
    [SerializeField] CinemachineStateDrivenCamera _stateDrivenCamera;


    [SerializeField] ScoreManager _score;

    [SerializeField] UserPersistentData _userData;
    [SerializeField] EnvironmentGenerator _environment;

    [SerializeField] LiveTimeScaler _timeScaler;

    internal const float PROBABILITYOFATTACKCARD = 0.75f;

    /// <summary>
    /// FightScript uses this as the initial capacity of its lane list.
    /// </summary>
    public const int NBOFLANES = 3;

    internal void HideFightUI()
    {
        _ui.LifeBars.gameObject.SetActive(false);
        _ui.CardZone.gameObject.SetActive(false);
    }

    internal void ShowFightUI()
    {
        _ui.LifeBars.gameObject.SetActive(true);
        _ui.CardZone.gameObject.SetActive(true);
    }

    public PlayerController Player
    {
        get => _player;
        set => _player = value;
    }

    public CanvasReferences Ui
    {
        get => _ui;
        set => _ui = value;
    }

    public FightStateMachine FightStateMachine => Player.FightState;

    public CinemachineVirtualCamera Camera
    {
        get => _steadyCamera;
        set => _steadyCamera = value;
    }

    public ScoreManager Score
    {
        get => _score;
        set => _score = value;
    }

    protected override void Awake()
    {
        base.Awake();
        _transform = transform;
    }

    internal void LevelPassed()
    {
        Debug.LogWarning("Level passed !!!042");
        // Time stays at this reduced multiplier through the text and the wait, until InitLevel
        // sets it back to 1.
        _timeScaler.TimeMultiplier = 0.1f;
        _player.ResetStatesMachine();
        _player.Animator.SuperYay();

        _ui.TextAnimator.Text.text = "Level passed";

        // The coroutine starts on this component only after the text animation's callback, so
        // touches during the message are not counted.
        _ui.TextAnimator.PlayAndThen(() => StartCoroutine(WaitForTouchAfterWin()));
    }

    internal void LevelFailed()
    {
        Debug.LogWarning("Level failed !!!066 " + _levels.CurrentLevel.name);
        _timeScaler.TimeMultiplier = 0.5f;
        _player.ResetStatesMachine();

        _ui.TextAnimator.Text.text = "Level failed, try again..";

        _ui.TextAnimator.PlayAndThen(() => StartCoroutine(WaitForTouchAfterLoose()));
    }

    private IEnumerator WaitForTouchAfterLoose()
    {
        
        // This is checked every frame and reacts only to touch input, so a mouse click never
        // continues.
        yield return new WaitUntil(() => {return Input.touchCount > 0;});

        _player.SetHP();
        // Health is reset through SetHP before the fight controller is filled to that maximum.
        _player.FightController.FullLife = true;
        _levels.AdjustDifficulty();
        _levels.LoadCurrentLevel();
        InitLevel();
    }

    private IEnumerator WaitForTouchAfterWin()
    {
           
        yield return new WaitUntil(() => {return Input.touchCount > 0;});
   
        _player.GainXp(_userData);
        _levels.NextLevel(_player);
        InitLevel();
    }
    
    private void InitLevel()
    {
        var deck = _player.FightController.Deck;

        _timeScaler.TimeMultiplier = 1f;
        // The environment's first child must carry a Platform component; otherwise GetComponent
        // returns null and reading StartingPoint fails.
        _player.ResetForLevelStart(_environment.transform.GetChild(0).GetComponent<Platform>().StartingPoint);
        _player.MovementState.TransitionToState(PlayerMovementStates.RUNNING);
        // The state-driven camera and each of its child cameras are forced to the same fixed pose,
        // so none of them keeps its position from the previous level.
        _stateDrivenCamera.ForceCameraPosition(new Vector3(0f, 3f, -3f), Quaternion.identity);
        foreach (CinemachineVirtualCameraBase camera in _stateDrivenCamera.ChildCameras)
        {
            camera.ForceCameraPosition(new Vector3(0f, 3f, -3f), Quaternion.identity);
        }
        
        // The hand is discarded before the shuffle, so those cards can be part of the reshuffled
        // deck.
        deck.DiscardWholeHand();
        deck.Shuffle();
    }
}
