/*
 * Per-level asset that stores how many of each platform prefab to build and the list of fights to
 * place on them. Platform counts come from reference-holder defaults or from a progress-based lerp
 * between minimum and maximum counts. The fight list is either padded or trimmed to a target
 * length, or regenerated from the player's health and deck size; in every path its last entry is
 * the wall fight. GetRandomPlatform then draws platforms from a copy of the counts, decrementing
 * them as it goes.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;

[CreateAssetMenu(fileName = "NewLevelData",menuName = "Environment/Create level data object")]

public class LevelEnvironmentData : ScriptableObject
{
    [SerializeField]
    List<Wrapper> _platformPrefabs = new List<Wrapper>();

    [SerializeField]
    List<FightData> _fights = new List<FightData>();

    [SerializeField,Range(0,3)]
    int _nbOfCardsPerLane= 2;

    /// <summary>
    /// Both randomizing values are passed straight to FightData.GenerateAdequateRandomFight when
    /// fights are regenerated.
    /// </summary>
    [SerializeField,Header("When randomizing")]
    float _randomSpread = 0.25f;

    [SerializeField, Range(0,1)]
    float _importanceOfPlayerProgression = 0.75f;

    public void InitFights(bool autoFill,FightData defaultFight,int _nbOfFights)
    {
        // An empty list is seeded with the wall fight, so there is always a last slot to hold it.
        if (_fights.Count == 0)
        {
            _fights = new List<FightData>();
            _fights.Add(ReferenceHolderAsset.Instance.WallFight);
        }

        if (autoFill)
        {
            // dif is the change in length and sign times dif is its size; for example, 4 wanted
            // with 2 present adds two default fights, and 1 wanted with 3 present removes the last
            // two.
            int dif = _nbOfFights-_fights.Count;
            int sign = Math.Sign(dif);
            if (dif != 0)
            {
                for (int i = 0; i < sign*dif; i++)
                {
                    if (sign > 0)
                    {
                        _fights.Add(defaultFight);
                    }
                    else
                    {
                        _fights.RemoveAt(_fights.Count - 1);
                    }
                }
            }
        }
        // After any resizing, the last slot is overwritten with the wall fight, so the list keeps
        // its length with the wall at the end.
        _fights[_fights.Count - 1] = ReferenceHolderAsset.Instance.WallFight;
    }

    public void InitPlatforms()
    {
        List<Platform> _defaultPlatforms = ReferenceHolderAsset.Instance.PlatformsPrefabs;
        // The list is rebuilt only when its length differs from the reference holder's platform
        // list, so edited counts survive while the set of prefabs is unchanged.
        if (_platformPrefabs.Count != _defaultPlatforms.Count)
        {
            _platformPrefabs = new List<Wrapper>();
            // i is the last index, and each default platform gets a count of 5 except the last,
            // which gets 0; for example, three defaults give 5, 5, 0.
            for (int i = _defaultPlatforms.Count - 1, j = 0; j < i + 1; j++)
            {
                int defaultNb = 0;
                if (j < i)
                {
                    defaultNb = 5;
                }
                else
                {
                    defaultNb = 0;
                }
                _platformPrefabs.Add(new Wrapper(_defaultPlatforms[j], defaultNb));
            }
        }
    }

    internal void RandomizeAdequatly(PlayerController p, float playerProgress,float difficultyFactor,float progress, List<Wrapper<int,int>> _minMaxNbOfPlatform)
    {
        InitPlatforms();
        // Each count is lerped from its min to its max by progress and rounded half up. For
        // example, min 2, max 6 and progress 0.6 give 4.4, plus 0.5, truncated to 4. The min/max
        // list must not be longer than the platform list.
        for (int i = 0; i < _minMaxNbOfPlatform.Count; i++)
        {
            ChangeNbOfPlatform(i, (int)( Mathf.Lerp( _minMaxNbOfPlatform[i].T0, _minMaxNbOfPlatform[i].T1, progress )+0.5f ) );
        }

        // Read after the counts change, so it reflects the new platforms. All but one fight are
        // generated from the player's max health and deck size, and the wall fight closes the
        // list.
        int nbOfFights = TotalNbOfFights;

        _fights = new List<FightData>();
        for (int i = 0; i < nbOfFights-1; i++)
        {
            FightData generatedFight = FightData.GenerateAdequateRandomFight(p.FightController.MaxHealth, p.FightController.Deck.Count,playerProgress,_randomSpread,difficultyFactor, _importanceOfPlayerProgression);
            _fights.Add(generatedFight);
        }
        _fights.Add(ReferenceHolderAsset.Instance.WallFight);
    }


    /// <summary>
    /// Sums counts only of platforms holding a fight, plus one for the wall; for example, counts 5
    /// and 3 where only the first has a fight give 6.
    /// </summary>
    public int TotalNbOfFights
    {
        get
        {
            int total = 1; //The wall is always there
            foreach (Wrapper _prefab in _platformPrefabs)
            {
                if (_prefab.Platform.HasFight)
                {
                    total += _prefab.Number;
                }
            }
            return total;
        }
    }


    public int TotalNbOfPlatform
    {
        get
        {
            int total = 0;
            foreach (Wrapper _prefab in _platformPrefabs)
            {
                    total += _prefab.Number;

            }
            return total;
        }
    }



    internal List<FightData> Fights
    {
        get
        {
            return _fights;
        }

        set
        {
            _fights = value;
        }
    }

    public int NbOfCardsPerLane
    {
        get
        {
            return _nbOfCardsPerLane;
        }
        set
        {
            _nbOfCardsPerLane = value;
        }
    }


    public Platform PlatformPrefab(int index)
    {
        return _platformPrefabs[index].Platform;
    }

    public void ChangeNbOfPlatform(int index,int value)
    {
        _platformPrefabs[index].Number = value;
    }
    public void IncreaseNbOfPlatform(int index, int max)
    {
        // The count stops at max minus one; for example, max 5 lets it reach 4.
        if(_platformPrefabs[index].Number < max-1)
            _platformPrefabs[index].Number++;
    }

    /// <summary>
    /// Builds new Wrapper objects, so decrementing counts on the copy, as GetRandomPlatform does,
    /// leaves this asset's counts unchanged.
    /// </summary>
    public static List<Wrapper> Copy(List<Wrapper> _listToCopy)
    {
        return new List<Wrapper>(_listToCopy.Select(w => new Wrapper(w)));
    }
    public List<Wrapper> Copy()
    {
        return Copy(_platformPrefabs);
    }
    public Platform GetRandomPlatform(List<Wrapper> _listToPullFrom, int _totalNbOfPlatform)
    {
        // Walks cumulative weights of count over total against one roll, then decrements the
        // chosen wrapper and removes it at zero. The last entry is never tested, so a roll beyond
        // the others returns the reference holder's final platform. For example, counts 3 and 1
        // with total 4: a roll of 0.5 falls in 0 to 0.75 and picks the first.
        float rand = UnityEngine.Random.Range(0f, 1f);
        float prev = 0;
        int len = _listToPullFrom.Count;
        for (int i = 0; i < len - 1; i++)
        {
            Wrapper w = _listToPullFrom[i];
            float weight = (float)w.Number / _totalNbOfPlatform;
            if (prev < rand && rand < (prev + weight))
            {
                w.Number--;
                if (w.Number <= 0)
                {
                    _listToPullFrom.RemoveAt(i);
                }
                return w.Platform;
            }
            prev += weight;
        }
        return ReferenceHolderAsset.Instance.FinalPlatform;
    }

    /// <summary>
    /// Serializable pair of a platform prefab and how many of it to place, 0 to 100 in the
    /// inspector.
    /// </summary>
    [System.Serializable]
    public class Wrapper
    {
        [SerializeField]
        Platform p;
        [SerializeField, Range(0, 100)]
        int _number;

        public Wrapper(Platform p, int number)
        {
            this.p = p;
            this._number = number;
        }

        public Wrapper(Wrapper w)
        {
            this.p = w.Platform;
            this._number = w.Number;
        }

        public Platform Platform
        {
            get
            {
                return p;
            }
        }

        public int Number
        {
            get
            {
                return _number;
            }

            set
            {
                _number = value;
            }
        }

        public int SetNumber(int nb)
        {
            return _number = nb;
        }

        public override string ToString()
        {
            return p.gameObject.name + "," + _number;
        }
    }
}
