using UnityEngine;
using Xunit;

[Collection("Engine")]
public class RivalTests
{
    [Fact]
    public void ARivalShowsAtItsMarkerAndCaughtUpIsKnockedAwayGivingItsCoins()
    {
        PlayerControl player = Level.Play(1);
        Assert.True(Level.Until(() => PlebManager.Instance.HasPleb(0)));
        PlebControl rival = PlebManager.Instance.GetPleb(0);
        Engine.RunFrame();
        Assert.True(Level.Ahead(rival) > 20);
        Assert.Equal(player.currentSpeed / 2, rival.currentSpeed);

        int coins = 0;
        for (int i = 0; i < 600 && !rival.isHitFly; i++)
        {
            coins = Level.Coins;
            Engine.RunFrame();
        }
        Assert.Equal(coins + 5, Level.Coins);
        Assert.True(rival.transform.position.y > player.trans.position.y);
        Assert.True(Level.Until(() => !rival.gameObject.activeSelf, 150));
    }
}
