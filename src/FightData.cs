using UnityEngine;

[CreateAssetMenu(fileName = "NewFightData", menuName = "Environment/Create fight data object")]
public class FightData : ScriptableObject
{
    [SerializeField, Header("Enemy settings"), Range(0f, 2f)]
    private float _turnDuration = 1f;

    [SerializeField, Range(0, 100), Tooltip("How many cards the enemy holds")]
    private int _nbOfCardsInHand = 4;


    [SerializeField, Range(0, 300)]
    private int _hp = 1;

    [SerializeField] private BasicEnemyController _enemyToPlace;


    [SerializeField]
    private Decks.CardDeck _enemyDeck;

    public Decks.CardDeck EnemyDeck
    {
        get => _enemyDeck;
        set => _enemyDeck = value;
    }

    public BasicEnemyController EnemyToPlace
    {
        get => _enemyToPlace;
        set => _enemyToPlace = value;
    }

    public int Hp
    {
        get => _hp;
        set => _hp = value;
    }

    public int NbOfCardsInHand
    {
        get => _nbOfCardsInHand;
        set => _nbOfCardsInHand = value;
    }

    public float TurnDuration
    {
        get => _turnDuration;
        set => _turnDuration = value;
    }

    private void OnValidate()
    {
        // Falls back to the default enemy when no prefab is set, so every fight data asset has
        // something to place.
        if (_enemyToPlace == null)
            _enemyToPlace = ReferenceHolderAsset.Instance.DefaultEnemy;
    }

    #region GeneratingRandomData Methods

    /// <summary>
    /// It generates a random enemy data based on the spread value, the player progress and The player hp.
    /// The creation of the fight data is not totally random since we're considering the player progression
    /// The spread value indicates how much Randomness should be analyzed, the lower spread is, the closer 
    /// The generated data is different from the player progress.
    /// For example, an enemy can be given greater hp is given 0.1 spread than 10 spread (with the same players progress)
    /// </summary>
    /// <param name="playerHp">playher's hp</param>
    /// <param name="playerProgress">0.5 means easier 1 means harder</param>
    /// <param name="randomSpread">It determines how fair the function will anlyze the progress factor and how it determines if the hp will be greater or worst than the playerHP</param>
    /// <returns></returns>
    public static FightData GenerateAdequateRandomFight(int playerHp, int cardCount, float playerProgress, float randomSpread, float difficultyFactor, float importanceOfPlayerProgression)
    {
        // Built at runtime as an unsaved asset instance, not loaded from a file.
        FightData res = ScriptableObject.CreateInstance<FightData>();

        // progression factor : 0.5 is the player lvl is X, 1 is the player lvl is 2X

        int maxHp = playerHp;

        // The spread is truncated to a whole number before being added.
        float unsignNormalSpread = (int) LevelManagerNoScene.GetUnormalizedSpread(randomSpread, maxHp);

        // The weighted base health plus the spread offset gives the final outcome, which is then
        // truncated to an int for Hp.
        float outcome = LevelManagerNoScene.PonderateFactors(difficultyFactor, playerProgress, importanceOfPlayerProgression, maxHp) + unsignNormalSpread;

        res.Hp = (int) outcome;

        // The name records the inputs and outcome, which makes generated fights easy to tell apart
        // while debugging.
        res.name += $"Xp:{playerProgress}Rnd{randomSpread}Out{outcome}From{maxHp}";

        // The deck is scaled with the same outcome value as the health.
        res.EnemyDeck = Decks.CardDeck.GetAdequatRandomDeck(cardCount, randomSpread, outcome);


        // Generated fights always use the default enemy prefab.
        res._enemyToPlace = ReferenceHolderAsset.Instance.DefaultEnemy;

        return res;
    }

    #endregion
}
