using UnityEngine;
using Xunit;

public class BootTests
{
    [Fact]
    public void AgreeingToPrivacyStartsTheIntro()
    {
        Play.Launch();
        var permission = Play.Live<PermissionScene>();
        Assert.Equal("PermissionScene", Play.Scene);

        Play.Tap(permission, "gameStartBtn");
        Assert.Equal("PermissionScene", Play.Scene);

        Play.Tap(permission, "agreeToggle");
        Play.Tap(permission, "gameStartBtn");
        Assert.True(UserData.AgreePrivacy);
        Assert.Equal("IntroScene", Play.Scene);
    }
}
