/*
 * Checks the main menu, the audio manager and the pause menu. Tests click named handlers and press
 * keys through the harness, then read the scene name, which objects exist, Time.timeScale and the
 * printed audio and mixer lines. Each test begins in the main menu because the base class restarts
 * the program first.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void MainMenuPlaysItsMusicLoadsTheLevelsAndQuits()
    {
        Assert.Equal("MainMenu", Scene);
        Assert.Contains("[audio] play MainMenu", Said());
        // Each level is loaded and then left again, so the next load starts from the main menu;
        // wait 2 lets the scene switch finish.
        foreach (int n in new[] { 0, 1, 2 })
        {
            Level(n);
            Assert.Equal("Level" + n, Scene);
            Run("click LoadMainMenu", "wait 2");
        }
        Run("click QuitGame");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void AchievementStarShowsOnlyForFifteenKeys()
    {
        Run("wait");
        Assert.Null(Named("AchievementStar"));
        // Key counts of 5, 5 and 4 sum to 14 and show no star, while 5, 5 and 5 reach fifteen and
        // show it; the menu is reloaded each time so it reads the array again.
        MainMenu.maxKeysCollectedArray = new[] { 5, 5, 4 };
        Level(0);
        Run("click LoadMainMenu", "wait 2");
        Assert.Null(Named("AchievementStar"));
        MainMenu.maxKeysCollectedArray = new[] { 5, 5, 5 };
        Level(0);
        Run("click LoadMainMenu", "wait 2");
        Assert.NotNull(Named("AchievementStar"));
    }

    [Fact]
    public void VolumesAreSetInDecibelsAndRestoredAtTheNextStart()
    {
        // A slider value v maps to 20·log10(v) decibels, so 0.1 gives −20 dB and 0.01 gives −40
        // dB.
        Run("click SetBackgroundMusicVolume 0.1", "click SetSoundEffectVolume 0.01");
        string said = Said();
        Assert.Contains("[mixer] BackgroundMusic = -20.00 dB", said);
        Assert.Contains("[mixer] SoundEffect = -40.00 dB", said);
        // A restart reads back this test's preferences file, so the sliders return at 0.1 and 0.01
        // and the mixer is set again after a frame.
        Program.Start();
        Assert.Equal(0.1f, Named("MusicSlider").GetComponent<Slider>().value);
        Assert.Equal(0.01f, Named("EffectsSlider").GetComponent<Slider>().value);
        Run("wait");
        Assert.Contains("[mixer] SoundEffect = -40.00 dB", Said());
        Run("click SetFullscreen true");
        Assert.True(Screen.fullScreen);
    }

    [Fact]
    public void ButtonsPlayHoverAndClick()
    {
        Run("click PlayHoverSound", "click PlayClickSound");
        string said = Said();
        Assert.Contains("[audio] one-shot HoverButton", said);
        Assert.Contains("[audio] one-shot ClickButton", said);
    }

    [Fact]
    public void EachSceneHasItsMusicFromOneAudioManager()
    {
        // The instance created in the menu must survive two level loads and remain the only active
        // AudioManager object.
        AudioManager first = AudioManager.instance;
        Level(0);
        Assert.Contains("[audio] play FantasyForest", Said());
        Run("click LoadMainMenu", "wait 2");
        Level(2);
        Assert.Contains("[audio] play DarkForest", Said());
        Assert.Same(first, AudioManager.instance);
        Assert.Single(Engine.Active(), go => go.name == "AudioManager");
    }

    [Fact]
    public void AnUnknownSoundOnlyWarns()
    {
        // This first call skips earlier output. Then an unknown name must print a warning and no
        // audio line for either method.
        Said();
        AudioManager.instance.PlaySoundEffect("Nothing");
        AudioManager.instance.PlayBackgroundMusic("Nothing");
        string said = Said();
        Assert.Contains("Warning: Sound: Nothing not found!", said);
        Assert.DoesNotContain("[audio]", said);
    }

    [Fact]
    public void EscapePausesAndResumesWithTheMusic()
    {
        Level(1);
        Run("press Escape", "wait 2");
        Assert.NotNull(Named("PausePanel"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("[audio] pause FantasyForest", Said());
        // With timeScale at 0, holding right for 10 frames must leave x unchanged.
        float x = Player.transform.position.x;
        Run("hold Horizontal 1", "wait 10");
        Assert.Equal(x, Player.transform.position.x);
        Run("press Escape", "wait 2");
        Assert.Null(Named("PausePanel"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("[audio] resume FantasyForest", Said());
    }

    [Fact]
    public void EscapeIsIgnoredWhenDeadOrWon()
    {
        Level(0);
        // Each flag is set directly, and reset before the next case, to show Escape does not pause
        // a won game or a dead player.
        Find<GameController>().win = true;
        Run("press Escape", "wait");
        Assert.False(PauseMenu.gameIsPaused);
        Find<GameController>().win = false;
        Find<PlayerMovement>().isDead = true;
        Run("press Escape", "wait");
        Assert.False(PauseMenu.gameIsPaused);
    }

    [Fact]
    public void PauseMenuRestartsTheLevelOrGoesToTheMainMenu()
    {
        Level(0);
        // The player walks right for 60 frames before the restart, so x back at 0 and no keys show
        // the level was reloaded; timeScale also returns to 1 from the pause.
        Run("hold Horizontal 1", "wait 60", "hold Horizontal 0", "press Escape", "wait", "click RestartGame", "wait 2");
        Assert.Equal("Level0", Scene);
        Assert.Equal(0, GameController.keysCollected);
        Assert.Equal(0f, Player.transform.position.x);
        Assert.Equal(1f, Time.timeScale);
        Run("press Escape", "wait", "click LoadMainMenu", "wait 2");
        Assert.Equal("MainMenu", Scene);
        // Leaving through the main menu button must clear the static paused flag.
        Assert.False(PauseMenu.gameIsPaused);
    }
}
