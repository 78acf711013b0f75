using UnityEngine;

/// <summary>
/// Runs the player along a lane of its platform and onto the next platform at its end.
/// </summary>
public class PlayerMovement : MonoBehaviour
{
    [SerializeField, Range(0, 30)]
    float _speed = 6f;

    Platform _platform;
    int _lane = GameManager.NBOFLANES / 2;
    float _distance;
    bool _fightDone;

    #region Properties
    public Platform Platform { get => _platform; }
    public int Lane { get => _lane; set => _lane = value; }

    /// <summary>
    /// True once the player has passed the player position of this platform's fight, until that
    /// fight is taken.
    /// </summary>
    public bool FightReached
    {
        get
        {
            if (!_platform.HasFight || _fightDone)
            {
                return false;
            }
            Ray lane = _platform.Lanes[_lane];
            return Vector3.Dot(_platform.FightOnThisPlatform.PlayerPos.position - lane.origin, lane.direction) <= _distance;
        }
    }
    #endregion

    /// <summary>
    /// Follows the lanes of the platform from their start, keeping the lane number.
    /// </summary>
    public void Turn(Platform platform)
    {
        _platform = platform;
        _distance = 0;
        _fightDone = false;
    }

    public FightScript TakeFight()
    {
        _fightDone = true;
        return _platform.FightOnThisPlatform;
    }

    /// <summary>
    /// One frame of running. A touch that begins on a half of the screen moves one lane that way.
    /// </summary>
    public void Run()
    {
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
        {
            int side = Input.GetTouch(0).position.x < Screen.width / 2f ? -1 : 1;
            _lane = Mathf.Clamp(_lane + side, 0, _platform.Lanes.Count - 1);
        }
        _distance += _speed * Time.deltaTime;
        if (_distance > _platform.Size.z && _platform.Next != null)
        {
            Turn(_platform.Next);
        }
        Ray lane = _platform.Lanes[_lane];
        transform.position = lane.origin + lane.direction * _distance;
    }
}
