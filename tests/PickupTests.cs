/*
 * Tests the pickups of level 0 and the victory flow. The player walks or is placed onto keys, the
 * heart, power-ups and the portal. The tests then read the key text and its color, the health bar
 * color, GameController fields and the stored best key counts.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PickupTests : Play
{
    /// <summary>
    /// Both helpers look the object up again on every use, so they stay valid after a scene reload.
    /// </summary>
    static TextMeshProUGUI KeyText => Named("AncientKeyText").GetComponent<TextMeshProUGUI>();
    static GameController Gc => Find<GameController>();

    /// <summary>Walks right until the player has passed x.</summary>
    static void WalkTo(float x)
    {
        // Right stays held until x is passed; there is no frame limit, so a blocked player hangs
        // the test.
        Run("hold Horizontal 1");
        while (Player.transform.position.x < x) Run("wait");
        Run("hold Horizontal 0");
    }

    [Fact]
    public void KeysCountUpAndTheThirdOpensThePortal()
    {
        Level(0);
        WalkTo(3);
        Run("wait");
        Assert.Equal("1/5", KeyText.text);
        Assert.Contains("[audio] one-shot PickUpAncientKeys", Said());
        // After two keys the text is not yet green and the portal is still shut; the third key
        // turns the text (0, 0.6, 0) and opens the portal.
        WalkTo(5);
        Run("wait");
        Assert.NotEqual(new Color(0f, 0.6f, 0f), KeyText.color);
        Assert.False(Named("Portal").GetComponent<Animator>().GetBool("OpenPortal"));
        WalkTo(7);
        Run("wait 2");
        Assert.Equal("3/5", KeyText.text);
        Assert.Equal(new Color(0f, 0.6f, 0f), KeyText.color);
        Assert.True(Named("Portal").GetComponent<Animator>().GetBool("OpenPortal"));
        Assert.Null(Named("AncientKey3"));
    }

    [Fact]
    public void TheHeartHealsUpToTheMaximumWithAGreenFlash()
    {
        Level(0);
        // After 10 damage the heart restores health to 100 and not beyond, with a green bar flash
        // that is red again 45 frames later; healing a further 25 leaves the slider at 100.
        Gc.AttackPlayer(10);
        Put(13);
        Run("wait");
        Assert.Equal(100, Health);
        Assert.Equal(new Color(0.34f, 0.91f, .29f), Gc.healthBarSprite.color);
        Assert.Contains("[audio] one-shot PickUpHealingHearts", Said());
        Run("wait 45");
        Assert.Equal(Color.red, Gc.healthBarSprite.color);
        Gc.HealPlayer(25);
        Assert.Equal(100, Named("HealthBar").GetComponent<Slider>().value);
    }

    [Fact]
    public void TheHeartDoesNotHealADeadPlayer()
    {
        Level(0);
        // At zero health the heart is still consumed, but health stays at 0.
        Gc.AttackPlayer(100);
        Put(13);
        Run("wait");
        Assert.Null(Named("HealingHeart"));
        Assert.Equal(0, Health);
    }

    [Fact]
    public void APowerUpPickupStoresItsKindAndShowsItsIcon()
    {
        Level(0);
        // The pickup at 17 shows the aegis icon; the one at 15 replaces it with the strike icon,
        // so only one power-up is held at a time.
        Put(17);
        Run("wait");
        Assert.NotNull(Named("CelestialAegisIcon"));
        Assert.Null(Named("LethalStrikeIcon"));
        Assert.True(Find<PowerUp>().hasPowerUp);
        Assert.Contains("[audio] one-shot PickUpPowerUps", Said());
        Put(15);
        Run("wait");
        Assert.NotNull(Named("LethalStrikeIcon"));
        Assert.Null(Named("CelestialAegisIcon"));
    }

    [Fact]
    public void LethalStrikeDoublesTheDamageForTenSeconds()
    {
        Level(0);
        Put(15);
        // Damage doubles from 25 to 50 and the countdown starts at 9. After 498 frames it reads 0
        // and damage is still 50, and 2 frames later damage is back to 25 with the text off,
        // matching the ten seconds.
        Run("wait", "press UsePowerUp", "wait");
        Assert.Equal(50, Gc.playerDamage);
        Assert.Null(Named("LethalStrikeIcon"));
        Assert.Equal("9", Named("PowerUp").GetComponent<TextMeshProUGUI>().text);
        Assert.Contains("[audio] one-shot ActivatePowerUps", Said());
        Run("wait 498");
        Assert.Equal(50, Gc.playerDamage);
        Assert.Equal("0", Named("PowerUp").GetComponent<TextMeshProUGUI>().text);
        Run("wait 2");
        Assert.Equal(25, Gc.playerDamage);
        Assert.False(Named("PowerUp").GetComponent<TextMeshProUGUI>().enabled);
        Assert.Contains("[audio] one-shot DeactivatePowerUps", Said());
    }

    [Fact]
    public void CelestialAegisBlocksDamageForEightSeconds()
    {
        Level(0);
        Put(17);
        Run("wait", "press UsePowerUp", "wait");
        // During the aegis a hit of 30 leaves health at 100 and tints the bar. After 400 frames
        // the bar is red again and the same hit leaves 70.
        Gc.AttackPlayer(30);
        Assert.Equal(100, Health);
        Assert.Equal(new Color(0.09f, 0.43f, 0.45f), Gc.healthBarSprite.color);
        Run("wait 400");
        Assert.Equal(Color.red, Gc.healthBarSprite.color);
        Gc.AttackPlayer(30);
        Assert.Equal(70, Health);
    }

    [Fact]
    public void TurboThrustDoublesTheFireRateForTenSeconds()
    {
        Level(0);
        Put(19);
        Run("wait", "press UsePowerUp", "wait");
        // The fire rate goes from 2 to 4 and is back at 2 after 500 frames.
        Assert.Equal(4, Find<Bow>().fireRate);
        Run("wait 500");
        Assert.Equal(2, Find<Bow>().fireRate);
    }

    [Fact]
    public void UsePowerUpWithNoneStoredStartsNothing()
    {
        Level(0);
        Said();
        // With nothing stored, the key leaves damage at 25 and prints no activation sound.
        Run("press UsePowerUp", "wait");
        Assert.Equal(25, Gc.playerDamage);
        Assert.DoesNotContain("ActivatePowerUps", Said());
    }

    [Fact]
    public void ThePortalWinsWithThreeKeysOrMore()
    {
        Level(0);
        // At 90 with no keys the portal does nothing. After walking to 12 and collecting all five
        // keys on the way, it wins: the player is removed, the menu shows its stars, time stops
        // and 5 is recorded for level 0.
        Put(90);
        Run("wait");
        Assert.False(Gc.win);
        Assert.NotNull(Player);
        Put(0);
        WalkTo(12);
        Put(90);
        Run("wait");
        Assert.True(Gc.win);
        Assert.Null(Player);
        Assert.NotNull(Named("VictoryMenu"));
        Assert.NotNull(Named("Star2"));
        Assert.NotNull(Named("Star3"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(5, MainMenu.maxKeysCollectedArray[0]);
        Assert.Contains("[audio] one-shot VictoryTheme", Said());
    }

    [Fact]
    public void StarsFollowTheKeyCountAndTheBestCountIsKept()
    {
        Level(1);
        // The best count for level 1 is set to 4 first. A win with 3 keys keeps that 4 and shows
        // no second star; after a retry, a win with 4 keys shows star 2 but not star 3.
        MainMenu.maxKeysCollectedArray[1] = 4;
        for (int i = 0; i < 3; i++) Gc.CollectAncientKey();
        Gc.Victory();
        Assert.Null(Named("Star2"));
        Assert.Equal(4, MainMenu.maxKeysCollectedArray[1]);
        Run("click RetryLevel", "wait 2");
        Assert.Equal("Level1", Scene);
        Assert.Equal(1f, Time.timeScale);
        for (int i = 0; i < 4; i++) Gc.CollectAncientKey();
        Gc.Victory();
        Assert.NotNull(Named("Star2"));
        Assert.Null(Named("Star3"));
    }

    [Fact]
    public void VictoryMenuLoadsTheNextLevelButNoneAfterTheLast()
    {
        Level(0);
        // Victory in level 0 leads on to level 1; from level 2 the same button leaves level 2
        // loaded, as no level follows it.
        Gc.Victory();
        Run("click LoadNextLevel", "wait 2");
        Assert.Equal("Level1", Scene);
        Assert.Equal(1f, Time.timeScale);
        Run("click LoadMainMenu", "wait 2", "click LoadLevel2", "wait 2");
        Gc.Victory();
        Run("click LoadNextLevel", "wait 2");
        Assert.Equal("Level2", Scene);
        Run("click LoadMainMenu", "wait 2");
        Assert.Equal("MainMenu", Scene);
    }
}
