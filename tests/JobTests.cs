// One test a job of ../shared/JOBS.md, then the rules the jobs rest on.
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    [Fact]
    public void InterstitialIsRequestedWhenNoneIsReadyElseShownAndPreloaded()
    {
        AdMobAndroid.InterstitialReady = false;
        int shown = AdMobAndroid.InterstitialsShown;
        ManagerAds.ShowAdmobFull();
        Assert.Equal(shown, AdMobAndroid.InterstitialsShown);
        Assert.True(AdMobAndroid.InterstitialReady);
        ManagerAds.ShowAdmobFull();
        Assert.Equal(shown + 1, AdMobAndroid.InterstitialsShown);
        Assert.True(AdMobAndroid.InterstitialReady);
    }
}
