/*
 * Keeps the running score and pushes each change to a digit display. Fixed small, medium and big
 * rewards are added by index, and boss layers multiply the total. The total can also be folded
 * into the user's persistent data.
 */
using System;
using UnityEngine;

public class ScoreManager : MonoBehaviour
{
    [SerializeField] ValueUpdaterWithDigits _ui;
    private int _currentScore;

    [SerializeField, Range(1, 1000)] int _smallScore;
    [SerializeField, Range(1, 1000)] int _mediumScore;
    [SerializeField, Range(1, 1000)] int _bigScore;

    public int CurrentScore
    {
        get => _currentScore;
        set
        {
            _currentScore = value;
            // Only the display is capped at 999999; the stored score can grow past it.
            _ui.UpdateValue(Math.Min(_currentScore, 999999));
        }
    }

    public int Multiply(int factor)
    {
        // This goes through the setter, so the display refreshes. For example, 500 times 3 gives
        // 1500.
        CurrentScore *= factor;
        return _currentScore;
    }

    public int Scored(int index = -1)
    {
        switch (index)
        {
            // Index 0 gives the big reward and 1 the medium one. Any other index, including the
            // default -1, gives the small reward.
            case 0:
                ScoredBig();
                break;
            case 1:
                ScoredMedium();
                break;
            default:
                ScoredSmall();
                break;
        }


        return CurrentScore;
    }


    private int Increment(int val)
    {
        CurrentScore += val;

        return CurrentScore;
    }

    public int ScoredSmall()
    {
        return Increment(_smallScore);
    }

    public int ScoredMedium()
    {
        return Increment(_mediumScore);
    }

    public int ScoredBig()
    {
        return Increment(_bigScore);
    }

    internal void AddToGlobal(UserPersistentData userData)
    {
        // The field is passed by reference, so IncrementScore can change the stored score. The
        // display then shows it without the cap used in CurrentScore.
        userData.IncrementScore(ref _currentScore);
        _ui.UpdateValue(_currentScore);
    }
}
