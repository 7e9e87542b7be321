/*
 * Checks the level flow: the countdown clock, checkpoint counting, failing on time-out, winning
 * with star bands, crash penalties, back and navigation buttons, the level menu, text translation
 * and quitting from the menu. In these tests "frames N 1" takes N seconds off the clock, as the
 * expected texts show, with Level_0 starting at 150, Level_3 at 210 and Level_4 at 230 seconds.
 * Removing a checkpoint's tag counts it as passed, which lets tests set progress without driving.
 */
using System.Globalization;
using StartApp;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : HostScene
{
    [Fact]
    public void LevelPlacesCarCountsCheckpointsAndRunsTheClock()
    {
        // Eleven seconds off 210 leave 199. Once PlayerCar names Car2, the same start spot spawns
        // that car's clone and the preference is kept.
        Run("load Level_3", "frames 11 1");
        Assert.Equal("199", TextOf("gameTime"));
        Assert.Equal("0 / 3", TextOf("parkImage_Text"));
        Assert.Equal(50f, Find("Car(Clone)").transform.position.x);
        PlayerPrefs.SetString("PlayerCar", "Car2");
        Run("load Level_3", "frames 1");
        Assert.Equal(50f, Find("Car2(Clone)").transform.position.x);
        Assert.Equal("Car2", PlayerPrefs.GetString("PlayerCar"));
    }

    [Fact]
    public void ClockStandsStillWhileAnAnimCameraIsActive()
    {
        Run("load Level_0", "frames 1 1");
        // An object tagged AnimCamera holds the clock at 149 through five seconds; one second
        // after it is made inactive, the clock reads 148.
        new GameObject("Intro") { tag = "AnimCamera" };
        Run("frames 5 1");
        Assert.Equal("149", TextOf("gameTime"));
        Run("active Intro false", "frames 1 1");
        Assert.Equal("148", TextOf("gameTime"));
    }

    [Fact]
    public void CheckpointLeavingItsTagCountsAsPassed()
    {
        Run("load Level_3", "frames 1", "tag CheckPoint2 Untagged", "frames 1");
        Assert.Equal("1 / 3", TextOf("parkImage_Text"));
    }

    [Fact]
    public void TimeOutFailsTheLevelAndShowsTheAd()
    {
        // The ad counter is not reset by the base constructor, so it is compared against its value
        // before the test.
        var ads = StartAppWrapper.shown;
        // 150 seconds drain Level_0's clock, failing the level and slowing time to 0.05; two more
        // frames pass before the sensor, parking check and car sound are checked off and one ad
        // counted.
        Run("load Level_0", "frames 150 1");
        Assert.True(Find("LevelFailed").activeSelf);
        Assert.False(Find("LevelUI").activeSelf);
        Assert.Equal(0.05f, Time.timeScale);
        Run("frames 2 1");
        Assert.False(Find("WarningSensor").activeSelf);
        Assert.False(Get<CarParkingControl>("Finish").enabled);
        Assert.Equal(0f, Get<AudioSource>("Car(Clone)").volume);
        Assert.Equal(ads + 1, StartAppWrapper.shown);
    }

    [Fact]
    public void WinSavesStarsAndShowsThePanel()
    {
        // One second, all three checkpoints, then 41 more seconds: 108 left plus 60 is 168 of 210,
        // exactly 80%, inside the two-star band since upper bounds are inclusive.
        Run("load Level_0", "frames 1 1", "tag CheckPoint1 Untagged", "tag CheckPoint2 Untagged", "tag CheckPoint3 Untagged",
            "frames 41 1", "send InitGame GameWin");
        Assert.Equal(2, PlayerPrefs.GetInt("Level_0_StarsCount"));
        Assert.True(Find("LevelCompleted").activeSelf);
        Assert.Equal("Level 0", TextOf("levelText"));
        Assert.Equal("stars2", Get<Image>("Stars").sprite.name);
        Assert.Equal(0.05f, Time.timeScale);
    }

    // Level_0: the maximum is 150 + 3 * 20 = 210; each band's upper bound is inclusive.
    [Theory]
    [InlineData(1, 3, 3)]   // 149 + 60 = 209, above 80%
    [InlineData(24, 0, 1)]  // 126, exactly 60%
    [InlineData(108, 0, 0)] // 42, exactly 20%
    public void StarBands(int seconds, int passed, int stars)
    {
        Run("load Level_0");
        // Checkpoints are untagged before the clock runs, so each adds its 20 to the score.
        for (int i = 1; i <= passed; i++) Run("tag CheckPoint" + i + " Untagged");
        Run("frames " + seconds + " 1", "send InitGame GameWin");
        Assert.Equal(stars, PlayerPrefs.GetInt("Level_0_StarsCount"));
    }

    [Fact]
    public void CrashTakesSecondsOffTheClockNotTheStars()
    {
        // Ten seconds leave 200, the crash takes that to 170 and one more second gives 169; one
        // checkpoint is then passed before winning.
        Run("load Level_3", "frames 10 1", "send InitGame CrashTime 30", "frames 1 1");
        Assert.Equal("169", TextOf("gameTime"));
        Run("tag CheckPoint1 Untagged", "frames 1 1", "send InitGame GameWin");
        Assert.Equal(2, PlayerPrefs.GetInt("Level_3_StarsCount"));
    }

    [Fact]
    public void EscapeOpensTheBackPanelAndItsButtonsAct()
    {
        // Escape brings time near zero; btn_BackNo with argument 1 puts timeScale back to 1, and
        // btn_BackYes returns to mainMenu.
        Run("load Level_2", "frames 1", "key Escape", "frames 1");
        Assert.True(Find("LevelBack").activeSelf);
        Assert.True(Time.timeScale < 0.001f);
        Run("send InitGame btn_BackNo 1");
        Assert.Equal(1f, Time.timeScale);
        Run("send InitGame btn_BackYes");
        Assert.Equal("mainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void ResetReloadsAndNextGoesOnToFreeDriving()
    {
        // Reset reloads Level_4 with a full clock, so one second later it reads 229; Next goes on
        // to Level_5, and from Level_20 to FreeDriving.
        Run("load Level_4", "frames 5 1", "send InitGame btn_ResetLevel", "frames 1 1");
        Assert.Equal("Level_4", Application.loadedLevelName);
        Assert.Equal("229", TextOf("gameTime"));
        Run("send InitGame btn_NextLevel");
        Assert.Equal("Level_5", Application.loadedLevelName);
        Run("load Level_20", "send InitGame btn_NextLevel");
        Assert.Equal("FreeDriving", Application.loadedLevelName);
    }

    [Fact]
    public void MenuLocksLevelsShowsStarsAndOpensUnlockedOnes()
    {
        // The host already sits in mainMenu, so two frames let the menu read three stars saved for
        // Level_1: NextLevel is 1, Level2 stays locked and its button does not leave the menu.
        PlayerPrefs.SetInt("Level_1_StarsCount", 3);
        Run("frames 2");
        Assert.Equal(1, PlayerPrefs.GetInt("NextLevel"));
        Assert.False(Get<Button>("Level2").interactable);
        Assert.Equal("lock", Get<Image>("Level2").sprite.name);
        Assert.Equal("stars3", Find("Level1").transform.GetChild(0).gameObject.GetComponent<Image>().sprite.name);
        Run("send Level2 btn_GoToLevel");
        Assert.Equal("mainMenu", Application.loadedLevelName);
        Run("send Level1 btn_GoToLevel");
        Assert.Equal("Level_1", Application.loadedLevelName);
    }

    [Fact]
    public void TextsAreTranslatedBySystemLanguageInEachScene()
    {
        // The constructor started the host under the invariant culture, so Start runs again after
        // switching to Turkish.
        CultureInfo.CurrentUICulture = new CultureInfo("tr-TR");
        Program.Start();
        Assert.Equal("Seviye Seç", TextOf("Title"));
        Run("load Level_0");
        Assert.Equal("Süre", TextOf("gameTime"));
    }

    [Fact]
    public void TextWithNoTranslationIsKept()
    {
        // OnLevelWasLoaded is sent straight to ReadXML with level 0 instead of loading a scene; a
        // text with no translation keeps its wording.
        Find("Canvas").SetActive(false);
        new GameObject("Note").AddComponent<Text>().text = "No Such Text";
        Run("send ReadXML OnLevelWasLoaded 0");
        Assert.Equal("No Such Text", TextOf("Note"));
    }

    [Fact]
    public void BackShowsTheAdFirstThenQuits()
    {
        // From the menu, the first Escape only shows an ad; the second, after three more frames,
        // sets Application.quitting.
        var ads = StartAppWrapper.shown;
        Run("key Escape", "frames 3");
        Assert.Equal(ads + 1, StartAppWrapper.shown);
        Assert.False(Application.quitting);
        Run("key Escape", "frames 3");
        Assert.True(Application.quitting);
    }
}
