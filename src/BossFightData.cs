/*
 * Holds a boss fight asset: ordinary fight data plus one health value for each extra boss layer.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "NewBossFight", menuName = "Environment/Create boss fight")]
public class BossFightData : FightData
{
    [SerializeField] private List<int> _hps;

    public List<int> Hps
    {
        get { return _hps; }
        set { _hps = value; }
    }

    public int NbOfLayer
    {
        // The layer count is simply the list length, so an empty list means no refills.
        get { return Hps.Count; }
    }
}
