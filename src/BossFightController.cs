/*
 * Runs a boss fight as a series of health layers on top of the regular enemy controller. When a
 * hit would drop health to zero or below, the boss moves to the next layer, multiplies the shared
 * score and refills health from the BossFightData list. Only after the last listed layer does the
 * zero reach the base health setter, which is what makes the boss die. Changing the layer also
 * plays the animator on the selector's current object.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossFightController : BasicEnemyController
{
    [SerializeField] private BossFightData _data;

    [SerializeField] private ScoreManager _score;

    [SerializeField] private GameObjectAdditiveSelector _selector;
    [SerializeField] private List<Color> _colors;

    /// <summary>
    /// Starts at -1 so the first depletion moves to layer 0, which is the first index into the
    /// data's Hps list.
    /// </summary>
    private int _currentLayer = -1;

    private void OnValidate()
    {
    }

    public override int CurrentHealth
    {
        get => base.CurrentHealth;

        set
        {
            // Reaching zero advances the boss to the next layer and refills health from that
            // layer's entry in the data; past the last layer the boss dies.
            if (value <= 0)
            {
                CurrentLayer++;
                // Worked example with Hps = [50, 80]. The first depletion gives layer 0, score
                // times 2 and health 50. The second gives layer 1, times 3 and health 80. The
                // third gives layer 2, times 4, and since 2 is not below 2 the boss dies.
                _score.Multiply(CurrentLayer + 2);
                if (CurrentLayer < _data.NbOfLayer)
                {
                    var layerHp = _data.Hps[_currentLayer];
                    MaxHealth = layerHp;
                    // The MaxHealth setter shifts health by the change in maximum, starting from
                    // the old positive value, so health is overwritten here to land exactly on the
                    // layer's value.
                    _currentHealth = layerHp;
                    

                    _correspondingLifeBar.Init(layerHp, layerHp);
                
                }
                else
                    base.CurrentHealth = value;
                    
            }
            else
            {
                base.CurrentHealth = value;
            }
        }
    }

    protected override void PlayHurtParticle()
    {
        base.PlayHurtParticle();
    }

    public ScoreManager Score
    {
        get => _score;
        set => _score = value;
    }

    public int CurrentLayer
    {
        get => _currentLayer;
        set
        {
            _currentLayer = value;
            // Any change to the layer, including the increment on depletion, requires the selector
            // to have a selected object with a SimpleAnimator.
            _selector.Selected.GetComponent<SimpleAnimator>().Play();
        }
    }
}
