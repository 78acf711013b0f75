/*
 * Checks level progression. Ten generated levels raise XP, the XP level and the player's maximum
 * health, and later levels hold more platforms and fights. The static weighting helpers must
 * return set values. A level's platform and fight lists keep the counts they were given, and draws
 * from a copy leave the level itself unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void TenLevelsRaiseTheXpAndTheMaxHealth()
    {
        // Running the level generator for 10.5 seconds yields 400 XP, XP level 2 and a maximum
        // health of 70, which the player's bar shows.
        _scene.Environment.StartCoroutine(_scene.Environment.generateLotLevel());
        Program.Wait(10.5f);

        Assert.Equal(400, _scene.UserData.Xp);
        Assert.Equal(2, _scene.UserData.XpLevel);
        Assert.Equal(70, PlayerFighter.MaxHealth);
        Assert.Equal("70", _scene.PlayerBar.text);
    }

    [Fact]
    public void LaterLevelsHoldMorePlatformsAndDifficultyWeighsTheFights()
    {
        _scene.Levels.NextLevel(Player);
        Assert.Equal(3, _scene.Levels.CurrentLevel.TotalNbOfPlatform);
        // Ten level changes in all bring 9 platforms and 4 fights.
        for (int i = 0; i < 9; i++)
        {
            _scene.Levels.NextLevel(Player);
        }
        Assert.Equal(9, _scene.Levels.CurrentLevel.TotalNbOfPlatform);
        Assert.Equal(4, _scene.Levels.CurrentLevel.Fights.Count);

        Assert.Equal(10f, LevelManagerNoScene.PonderateFactors(1f, 0f, 0.75f, 40));
        Assert.Equal(30f, LevelManagerNoScene.PonderateFactors(0.5f, 1f, 0.75f, 60));
        // Fifty spread draws for 0.25 and 40 must all lie within plus or minus 10.
        Assert.All(Enumerable.Range(0, 50).Select(i => LevelManagerNoScene.GetUnormalizedSpread(0.25f, 40)), s => Assert.InRange(s, -10f, 10f));
    }

    [Fact]
    public void LevelDataKeepsItsCounts()
    {
        LevelEnvironmentData level = ScriptableObject.CreateInstance<LevelEnvironmentData>();
        level.InitPlatforms();
        Assert.Equal(new[] { 5, 5, 0 }, level.Copy().Select(w => w.Number));

        FightData fight = ScriptableObject.CreateInstance<FightData>();
        // Three fights with the wall flag set give wall, fight, wall. Starting from five existing
        // fights, a count of 2 gives fight, then wall.
        level.InitFights(true, fight, 3);
        Assert.Equal(new[] { ReferenceHolderAsset.Instance.WallFight, fight, ReferenceHolderAsset.Instance.WallFight }, level.Fights);
        level.Fights = Enumerable.Repeat(fight, 5).ToList();
        level.InitFights(true, fight, 2);
        Assert.Equal(new[] { fight, ReferenceHolderAsset.Instance.WallFight }, level.Fights);

        List<LevelEnvironmentData.Wrapper> copy = level.Copy();
        // Eleven draws, with remaining counts from 10 down to 0, take five of each of the first
        // two prefabs and then the third, whose count is 0. The level's own first count stays 5.
        List<Platform> drawn = Enumerable.Range(0, 11).Select(i => level.GetRandomPlatform(copy, 10 - i)).ToList();
        List<Platform> prefabs = ReferenceHolderAsset.Instance.PlatformsPrefabs;
        Assert.Equal(5, drawn.Count(p => p == prefabs[0]));
        Assert.Equal(5, drawn.Count(p => p == prefabs[1]));
        Assert.Equal(prefabs[2], drawn.Last());
        Assert.Equal(5, level.Copy()[0].Number);
    }
}
