using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[Collection("Engine")]
public class EnemyTests
{
    [Fact]
    public void SwipingAnEnemyInReachStrikesItTillItDiesAndDropsItsCoins()
    {
        PlayerControl player = Level.Play(2);
        EnemyBase enemy = null;
        Assert.True(Level.Until(() => (enemy = Level.Nearest<EnemyBase>(e => true)) != null && enemy.slideCollider.enabled));
        int lying = Object.FindObjectsOfType<PickupSpawn>().Length;

        // Up and down jump and roll as anywhere; only a side swipe strikes.
        Level.Swipe(new Vector2(0, 150));
        Assert.True(player.character.isJump);
        Assert.Equal(150f, enemy.enemyLogic.hp);
        Level.Swipe(new Vector2(150, 0));
        Assert.Equal(150f - player.weaponAttackForce, enemy.enemyLogic.hp);
        Assert.Equal(0, player.character.trackId);
        Level.Swipe(new Vector2(150, 0));
        Assert.True(enemy.isDead());
        Assert.Equal(lying + 3, Object.FindObjectsOfType<PickupSpawn>().Length);
        Assert.Equal(1f, LevelModelManager.Instance.progress);
        Assert.True(Level.Until(() => !enemy.gameObject.activeInHierarchy, 60));
        Assert.Equal(500f, player.character.healthy.hp);
    }

    [Fact]
    public void AnEnemyNotStruckHurtsThePlayerItMeetsAndSwipesWithNoneInReachSteer()
    {
        PlayerControl player = Level.Play(2);
        Level.Swipe(new Vector2(150, 0));
        Assert.Equal(1, player.character.trackId);
        Level.Swipe(new Vector2(-150, 0));
        EnemyBase enemy = null;
        Assert.True(Level.Until(() => (enemy = Level.Nearest<EnemyBase>(e => true)) != null && Level.Ahead(enemy) < -2));
        Assert.Equal(485f, player.character.healthy.hp);
        Assert.False(enemy.isDead());
    }
}
