/*
 * Tests the game's start-up path through the Play helper: the privacy consent screen, the intro,
 * and the first and later visits to the title. Each test checks the scene name, the clip on the
 * sound manager's bgmSource, the ads recorded in Day7ADLib.shown and the quit request.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BootTests
{
    /// <summary>
    /// Reads the private bgmSource field by name; the ?. gives null while no clip is set.
    /// </summary>
    static string Bgm => Play.Field<AudioSource>(SoundManager.Instance, "bgmSource").clip?.name;

    [Fact]
    public void AgreeingToPrivacyStartsTheIntro()
    {
        Play.Launch();
        var permission = Play.Live<PermissionScene>();
        Assert.Equal("PermissionScene", Play.Scene);

        Play.Tap(permission, "gameStartBtn");
        // Start does nothing while the agree toggle is still off.
        Assert.Equal("PermissionScene", Play.Scene);
        Play.Call(permission, "OpenPermissionURL");
        Assert.Equal(DevInfo.PermissionURL, Application.openedURLs.Single());

        Play.Tap(permission, "agreeToggle");
        Play.Tap(permission, "gameStartBtn");
        Assert.True(UserData.AgreePrivacy);
        Assert.Equal("IntroScene", Play.Scene);
        Assert.Equal("Sound/BGM/1", Bgm);

        // A second launch over the same save folder goes straight to the intro, because the
        // agreement was stored.
        Play.Launch(Application.persistentDataPath);
        Assert.Equal("IntroScene", Play.Scene);
    }

    [Fact]
    public void BackOnThePrivacyScreenQuits()
    {
        Play.Launch();
        Play.Back();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void IntroPlaysItsSoundThenGoesToTheTitle()
    {
        Play.Launch();
        var permission = Play.Live<PermissionScene>();
        Play.Tap(permission, "agreeToggle");
        Play.Tap(permission, "gameStartBtn");

        Play.Call(Play.Live<IntroScene>(), "PictureSoundPlay");
        Assert.Equal("Sound/SFX/4", AudioSource.oneShots.Last());
        Play.Call(Play.Live<IntroScene>(), "ChangeMainScene");
        Assert.Equal("MainScene", Play.Scene);
    }

    [Fact]
    public void FirstTitleVisitOpensTheDailyEventAndBackEndsTheScene()
    {
        Play.ToTitle();
        var main = Play.Live<MainScene>();

        Assert.False(UserData.SetUpFirstPlay);
        Assert.True(UserData.FirstStart);
        Assert.Equal("Sound/BGM/1", Bgm);
        Assert.True(Singleton<EpisodeManager>.Instance.GetEpisodeClear((int)EPISODE.SpinOff_1, CharacterType.Boy_5));
        Assert.NotEqual(0f, Play.Field<GameObject>(main, "bg").transform.localPosition.x);
        Assert.NotEqual(0f, Play.Field<GameObject>(main, "flower_1").transform.localEulerAngles.z);
        Assert.Equal(LayerType.DAILYEVENT, Play.TopLayer.layerType);

        // The first Back only closes the daily event, with no end ad yet; the end ad and the quit
        // request come with the second Back.
        Play.Back();
        Assert.Null(Play.TopLayer);
        Assert.DoesNotContain("ShowADEnd", Day7ADLib.shown);
        Play.Back();
        Assert.Contains("ShowADEnd", Day7ADLib.shown);
        Assert.True(Application.quitRequested);
        Play.NoErrors();
    }

    [Fact]
    public void LaterLaunchShowsTheFrontAdOnce()
    {
        // A new folder makes the first launch a first run, so no front ad shows then. The second
        // launch over that folder shows the front ad exactly once.
        string save = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests", System.Guid.NewGuid().ToString("N"));
        Play.ToTitle(save);
        Assert.DoesNotContain("ShowADFront", Day7ADLib.shown);

        Play.ToTitle(save);
        Assert.Single(Day7ADLib.shown, "ShowADFront");
    }
}
