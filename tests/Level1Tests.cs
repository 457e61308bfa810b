/*
 * Drives level 1 through the shared harness. Each test loads the level from the menu, places the
 * player with Put and advances frames with wait commands. It then checks positions, health,
 * animator flags and the audio lines that Said returns since its last call. Health starts at 100,
 * so drops to 94 and 88 show hits of six. Tests that need a clean scene partway through call
 * Program.Start and Level again.
 */
using UnityEngine;
using Xunit;

/// <summary>The monsters of Level1, and the scenery.</summary>
public class Level1Tests : Play
{
    /// <summary>
    /// Steps one frame at a time until an active object with that name exists; there is no frame
    /// limit, so a name that never appears hangs the test.
    /// </summary>
    static void WaitFor(string name)
    {
        while (Named(name) == null) Run("wait");
    }

    [Fact]
    public void TheFireWormPatrolsBetweenItsPoints()
    {
        Level(1);
        // Span samples x over 400 frames, and the bounds allow a few tenths of overshoot around 26
        // and 34.
        var (low, high) = Span("FireWormBody", 400);
        Assert.InRange(low, 26, 26.3f);
        Assert.InRange(high, 33.7f, 34);
    }

    [Fact]
    public void TheFireWormChasesAndShootsFireballsThatHitForSix()
    {
        Level(1);
        // At 22 the player is close enough to start the chase, and after 100 frames the worm is
        // expected near 27.
        Put(22);
        Run("wait 100");
        Assert.True(Find<FireWorm>().isChasing);
        Assert.Equal(27, X("FireWormBody"), 1);
        // One fireball takes health from 100 to 94, and 40 frames later a second hit leaves 88.
        Assert.Equal(94, Health);
        string said = Said();
        Assert.Contains("[audio] one-shot FirewormAttack", said);
        Assert.Contains("[audio] one-shot FireballHitObject", said);
        Assert.NotNull(Named("Explosion"));
        Run("wait 40");
        Assert.Equal(88, Health);
    }

    [Fact]
    public void AFireballExplodesOnGroundAndOnArrows()
    {
        Level(1);
        Put(22);
        // Once a fireball exists, the player moves back to 12 so the fireball meets the ground
        // instead; health staying at 100 shows that nothing hit the player.
        WaitFor("Fireball");
        Run("wait");
        Put(12);
        Run("wait 60");
        Assert.Null(Named("Fireball"));
        Assert.Contains("[audio] one-shot FireballHitObject", Said());
        Assert.Equal(100, Health);
        // The program restarts for a fresh scene, where an arrow shot after 55 frames meets the
        // fireball in flight.
        Program.Start();
        Level(1);
        Put(22);
        Run("wait 55", "press Attack", "wait 40");
        Assert.Contains("[audio] one-shot FireballHitObject", Said());
        Assert.Equal(100, Health);
    }

    [Fact]
    public void AFireballThatMissesIsGoneAfterFiveSeconds()
    {
        Level(1);
        while (Named("Fireball") == null)
        {
            // The player is held at (24, 4) every frame until the worm has fired.
            Put(24, 4);
            Run("wait");
        }
        GameObject fireball = Named("Fireball");
        // At 0 the player leaves the fireball nothing to hit, so it must survive 200 frames and be
        // gone by 255.
        Put(0);
        Run("wait 200");
        Assert.NotNull(fireball);
        Run("wait 55");
        // Unity's overloaded == reports a destroyed object as null, which Assert.Null on the held
        // reference would not see.
        Assert.True(fireball == null);
        Assert.DoesNotContain("FireballHitObject", Said());
    }

    [Fact]
    public void AHurtFireWormGoesOnAndALethalHitRemovesIt()
    {
        Level(1);
        FireWorm worm = Find<FireWorm>();
        // Damage of 40 leaves 60 and turns the sprite red. The further 60 is lethal, and the
        // object lingers for 29 frames but is removed by 31.
        worm.TakeDamage(40);
        Assert.Equal(60, worm.monster.health);
        Assert.Equal(Color.red, worm.fireworm.color);
        Assert.Contains("[audio] one-shot FirewormHurt", Said());
        worm.TakeDamage(60);
        Assert.Contains("[audio] one-shot FirewormDie", Said());
        Run("wait 29");
        Assert.NotNull(Named("FireWorm"));
        Run("wait 2");
        Assert.Null(Named("FireWorm"));
    }

    [Fact]
    public void TheWizardCastsSpellsThatHitForFourAndDiesLikeTheWorm()
    {
        Level(1);
        Put(37);
        Run("wait 150");
        string said = Said();
        Assert.Contains("[audio] one-shot WizardShootSpell", said);
        Assert.Contains("[audio] one-shot WizardSpellHitObject", said);
        // Each spell takes four, so the total loss must be a positive multiple of four.
        Assert.Equal(0, (100 - Health) % 4);
        Assert.True(Health < 100);
        WizardMovement wizard = Find<WizardMovement>();
        // A hit of 30 only hurts the wizard, and the further 70 kills it; removal comes between 39
        // and 41 frames later.
        wizard.TakeDamage(30);
        Assert.Contains("[audio] one-shot WizardHurt", Said());
        wizard.TakeDamage(70);
        Assert.Contains("[audio] one-shot WizardDie", Said());
        Run("wait 39");
        Assert.NotNull(Named("Wizard"));
        Run("wait 2");
        Assert.Null(Named("Wizard"));
    }

