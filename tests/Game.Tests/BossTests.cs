using UnityEngine;
using Xunit;

[Collection("Engine")]
public class BossTests
{
    [Fact]
    public void JumpingIntoTheTankBossesBombsKnocksThemBackTillItTurnsRobotAndDies()
    {
        PlayerControl player = Level.Play(5);
        TankBoss boss = null;
        Assert.True(Level.Until(() => (boss = Object.FindObjectOfType<TankBoss>()) != null));
        Assert.True(Level.Ahead(boss) > 40);
        Assert.Equal(0f, player.currentSpeed);

        bool wasRobot = false;
        for (int i = 0; i < 3000 && boss.gameObject.activeInHierarchy; i++)
        {
            EnemyAttackBoss bomb = Level.Nearest<EnemyAttackBoss>(b => Level.Ahead(b) > 0 && b.transform.position.y < player.trans.position.y + 1);
            if (bomb != null && Level.Ahead(bomb) < 4 && !player.character.isJump) Level.Swipe(new Vector2(0, 150));
            else Engine.RunFrame();
            wasRobot |= boss.bossAnim.IsPlaying("robot_move");
        }
        Assert.False(boss.gameObject.activeInHierarchy);
        Assert.True(wasRobot);
        Assert.False(GroundManager.instance.isBossRoadLoop);
        Assert.Equal(500f, player.character.healthy.hp);
        Assert.Equal(player.speed, player.currentSpeed);
    }

    [Fact]
    public void WhenTheBossRoadBeginsAgainTheTankBossComesAlongKeepingItsGap()
    {
        PlayerControl player = Level.Play(5);
        TankBoss boss = null;
        Assert.True(Level.Until(() => (boss = Object.FindObjectOfType<TankBoss>()) != null && player.currentSpeed > 0));
        float gap = Level.Ahead(boss);
        Assert.True(Level.Until(() => player.trans.position.z > 200));
        Assert.True(Level.Until(() => player.trans.position.z < 20));
        Assert.InRange(Level.Ahead(boss), gap - 1, gap + 1);
    }
}
