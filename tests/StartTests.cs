using System.IO;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartShowsTheMainMenuWithAProfileSelfTestAndReminders()
    {
        // Runs Game.Start inside Game.Capture and searches its returned text for the profile line.
        var log = Game.Capture(() => Game.Start());

        // Expects a fresh profile with every value zero.
        Assert.Contains("Profile: season 0 level 0 coin 0", log);
        Assert.NotNull(Game.Find("MainMenu(Clone)"));
        Assert.True(File.Exists(OldProfileHelper.ProfilePath));
        // Start must schedule exactly three notifications.
        Assert.Equal(3, Assets.SimpleAndroidNotifications.NotificationManager.Scheduled.Count);
    }
}