    [Fact]
    public void TheShooterFiresOnlyWithinTenUnitsAndItsBallsVanishOnThePlayer()
    {
        Level(1);
        // At 71 no ball appears for 150 frames, but at 69 one does, so the shooter's range edge
        // lies between those two x values.
        Put(71);
        Run("wait 150");
        Assert.Null(Named("FireWormFireBall"));
        Put(69);
        WaitFor("FireWormFireBall");
        Run("wait");
        GameObject ball = Named("FireWormFireBall");
        // Time.time fixes when the first ball appears, and a positive x velocity shows it flies
        // right, toward the player.
        Assert.InRange(Time.time, 5, 5.2f);
        Assert.True(ball.GetComponent<Rigidbody2D>().velocity.x > 0);
        Run("wait 80");
        // The ball is destroyed on reaching the player, yet health stays at 100.
        Assert.True(ball == null);
        Assert.Equal(100, Health);
    }

    [Fact]
    public void TheChaserMovesOnlyBetweenAttackRangeAndLineOfSite()
    {
        Level(1);
        Put(61);
        // From 61 the chaser has not left 70 after 50 frames; from 64 it closes to about 66 and
        // holds there.
        Run("wait 50");
        Assert.Equal(70, X("FireWormChaser"));
        Put(64);
        Run("wait 200");
        Assert.Equal(66, X("FireWormChaser"), 1);
    }

    [Fact]
    public void ThePatrollerWalksBetweenItsPointsAndStopsToAttackNearThePlayer()
    {
        Level(1);
        var (low, high) = Span("FireWormPatroller", 500);
        Assert.InRange(low, 76.4f, 77);
        Assert.InRange(high, 83, 83.6f);
        Assert.False(Named("FireWormPatroller").GetComponent<Animator>().GetBool("Attack"));
        Put(88);
        Run("wait 2");
        // The x taken two frames after the player arrives must be unchanged 20 frames later,
        // showing the patroller has halted to attack.
        float x = X("FireWormPatroller");
        Run("wait 20");
        Assert.Equal(x, X("FireWormPatroller"));
        Assert.True(Named("FireWormPatroller").GetComponent<Animator>().GetBool("Attack"));
        Transform patroller = Named("FireWormPatroller").transform;
        foreach (float side in new[] { 1f, -1f })
        {
            // The player is put five units to each side in turn, and localScale.x must match that
            // side both at once and one frame later, so the facing does not flip back.
            Put(x + 5 * side);
            Run("wait 2");
            Assert.Equal(side, patroller.localScale.x);
            Run("wait");
            Assert.Equal(side, patroller.localScale.x);
        }
    }

    [Fact]
    public void HurtAndDieSwitchesOffAtZeroHealth()
    {
        Level(1);
        // The click command calls takeDamage. A hit of 60 sets Hurt and keeps the component
        // enabled, and the further 40 sets isDead and disables both the component and its
        // collider.
        Run("click takeDamage 60");
        HurtAndDIe worm = Find<HurtAndDIe>();
        Assert.True(worm.GetComponent<Animator>().GetBool("Hurt"));
        Assert.True(worm.enabled);
        Run("click takeDamage 40");
        Assert.True(worm.GetComponent<Animator>().GetBool("isDead"));
        Assert.False(worm.enabled);
        Assert.False(worm.GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void TheBackgroundFollowsTheCameraTheFloaterBobsAndHealthBarsFollowMonsters()
    {
        // This test loads level 0, where the background, floater and crow are checked.
        Level(0);
        Put(10);
        Run("wait");
        // With the player at 10 the background sits near 5; two frames after moving to 42 it is
        // near 41.
        Assert.Equal(5, X("Background"), 1);
        Put(42);
        Run("wait 2");
        Assert.Equal(41, X("Background"), 1);
        Run("wait 25");
        // The floater is near 4.45 to 4.5 after 25 frames and near 3.5 to 3.55 after 50 more, so
        // its height changes over time.
        Assert.InRange(Named("Floater").transform.position.y, 4.45f, 4.5f);
        Run("wait 50");
        Assert.InRange(Named("Floater").transform.position.y, 3.5f, 3.55f);
        // The crow's health bar is expected one unit left of its body and half a unit above it.
        Vector3 offset = Named("CrowBodyHealthBar").transform.position - Named("CrowBody").transform.position;
        Assert.Equal(-1, offset.x, 1);
        Assert.Equal(0.5f, offset.y, 1);
    }
}
