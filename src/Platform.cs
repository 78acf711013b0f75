/*
 * Level segment that builds evenly spaced lanes on Awake, each a ray along the platform's forward
 * direction, and can fill them with rows of random pickable cards. Each lane keeps a list of its
 * cards, with null for each empty slot, so a row index lines up across lanes. Cards in the same
 * row are linked as siblings. In the editor, OnValidate sizes the collider and the visual children
 * from the size plus the margin before the first collectibles.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class Platform : MonoBehaviour
{
    [SerializeField]
    Vector3 _size = Vector3.one;

    [SerializeField,Range(0,20)]
    float _marginBeforeFirstCollectibles = 10;


    Transform _transform;
    /// <summary>
    /// Only the capacity is set here; lanes are added in Awake.
    /// </summary>
    List<Wrapper> _lanes = new List<Wrapper>(GameManager.NBOFLANES);
    Platform _next;
    [SerializeField,Tooltip("Null if no fights on this platform, i.e. default platform, fight will be ignored")]
    FightScript _fightOnThisPlatform;
    [SerializeField]
    Material _mat;

    [SerializeField]
    BoxCollider _collider;

    [SerializeField,Header("Collectibles settings")]
    Transform _collectibles;
    [SerializeField,Range(0,10)]
    int _nbOfCollectiblesRowPerPlatform;

    [SerializeField, Range(0, 1)]
    float _probabilityToSpawnUp;

    /// <summary>
    /// Pairs a lane ray with that lane's cards, one entry per spawned row.
    /// </summary>
    class Wrapper
    {
        Ray _ray;
        List<PickableCardScript> _cards =new List<PickableCardScript>();

        public Wrapper(Vector3 origin, Vector3 direction)
        {
            _ray = new Ray(origin, direction);
        }

        public Ray Ray
        {
            get
            {
                return _ray;
            }

            set
            {
                _ray = value;
            }
        }

        public List<PickableCardScript> Cards
        {
            get
            {
                return _cards;
            }

            set
            {
                _cards = value;
            }
        }
    }

    #region Properties

    /// <summary>
    /// Adds the collectible margin to the depth; for example, size (6, 1, 30) with margin 10 gives
    /// (6, 1, 40).
    /// </summary>
    public Vector3 Size
    {
        get
        {
            return _size + new Vector3(0, 0, _marginBeforeFirstCollectibles);
        }
    }

    public Platform Next { get => _next; set => _next = value; }
    public Vector3 StartingPoint
    {
        get
        {
            // The middle lane's origin; for example, index 1 of 3 lanes or index 2 of 4.
            return _lanes[_lanes.Count / 2].Ray.origin;
        }
    }
    public List<Ray> Lanes { get => _lanes.Select(w => w.Ray).ToList(); }
    public float SpaceBeetweenLanes { get => _size.x / GameManager.NBOFLANES; }
    public FightScript FightOnThisPlatform { get => _fightOnThisPlatform; set => _fightOnThisPlatform = value; }
    public bool HasFight { get => _fightOnThisPlatform != null; }
    public int NbOfCollectiblesRowPerPlatform { get => _nbOfCollectiblesRowPerPlatform;}
    public BoxCollider Collider { get => _collider; set => _collider = value; }
    #endregion

    void Awake()
    {
        _transform = transform;
        // Offsets start at 0.5 along the right axis and step by width over lane count while below
        // the width; for example, width 6 with 3 lanes gives 0.5, 2.5 and 4.5.
        for (float _i = .5f; _i < _size.x; _i += SpaceBeetweenLanes)
        {
            _lanes.Add(new Wrapper( _transform.position + _i * _transform.right, _transform.forward));
        }
    }

    #region Interactions with colliders

    /// <summary>
    /// Only logs a warning and has no other effect.
    /// </summary>
    public void TurnReached(Transform origin)
    {
        Debug.LogWarning("Deprecated turn being called from colliders, doing nothing");
    }
    #endregion

    #region Editor things

    public void SpawnCollectibles(float averageNbOfCollectiblesPerRow)
    {
        SpawnCollectibles(averageNbOfCollectiblesPerRow, _nbOfCollectiblesRowPerPlatform);
    }

    public void SpawnCollectibles(float averageNbOfCollectiblesPerRow,int nbOfCollectiblesRowOverride)
    {
        // The stored row count is set to the override first, then reduced by one for each row that
        // ends up empty.
        _nbOfCollectiblesRowPerPlatform = nbOfCollectiblesRowOverride;
        PickableCardScript cardPrefab = CardList.Instance.PickableCardPrefab(0);
        // Rows are spaced evenly across the depth; for example, depth 30 with 2 rows gives spacing
        // 10, placing rows at 10 and 20 past the margin.
        float dif = _size.z / (nbOfCollectiblesRowOverride + 1);
        // The average per row becomes a chance per lane slot; for example, 1.5 over 3 lanes gives
        // 0.5.
        averageNbOfCollectiblesPerRow /= GameManager.NBOFLANES;
        int lenLanes = _lanes.Count;
        for (int i = 0; i < nbOfCollectiblesRowOverride; i++)
        {
            bool rowHasCard = false;
            for (int j = 0; j < lenLanes; j++)
            {
                    List<PickableCardScript> currentLane = _lanes[j].Cards;
                if (UnityEngine.Random.Range(0f, 1f) < averageNbOfCollectiblesPerRow)
                {
                    PickableCardScript g = Instantiate(cardPrefab, _collectibles);
                    // x centres the card in its lane slot, and z places it on its row after the
                    // margin.
                    g.transform.localPosition = new Vector3((j + .5f) * _size.x / lenLanes, 0, (i + 1) * dif + _marginBeforeFirstCollectibles);
                    g.Randomize();

                    currentLane.Add(g);
                        if (!rowHasCard)
                            rowHasCard = true;

                    // Links the new card with each card already placed in earlier lanes of this
                    // row. Cards[i] is the right slot only when lanes start the call empty, since
                    // each lane gets one entry, card or null, per row.
                    for (int k = 0; k < j; k++)
                    {
                        PickableCardScript laneCard = _lanes[k].Cards[i];
                        if (laneCard != null)
                        {
                            laneCard.Siblings.Add(g);
                            g.Siblings.Add(laneCard);
                        }
                    }
                }
                else
                {
                    // Null keeps the lane's entries aligned with row indices for the sibling
                    // lookup.
                    currentLane.Add(null);
                }
            }
            if (!rowHasCard)
            {
                _nbOfCollectiblesRowPerPlatform -= 1;
            }
        }
    }

    /// <summary>
    /// Keeps the collider and the first child's visuals matched to the size with its margin
    /// whenever inspector values change, once the collider is assigned.
    /// </summary>
    private void OnValidate()
    {
        if (_collider == null)
        {
            return;
        }
        Vector3 colliderSize = _collider.size;
        float _firstLaneOffset = _size.x / 2;
        Vector3 WithMargin = Size;
        // The centre is half the width across and half the collider height up, and pushed forward
        // by the margined depth plus half the width. It is local to the platform and then turned
        // into a world position.
        Vector3 colliderRelativePos = new Vector3(_firstLaneOffset, colliderSize.y / 2, WithMargin.z + _firstLaneOffset);
        _collider.transform.position = transform.TransformPoint(colliderRelativePos);
        colliderSize.x = WithMargin.x;
        _collider.size = colliderSize;

        // The first child must exist and holds the visuals. It is moved down by the margined
        // height, and each of its children is scaled to the margined size.
        Transform visuals = transform.GetChild(0);
        for (int i = 0; i < visuals.childCount; i++)
        {
            if (_collider != null)
            {
                visuals.position = transform.position-Vector3.up*WithMargin.y;
                foreach (Transform child in visuals)
                {
                    child.localScale = WithMargin;
                }
            }
        }
    }
    #endregion
}
