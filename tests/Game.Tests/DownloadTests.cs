using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DownloadTests
{
    /// <summary>
    /// Reads the size label of whatever layer is on top, so it only makes sense while the download
    /// check popup is that layer.
    /// </summary>
    static string SizeShown => Play.Field<Text>(Play.TopLayer, "fileSize").text;

    /// <summary>Title, Start, then the download check's button; the download scene is up.</summary>
    static ResourceDownloadScene ToDownload()
    {
        // Precondition: the title is showing and the cache is not complete, otherwise the diary
        // button leads past the check and the scene assertion fails.
        Play.Call(Play.Live<MainScene>(), "GoDiaryBtn");
        Play.Call(Play.Live<DownloadCheckPopup>(), "DownLoadBtn");
        Assert.Equal("ResourceDownloadScene", Play.Scene);
        return Play.Live<ResourceDownloadScene>();
    }

    /// <summary>
    /// The start button appears only once every bundle has arrived, so the tests use it as the
    /// "download finished" signal.
    /// </summary>
    static bool StartShown(ResourceDownloadScene scene) => Play.Field<Button>(scene, "startBtb").gameObject.activeInHierarchy;

    /// <summary>Points the download server setting at another folder for the test's length.</summary>
    static void WithSource(string folder, Action test)
    {
        // The variable is cleared in `finally` even when the test throws, so a failing test cannot
        // redirect the server for the tests that run after it.
        Environment.SetEnvironmentVariable("GAME_BUNDLE_PATH", folder);
        try { test(); }
        finally { Environment.SetEnvironmentVariable("GAME_BUNDLE_PATH", null); }
    }

    [Fact]
    public void StartWithoutDataAsksToDownloadItsSizeAndExitQuits()
    {
        Play.ToTitle();
        Play.Call(Play.Live<MainScene>(), "GoDiaryBtn");
        Assert.Equal("MainScene", Play.Scene);
        Assert.Equal(LayerType.DOWNLOAD_CHECK, Play.TopLayer.layerType);
        // With nothing cached, the whole download size is offered (the label reads "download size
        // : 55.1MB").
        Assert.Equal("다운로드 크기 : 55.1MB", SizeShown);

        Play.Call(Play.TopLayer, "ExitGame");
        Assert.True(Application.quitRequested);
        Play.NoErrors();
    }

    [Fact]
    public void DownloadAdvancesBundleByBundleThenStartGoesToTheStory()
    {
        Play.ToTitle();
        Play.Call(Play.Live<MainScene>(), "GoDiaryBtn");
        Play.Live<DownloadCheckPopup>().DownLoadBtn();
        // One step lets the scene load before the loop starts recording frames.
        Engine.Step();
        var scene = Play.Live<ResourceDownloadScene>();
        // A fetch takes a frame, so each bundle's step shows for one.
        var seen = new List<(string, float)>();
        // The cap of ten samples ends the loop even if the start button never appears, so a stuck
        // download fails on the assertion below instead of hanging.
        while (!StartShown(scene) && seen.Count < 10)
        {
            Engine.Step();
            seen.Add((Play.Field<Text>(scene, "downloadProgressText").text, Play.Field<Slider>(scene, "progressSlider").value));
        }
        // Four bundles give four samples, and the slider advances by a quarter each time, for
        // example 2 of 4 gives 0.5.
        Assert.Equal(new[] { ("1/4", 0.25f), ("2/4", 0.5f), ("3/4", 0.75f), ("4/4", 1f) }, seen);
        Assert.True(StartShown(scene));
        Assert.False(Play.Field<Slider>(scene, "progressSlider").gameObject.activeSelf);
        // The carousel arrows cannot be tapped until the intro has finished, which is why the test
        // runs on for 17 seconds next.
        Assert.False(Play.Tappable(scene.rightBtn));

        // The carousel's arrows, once the intro has shown all four: right wraps to the first, left back.
        Play.Run(17f);
        Image picture = Play.Field<Image>(scene, "chaImg");
        Assert.Equal("CharacterSketch/b4_0_off", picture.sprite.name);
        // Right from the last picture (b4) wraps around to the first (b1).
        Play.Tap(scene, "rightBtn");
        Assert.Equal("CharacterSketch/b1_0_off", picture.sprite.name);
        Play.Tap(scene, "leftbtn");
        Assert.Equal("CharacterSketch/b4_0_off", picture.sprite.name);

        Play.Call(scene, "StartBtnFunc");
        Assert.Equal("StoryScene", Play.Scene);
    }

    [Fact]
    public void OfflineDownloadAsksForTheNetworkAndRetryReturnsToTheTitle()
    {
        Play.ToTitle();
        Application.internetReachability = NetworkReachability.NotReachable;
        try
        {
            var scene = ToDownload();
            // With no network, the download scene opens an internet check popup instead of
            // fetching anything.
            Assert.Equal(LayerType.INTERNET_CHECK, Play.TopLayer.layerType);
            Play.Back();
            // Back does not close this popup, so the player cannot bypass the network check.
            Assert.Equal(LayerType.INTERNET_CHECK, Play.TopLayer.layerType);

            Play.Call(Play.TopLayer, "Retry");
            // Retrying while still offline keeps the player in the download scene with a
            // connection-failed notice, and the start button stays hidden.
            Assert.Equal("인터넷 연결에 실패했습니다. 다시 시도해주세요.", Play.Field<Text>(NoticePopup.Instance, "message").text);
            Assert.Equal("ResourceDownloadScene", Play.Scene);
            Assert.False(StartShown(scene));

            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            // Once the network is reachable, Retry sends the player back to the title rather than
            // resuming the download.
            Play.Call(Play.Live<InternetCheckPopup>(), "Retry");
            Assert.Equal("MainScene", Play.Scene);
        }
        finally { Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; }
    }

    [Fact]
    public void WithDataStartGoesStraightOnAndTheCacheOutlivesARestart()
    {
        Play.ToTitle();
        ToDownload();
        // Three seconds is long enough for the four bundles to arrive and be written to the cache.
        Play.Run(3f);
        string save = Application.persistentDataPath;

        Play.ToTitle(save);
        Play.Call(Play.Live<MainScene>(), "GoDiaryBtn");
        // With a complete cache, the diary button skips the download check and goes straight to
        // the prologue story.
        Assert.Equal("StoryScene", Play.Scene);

        Play.ToTitle(save);
        // After the prologue is skipped, the same button leads to the diary instead, which shows
        // the cached state also survives a second restart.
        Play.Call(Play.Live<MainScene>(), "SKipPrologueBtn");
        Play.Call(Play.Live<MainScene>(), "GoDiaryBtn");
        Assert.Equal("DiaryScene", Play.Scene);
    }

    [Fact]
    public void StoryAndHisPageArtComeFromTheCachedBundles()
    {
        Play.ToTitle();
        Play.Call(Play.Live<MainScene>(), "SKipPrologueBtn");
        ToDownload();
        Play.Run(3f);
        Play.Call(Play.Live<ResourceDownloadScene>(), "StartBtnFunc");
        Assert.Equal("DiaryScene", Play.Scene);

        // Episode 1 sets background 1 on its first line and shows minicut 3 a few lines on.
        Play.Call(Play.Live<MyPageAnimator>(), "GoToSchoolBtnFunc");
        Play.Run(2f);
        var shown = new HashSet<string>();
        // The loop advances story lines until the minicut appears or the story ends, collecting
        // every background and minicut sprite seen on the way.
        while (Play.Scene == "StoryScene" && !shown.Contains("minicut_3"))
        {
            shown.Add(Play.Field<Image>(Play.Live<Background>(), "backgroundImg").sprite?.name);
            shown.Add(Play.Live<Minicut>().minicutImg.sprite?.name);
            Play.Call(Play.Live<StoryScene>(), "Next");
        }
        Assert.Contains("bg_1", shown);
        Assert.Contains("minicut_3", shown);

        // After the restart, the His page art is still loaded from the cached bundles rather than
        // from a new download.
        Play.ToTitle(Application.persistentDataPath);
        Play.Call(Play.Live<MainScene>(), "GoDiaryBtn");
        Play.Call(Play.Live<MyPageTab>(), "HisPageBtnFunc");
        Play.Run(1f);
        var hisPage = Play.Live<HisPage>();
        Assert.Equal("date1_p5_b1_lock", hisPage.date.image.sprite.name);
        Assert.Equal("ending_p5_b1_lock", hisPage.happyEnding.image.sprite.name);
    }

    [Fact]
    public void PartialCacheOffersOnlyTheMissingBundlesAndLoadsOnlyWhatItHolds()
    {
        Play.ToTitle();
        ToDownload();
        Play.Run(3f);
        string cache = Path.Combine(Application.persistentDataPath, "bundles", "1");
        // Deletes only the background bundle from the cache folder, leaving the other three in
        // place.
        File.Delete(Path.Combine(cache, "background"));

        Play.ToTitle(Application.persistentDataPath);
        Play.Call(Play.Live<MainScene>(), "GoDiaryBtn");
        // Only the missing bundle is offered, so the size falls to 24.6MB, the same size the
        // failing-source test gives for the background bundle.
        Assert.Equal("다운로드 크기 : 24.6MB", SizeShown);
        // Sprites from the deleted bundle are unavailable, while a minicut from a bundle that is
        // still cached loads normally.
        Assert.Null(rBundleManager.Instance.getObject("bg_3", typeof(Sprite)));
        Assert.Equal("minicut_12", rBundleManager.Instance.getObject("minicut_12", typeof(Sprite)).name);

        var scene = ToDownload();
        Play.Run(1f);
        Assert.True(StartShown(scene));
        // Fetching just the one missing bundle still shows the full count of 4/4.
        Assert.Equal("4/4", Play.Field<Text>(scene, "downloadProgressText").text);
        Assert.Equal("bg_3", rBundleManager.Instance.getObject("bg_3", typeof(Sprite)).name);
    }

    [Fact]
    public void AFailedSourceAsksToRetryAndKeepsTheGameUncached()
    {
        // A server whose list names a bundle it does not hold: the first arrives, the second fails.
        string source = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(source);
        // Each list line is a bundle name, a second field and a size. The second entry has no file
        // in the folder, so its fetch fails.
        File.WriteAllText(Path.Combine(source, "bundles.txt"), "minicut 1 11.3\nbackground 1 24.6\n");
        File.WriteAllText(Path.Combine(source, "minicut"), "minicut_{0-99}\n");
        WithSource(source, () =>
        {
            Play.ToTitle();
            var scene = ToDownload();
            Play.Run(3f);
            Assert.False(StartShown(scene));
            // The download stops after the first of the two listed bundles, and the internet check
            // popup comes up.
            Assert.Equal("1/2", Play.Field<Text>(scene, "downloadProgressText").text);
            Play.Call(Assert.IsType<InternetCheckPopup>(Play.TopLayer), "Retry");
            Assert.Equal("MainScene", Play.Scene);

            Play.ToTitle(Application.persistentDataPath);
            Play.Call(Play.Live<MainScene>(), "GoDiaryBtn");
            // The bundle that arrived stays cached, so on relaunch only the failed bundle's 24.6MB
            // is offered.
            Assert.Equal("다운로드 크기 : 24.6MB", SizeShown);
        });

        // No server there at all: nothing counts as cached and nothing arrives.
        WithSource(Path.Combine(source, "missing"), () =>
        {
            Play.ToTitle();
            var scene = ToDownload();
            Play.Run(3f);
            Assert.False(StartShown(scene));
            Assert.Equal(LayerType.INTERNET_CHECK, Play.TopLayer.layerType);
        });
    }
}
