/*
 * Builds a level under this object's transform as a chain of platforms linked through Next, each
 * placed at the end of the previous one and turned sideways. Fights are dequeued in order from the
 * level data onto the platforms that host one. Generate clears existing children before building.
 * The coroutine instead builds ten levels in a row, granting XP after each, one second apart.
 */
using System.Collections.Generic;
using System.Collections;

using UnityEngine;

public class EnvironmentGenerator : Dependency<GameManager>
{
    [SerializeField]
    private ScoreManager _score = null;

    private Transform _transform;

    void Awake()
    {
        _transform = transform;
    }

    private LevelEnvironmentData _levelToGenerate;

    public LevelEnvironmentData LevelToGenerate { get => _levelToGenerate; set => _levelToGenerate = value; }


    public IEnumerator generateLotLevel()
    {
        LevelManagerNoScene levels=FindObjectOfType<LevelManagerNoScene>();
        PlayerController p = Singleton<GameManager>.Instance.Player;
        UserPersistentData userData = FindObjectOfType<UserPersistentData>();
        for (int i = 0; i < 10; i++)
        {
            _levelToGenerate = levels.CreateNewLevel(p, "");

            GenerateLevel();



            // Shifting the children back by 200 and then the parent forward by 200 leaves built
            // platforms where they are, while the next level spawns 200 units further right.
            for (int k = 0; k < transform.childCount; k++)
            {
                transform.GetChild(k).position -= Vector3.right * 200;
            }

            p.GainXp(userData);

            this.transform.position += Vector3.right * 200;

            Debug.Log(userData.normalizedXProgress.ToString() + " xp prog");
            yield return new WaitForSeconds(1);

        }
    }

    public void Generate()
    {
        WipeCurrentLevel();

        GenerateLevel();
    }

    private void GenerateLevel()
    {
        Platform spawnPlatform = Instantiate<Platform>(_levelToGenerate.PlatformPrefab(0), _transform.position, Quaternion.identity, _transform);
        int averageCollectible = _levelToGenerate.NbOfCardsPerLane;
        spawnPlatform.SpawnCollectibles(3, 4);
        Singleton<GameManager>.Instance.Player.Movement.Turn(spawnPlatform);
        Direction direction = Direction.CENTER;
        Platform previous = spawnPlatform;
        var listForCopy = _levelToGenerate.Copy();
        var fightQueue = new Queue<FightData>(_levelToGenerate.Fights);
        // imax is TotalNbOfPlatform plus one. The final platform must host a fight whose enemy is
        // a BossFightController, since it is cast to that type to receive the score.
        for (int i = 0, imax = _levelToGenerate.TotalNbOfPlatform + 1; i < imax; i++)
        {
            Vector3 nextPos = previous.transform.position + previous.transform.forward * previous.Size.z;
            // Even steps pick -1 or +1 at random and each odd step negates it, so platforms turn
            // one way and then back in pairs.
            direction = (Direction)((i % 2 == 0) ? RandomSignedOne() : -(int)direction);
            previous.Collider.transform.eulerAngles *= (float)direction;
            nextPos += (direction != Direction.RIGHT ? previous.transform.right : previous.transform.forward) * previous.Size.x;
            Quaternion rot = Quaternion.LookRotation((int)direction * previous.transform.right);
            Platform platform = InstantiatePlatform(nextPos, listForCopy, fightQueue, imax, i, rot);

            if (!platform.HasFight)
                platform.SpawnCollectibles(averageCollectible);
            previous.Next = platform;
            previous = platform;
        }
        previous.SpawnCollectibles(3);
        ((previous.FightOnThisPlatform.Enemy) as BossFightController).Score = _score;
    }
    private Platform InstantiatePlatform(Vector3 nextPos, List<LevelEnvironmentData.Wrapper> copy, Queue<FightData> fightQueue, int imax, int i, Quaternion rot)
    {

        // imax - i - 1 is how many platforms remain after this one; fightQueue needs an entry for
        // each fight platform or Dequeue throws.
        Platform newPlatform = Instantiate(_levelToGenerate.GetRandomPlatform(copy, imax - i - 1), nextPos, rot, _transform);
        newPlatform.gameObject.name += i.ToString();
        if (newPlatform.HasFight)
        {
            newPlatform.FightOnThisPlatform.Data = fightQueue.Dequeue();
            newPlatform.FightOnThisPlatform.ValidateFightData();
        }
        return newPlatform;
    }

    private void WipeCurrentLevel()
    {
        // Unity defers Destroy to the end of the frame, so old children still exist while the new
        // level is built.
        foreach (Transform child in _transform)
            Destroy(child.gameObject);
    }

    static int RandomSignedOne() => 2 * Random.Range(0, 2) - 1;
}
