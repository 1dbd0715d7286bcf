/*
 * Drives the loading, briefing and completion screens through simulated time and checks what they
 * change in Preferences, the ad flags and the active scene. The loading test follows LoadingScene
 * into GamePlay. The other two tests start a level with World.StartLevel and call MissionUI and
 * GameManager methods and coroutines directly, reading panels and texts at timed checkpoints.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreensTests
{
    [Fact]
    public void LoadingSetsTheLevelSwapsTheAdsFillsTheSliderThenActivatesGamePlay()
    {
        World.Fresh();
        // Time scale starts at 0 so the test can see the loading screen restore it to 1.
        Time.timeScale = 0f;
        Preferences.Instance.LevelUnlock = 5;
        ZalrefenSdk.Instance.bannerShown = true;
        ZalrefenSdk.Instance.nativeShown = false;
        Host.LoadScene("LoadingScene");
        Slider slider = Object.FindObjectOfType<LoadingScene>().S;
        // By 7.5 s the level has been taken from LevelUnlock, the banner has been swapped for the
        // native ad, and the slider is near 0.5. The slider reaches 1 by 15.1 s, and the scene
        // changes within the following second.
        Host.Run(7.5f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(5, Preferences.Instance.Level);
        Assert.False(ZalrefenSdk.Instance.bannerShown);
        Assert.True(ZalrefenSdk.Instance.nativeShown);
        Assert.InRange(slider.value, 0.45f, 0.55f);
        Host.Run(7.6f);
        Assert.Equal(1f, slider.value);
        Assert.Equal("LoadingScene", Host.ActiveScene);
        Host.Run(1f);
        Assert.Equal("GamePlay", Host.ActiveScene);
        Host.Step();
        // Level 5 is Levels[4], because the level list is zero-based.
        Assert.True(Object.FindObjectOfType<LevelManager>().Levels[4].activeSelf);
        World.NoErrors();
    }

    [Fact]
    public void BriefingOpensAndClosesItsPageAndDialogShowsEachLineInTurn()
    {
        World.StartLevel(3);
        MissionUI mui = Object.FindObjectOfType<MissionUI>();
        mui.btnCloseBriefing();
        Assert.False(mui.briefingPanel.activeSelf);
        mui.currentPage = 2;
        mui.btnOpenBriefing();
        Assert.True(mui.briefingPanel.activeSelf);
        Assert.Equal("Field 2, page 2", mui.briefingText.text);
        mui.StartCoroutine(mui.delayset(4, 5, 1f));
        mui.StartCoroutine(mui.btnOpenDialog(0.5f, 1, 3, 1f));
        // The checkpoints fall at 0.4, 0.6, 1.1, 1.6, 2.6 and 3.6 s. The dialog stays closed until
        // its delay, and the page and field switch between 0.6 and 1.1 s. Each dialog line then
        // shows in turn, and the panel closes after the last one.
        Host.Run(0.4f);
        Assert.False(mui.dialogPanel.activeSelf);
        Host.Run(0.2f);
        Assert.Equal("Field 2, page 2", mui.briefingText.text);
        Host.Run(0.5f);
        Assert.Equal("Field 5, page 4", mui.briefingText.text);
        Assert.Equal(4, mui.currentPage);
        Assert.Equal(5, mui.field);
        Assert.Equal("Dialog 1, line 0", mui.dialogText.text);
        Host.Run(0.5f);
        Assert.Equal("Dialog 1, line 1", mui.dialogText.text);
        Host.Run(1f);
        Assert.Equal("Dialog 1, line 2", mui.dialogText.text);
        Assert.True(mui.dialogPanel.activeSelf);
        Host.Run(1f);
        Assert.False(mui.dialogPanel.activeSelf);
        World.NoErrors();
    }

    [Fact]
    public void CoinsCountUnscaledThenTheNextLevelUnlocksNeverLowerNorPastTheLastAndPleaseWaitShowsForItsDelay()
    {
        World.StartLevel(4);
        GameManager gm = Object.FindObjectOfType<GameManager>();
        Text coins = Object.FindObjectOfType<SwitchControl>().coinText;
        // With time scale 0 the count still climbs, so it runs on unscaled time. Going from 100 to
        // 300, it is near the midpoint of 200 after one second and finished by 2.1 s.
        Time.timeScale = 0f;
        gm.coinvalueset(100, 300);
        gm.coinStart();
        Host.Run(1f);
        Assert.InRange(int.Parse(coins.text), 190, 210);
        Assert.False(gm.levelCompleteScreen.activeSelf);
        Assert.Equal(1, Preferences.Instance.LevelUnlock);
        Host.Run(1.1f);
        Assert.Equal("300", coins.text);
        Assert.True(gm.levelCompleteScreen.activeSelf);
        // Finishing level 4 unlocks level 5, the level plus one. A second completion, or an unlock
        // that is already higher (9), leaves the value unchanged.
        Assert.Equal(5, Preferences.Instance.LevelUnlock);
        gm.LevelComplete();
        Assert.Equal(5, Preferences.Instance.LevelUnlock);
        Preferences.Instance.LevelUnlock = 9;
        gm.LevelComplete();
        Assert.Equal(9, Preferences.Instance.LevelUnlock);
        // The last level unlocks nothing past LevelManager's levels, so the next start plays it again.
        Preferences.Instance.Level = 30;
        Preferences.Instance.LevelUnlock = 30;
        gm.LevelComplete();
        Assert.Equal(30, Preferences.Instance.LevelUnlock);
        Host.LoadScene("LoadingScene");
        Assert.True(Host.RunUntil(() => Host.ActiveScene == "GamePlay", 20f));
        Host.Step();
        // Level 30 is Levels[29], the last entry, and loading after its completion plays it again.
        Assert.True(Object.FindObjectOfType<LevelManager>().Levels[29].activeSelf);
        World.NoErrors();
        // The GameManager is looked up again so the please-wait check runs on the one in the
        // reloaded GamePlay scene.
        gm = Object.FindObjectOfType<GameManager>();
        Time.timeScale = 1f;
        gm.delayPW = 1.5f;
        gm.pleaseWait();
        // With delayPW at 1.5 the screen is still showing at 1.4 s and gone by 1.6 s.
        Host.Run(1.4f);
        Assert.True(gm.pleaseWaitScreen.activeSelf);
        Host.Run(0.2f);
        Assert.False(gm.pleaseWaitScreen.activeSelf);
        World.NoErrors();
    }
}
