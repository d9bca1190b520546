using UnityEngine;
using Xunit;

public class AdsTests
{
    [Fact]
    public void InterstitialsComeOnEverySecondCallWithAVideoAtTheEighth()
    {
        Game.Fresh();
        new GameObject("PelroVex").AddComponent<PelroVex>();
        EngineHost.Step();
        Game.Printed();
        for (int call = 1; call <= 8; call++)
        {
            PelroVex.ShowInterstitial();
            string printed = Game.Printed();
            bool interstitial = printed.Contains("Interstitial Listener | adState: show");
            Assert.Equal(call == 2 || call == 4 || call == 6, interstitial);
            Assert.Equal(call == 8, printed.Contains("Video Listener | adState: show"));
            Assert.Equal(1f, Time.timeScale);
        }
    }
}
