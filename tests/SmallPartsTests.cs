/*
 * Tests three small pieces of a built game scene: the six-digit score text, the player health bar
 * after damage, healing and a max health change, and a random fight's enemy placement and model
 * choice.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SmallPartsTests : GameTest
{
    [Fact]
    public void TheScoreShowsSixDigitsCappedAt999999()
    {
        ScoreManager score = _scene.GameManager.Score;
        // 42 is padded with zeros to six digits; past the cap the text stops at 999999 while the
        // stored score keeps the full value.
        score.CurrentScore = 42;
        Assert.Equal("000042", _scene.Score.text);
        score.CurrentScore = 1234567;
        Assert.Equal("999999", _scene.Score.text);
        Assert.Equal(1234567, score.CurrentScore);
    }

    [Fact]
    public void TheHealthBarShowsHealthAfterDamageHealingAndAMaxHealthChange()
    {
        _scene.GameManager.ShowFightUI();
        PlayerFighter.TakeDamage(12, PlayerFighter);
        Assert.Equal("38", _scene.PlayerBar.text);
        // The fill is read only after half a second has passed; 38 of a 50 maximum gives 0.76,
        // checked to three places.
        Program.Wait(0.5f);
        UnityEngine.UI.Image fill = _scene.PlayerBar.transform.parent.GetChild(1).GetComponent<UnityEngine.UI.Image>();
        Assert.Equal(0.76f, fill.fillAmount, 3);

        PlayerFighter.HealDamage(20, PlayerFighter);
        // 38 + 20 would be 58, so the text shows healing stopped at the maximum of 50.
        Assert.Equal("50", _scene.PlayerBar.text);
        PlayerFighter.MaxHealth = 60;
        PlayerFighter.TakeDamage(5, PlayerFighter);
        // 55 is 60 - 5, so health is expected to follow the raised maximum rather than stay at 50.
        Assert.Equal("55", _scene.PlayerBar.text);
    }

    [Fact]
    public void ARandomFightPlacesItsEnemyWithARandomModel()
    {
        FightScript fight = Platforms.First(p => p.HasFight).FightOnThisPlatform;
        fight.ValidateFightDataWithRandomness();
        Host.Frame(Program.STEP);

        Transform enemyPos = fight.Enemy.transform.parent;
        // The enemy's parent holds only this enemy; among its children named Model, the first
        // stays off and exactly one is on.
        Assert.Equal(1, enemyPos.childCount);
        GameObject[] models = fight.Enemy.transform.Cast<Transform>().Where(t => t.name.StartsWith("Model")).Select(t => t.gameObject).ToArray();
        Assert.False(models[0].activeSelf);
        Assert.Single(models, m => m.activeSelf);

        fight.ValidateFightData();
        Assert.Equal(1, fight.Enemy.MaxHealth);
    }
}
