/*
 * Drives the player in level 0, and in level 1 for the game-over menu, by holding axes and
 * pressing buttons. The tests check position, facing through transform.right, Rigidbody2D
 * velocity, animator flags, controller fields and the arrow pool. Anim and Controller fetch
 * components from the current Player on each use.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : Play
{
    static Animator Anim => Player.GetComponent<Animator>();
    static PlayerController Controller => Player.GetComponent<PlayerController>();

    [Fact]
    public void HorizontalRunsAndTurnsThePlayer()
    {
        Level(0);
        // Holding left for 25 frames must carry the player past −1.5 and turn transform.right to
        // point left; holding right for 50 frames must bring it back past 0.
        Run("hold Horizontal -1", "wait 25");
        Assert.True(Player.transform.position.x < -1.5f);
        Assert.True(Player.transform.right.x < 0);
        Run("hold Horizontal 1", "wait 50");
        Assert.True(Player.transform.position.x > 0);
        Assert.True(Player.transform.right.x > 0);
    }

    [Fact]
    public void JumpLeavesTheGroundOnlyWhenGroundedAndLandingClearsIsJumping()
    {
        Level(0);
        Run("press Jump", "wait 10");
        Assert.True(Player.transform.position.y > 2);
        Assert.True(Anim.GetBool("IsJumping"));
        float rising = Player.GetComponent<Rigidbody2D>().velocity.y;
        // This second Jump comes in midair and must add no speed, so vertical velocity only falls;
        // 60 frames later the player is back at 0.5 and grounded.
        Run("press Jump", "wait");
        Assert.True(Player.GetComponent<Rigidbody2D>().velocity.y < rising);
        Run("wait 60");
        Assert.Equal(0.5f, Player.transform.position.y, 2);
        Assert.True(Controller.isGrounded);
        Assert.False(Anim.GetBool("IsJumping"));
    }

    [Fact]
    public void RollPushesAlongTheFacingAndWaitsForTheCooldown()
    {
        Level(0);
        // One frame of left input sets the facing, and 20 idle frames let the player settle before
        // x is read.
        Run("hold Horizontal -1", "wait", "hold Horizontal 0", "wait 20");
        float x = Player.transform.position.x;
        Run("press Roll", "wait");
        Assert.True(Controller.isRolling);
        Assert.True(Anim.GetBool("IsRolling"));
        // The roll carries the player more than two units left and ends within 30 frames. A roll
        // pressed straight after is refused, while one pressed 50 frames later starts.
        Run("wait 20");
        Assert.True(Player.transform.position.x < x - 2);
        Run("wait 10");
        Assert.False(Controller.isRolling);
        Run("press Roll", "wait");
        Assert.False(Controller.isRolling);
        Run("wait 50", "press Roll", "wait");
        Assert.True(Controller.isRolling);
    }

    [Fact]
    public void AttackDrawsThenShootsAnArrowAlongTheFacing()
    {
        Level(0);
        Said();
        // The first press only draws and plays BowDraw; pressing again releases an arrow within 25
        // frames without a second draw sound.
        Run("press Attack", "wait");
        Assert.Contains("[audio] one-shot BowDraw", Said());
        Assert.Empty(Engine.Active().Where(go => go.name == "Arrow"));
        Run("press Attack", "wait 25");
        GameObject arrow = Assert.Single(Engine.Active(), go => go.name == "Arrow");
        Assert.DoesNotContain("BowDraw", Said());
        Run("wait");
        Assert.True(arrow.transform.position.x > 1);
        // Turning left first makes the next arrow fly with negative x velocity.
        Run("hold Horizontal -1", "wait", "hold Horizontal 0", "wait 20", "press Attack", "wait 30");
        Assert.Contains(Engine.Active(), go => go.name == "Arrow" && go.GetComponent<Rigidbody2D>().velocity.x < 0);
    }

    [Fact]
    public void AShotIsSkippedWithAllTenArrowsInFlight()
    {
        Level(0);
        var arrows = new System.Collections.Generic.List<GameObject>();
        for (int i = 0; i < 10; i++)
        {
            // All ten pooled arrows are taken, held still at (−3, 2) and activated, after which
            // the pool returns null. A shot still plays ShootArrow but moves none of them.
            GameObject arrow = ObjectPool.arrow.GetArrowObjects();
            arrows.Add(arrow);
            arrow.GetComponent<Arrow>().speed = 0;
            arrow.transform.position = new Vector3(-3, 2, 0);
            arrow.SetActive(true);
        }
        Assert.Null(ObjectPool.arrow.GetArrowObjects());
        Said();
        Run("press Attack", "wait 30");
        Assert.Contains("[audio] one-shot ShootArrow", Said());
        Assert.All(arrows, arrow => Assert.Equal(-3, arrow.transform.position.x));
    }

    [Fact]
    public void AnArrowLeavingTheViewGoesBackToThePool()
    {
        Level(0);
        Run("press Attack", "wait 30");
        GameObject arrow = Assert.Single(Engine.Active(), go => go.name == "Arrow");
        // Fifteen more frames carry the arrow out of view, which deactivates it without a hit
        // sound.
        Run("wait 15");
        Assert.False(arrow.activeInHierarchy);
        Assert.DoesNotContain("ArrowHit", Said());
    }

    [Fact]
    public void HitsLowerHealthUntilThePlayerDiesAndTheGameOverMenuShows()
    {
        Level(0);
        GameController gc = Find<GameController>();
        Said();
        // A hit of 30 gives 70 on both the field and the slider, with a red flash gone after 5
        // frames. The further 80 stops health at 0 rather than −10 and kills the player, and one
        // more hit leaves the slider at 0.
        gc.AttackPlayer(30);
        Assert.Equal(70, Health);
        Assert.Equal(70, Named("HealthBar").GetComponent<Slider>().value);
        Assert.Contains("[audio] one-shot PlayerHurt", Said());
        Assert.Equal(Color.red, Player.GetComponent<SpriteRenderer>().color);
        Run("wait 5");
        Assert.Equal(Color.white, Player.GetComponent<SpriteRenderer>().color);
        gc.AttackPlayer(80);
        Assert.Equal(0, Health);
        Assert.True(Find<PlayerMovement>().isDead);
        Assert.True(Anim.GetBool("Die"));
        gc.AttackPlayer(10);
        Assert.Equal(0, Named("HealthBar").GetComponent<Slider>().value);
        // A dead player ignores input; the game-over menu is still absent after 70 frames, appears
        // by 76, and stops time.
        Run("hold Horizontal 1", "wait 70");
        Assert.Equal(0, Player.transform.position.x);
        Assert.Null(Named("GameOverMenu"));
        Run("wait 6");
        Assert.NotNull(Named("GameOverMenu"));
        Assert.Equal(0f, Time.timeScale);
        Run("wait");
        string said = Said();
        Assert.Contains("[audio] one-shot LoseTheme", said);
        Assert.Contains("[audio] pause FantasyForest", said);
    }

    [Fact]
    public void GameOverMenuRetriesOrGoesToTheMainMenu()
    {
        Level(1);
        // Eighty frames after a lethal hit the menu is up. Retry reloads level 1 with full health
        // and time running, and the main menu button also restores timeScale to 1.
        Find<GameController>().AttackPlayer(100);
        Run("wait 80", "click RetryLevel", "wait 2");
        Assert.Equal("Level1", Scene);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(100, Health);
        Assert.False(Find<PlayerMovement>().isDead);
        Find<GameController>().AttackPlayer(100);
        Run("wait 80", "click LoadMainMenu", "wait 2");
        Assert.Equal("MainMenu", Scene);
        Assert.Equal(1f, Time.timeScale);
    }
}
