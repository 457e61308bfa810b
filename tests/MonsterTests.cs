/*
 * Drives the eye and crow of level 0 and the boss and old wizard of level 2. The player is placed
 * where a monster reacts and frames are run. The tests then check monster positions, facing
 * through localScale.x, health on both sides and the audio lines. Monsters take damage from arrows
 * via the Attack key, from direct TakeDamage calls or from the takeDamage click command. Removal
 * is checked in a narrow window, for example still present after 19 frames and gone after 21.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MonsterTests : Play
{
    [Fact]
    public void TheEyeChasesFacesAndHitsThePlayerThenFliesHome()
    {
        Level(0);
        Put(32);
        Run("wait 120");
        Eye eye = Find<Eye>();
        Assert.True(eye.chase);
        // The eye stops about one unit from the player and faces left, with localScale.x of −1.
        Assert.InRange(Vector2.Distance(eye.transform.position, Player.transform.position), 1f, 1.2f);
        Assert.Equal(-1, eye.transform.localScale.x);
        Assert.InRange(Health, 94, 98);
        // Health is read after the first hits; 55 frames later exactly one more hit of two must
        // have landed.
        float health = Health;
        Run("wait 55");
        Assert.Equal(health - 2, Health);
        // The player runs left for 75 frames, then 150 idle frames let the eye drop the chase and
        // return to exactly (28, 3, 0), facing right.
        Run("hold Horizontal -1", "wait 75", "hold Horizontal 0", "wait 150");
        Assert.False(eye.chase);
        Assert.Equal(1, eye.transform.localScale.x);
        Assert.Equal(new Vector3(28, 3, 0), eye.transform.position);
    }

    [Fact]
    public void ArrowsHurtTheEyeWithARedFlashAndKillIt()
    {
        Level(0);
        Put(24);
        Run("wait 80");
        Said();
        // Said was just called, so only this shot's sounds are read next. One arrow leaves 75 on
        // both the health field and its slider.
        Run("press Attack", "wait 30");
        Eye eye = Find<Eye>();
        Assert.Equal(75, eye.monster.health);
        Assert.Equal(75, Named("EyeHealthBar").GetComponent<Slider>().value);
        string said = Said();
        Assert.Contains("[audio] one-shot EyeHurt", said);
        Assert.Contains("[audio] one-shot ArrowHit", said);
        Assert.Equal(Color.red, eye.monsterSprite.color);
        Run("wait 5");
        Assert.Equal(Color.white, eye.monsterSprite.color);
        // The red flash has cleared within 5 frames; three more arrows then remove the eye and
        // spawn its death effect.
        for (int i = 0; i < 3; i++) Run("press Attack", "wait 30");
        Assert.Null(Named("Eye"));
        Assert.NotNull(Named("EyeDeathEffect"));
        Assert.Contains("[audio] one-shot EyeDie", Said());
    }

    [Fact]
    public void AnArrowStopsAtGround()
    {
        Level(2);
        Put(122);
        Run("wait 2", "press Attack", "wait 30");
        Assert.Contains("[audio] one-shot ArrowHit", Said());
        // At 122 in level 2 the arrow hits the ground, and no Arrow object may stay active
        // afterward.
        Assert.DoesNotContain(Engine.Active(), go => go.name == "Arrow");
    }

    [Fact]
    public void TheCrowPatrolsItsSpan()
    {
        Level(0);
        // Within 300 frames the crow reaches both ends of its span, near 40 and 45.
        var (low, high) = Span("CrowBody", 300);
        Assert.InRange(low, 39.9f, 40.1f);
        Assert.InRange(high, 44.9f, 45.1f);
    }

    [Fact]
    public void TheCrowChasesStopsAtThePlayerAndSwingsEveryTwoAndAHalfSeconds()
    {
        Level(0);
        Put(35);
        Run("wait 150");
        CrowController crow = Find<CrowController>();
        Assert.True(crow.touched);
        Assert.Equal(-1, crow.transform.localScale.x);
        // After contact the crow's x must hold for 125 frames, the two and a half seconds between
        // swings, while the second swing takes health from 95 to 90.
        float x = crow.transform.position.x;
        Assert.Contains("[audio] one-shot CrowSwingSword", Said());
        Assert.Equal(95, Health);
        Run("wait 125");
        Assert.Equal(x, crow.transform.position.x, 2);
        Assert.Equal(90, Health);
    }

    [Fact]
    public void AHitStunsTheCrowAndALethalHitRemovesTheWholeEnemy()
    {
        Level(0);
        Put(34);
        Run("wait 20");
        CrowController crow = Find<CrowController>();
        // Damage of 25 freezes the crow for at least 10 frames, after which it moves left of where
        // it stopped; the further 100 removes the whole Crow object and its health bar between 19
        // and 21 frames later.
        crow.TakeDamage(25);
        float x = crow.transform.position.x;
        Run("wait 10");
        Assert.Equal(x, crow.transform.position.x);
        Assert.Equal(75, crow.monster.health);
        Assert.Contains("[audio] one-shot CrowHurt", Said());
        Run("wait 10");
        Assert.True(crow.transform.position.x < x);
        crow.TakeDamage(100);
        Assert.Contains("[audio] one-shot CrowDie", Said());
        Run("wait 19");
        Assert.NotNull(Named("Crow"));
        Run("wait 2");
        Assert.Null(Named("Crow"));
        Assert.Null(Named("CrowBodyHealthBar"));
    }

    [Fact]
    public void BossStagePortalsMoveThePlayerAndSwitchTheMusic()
    {
        Level(2);
        // Each portal moves the player: 59.5 leads to about 100 with the boss theme, and 92 leads
        // back to about 55 with the forest music.
        Put(59.5f);
        Run("wait");
        Assert.Equal(100, Player.transform.position.x, 1);
        Assert.Contains("[audio] play BossTheme", Said());
        Put(92);
        Run("wait");
        Assert.Equal(55, Player.transform.position.x, 1);
        Assert.Contains("[audio] play DarkForest", Said());
    }

    [Fact]
    public void TheBossStrikesInMeleeAfterTheSwing()
    {
        Level(2);
        Put(110);
        Run("wait 90");
        // After 90 frames the boss has stopped, with speed 0, but has not hit yet; the blow lands
        // within 10 more frames for 10 damage, and the next one 75 frames later.
        Assert.Equal(0, Find<DeathController>().monster.speed);
        Assert.Equal(100, Health);
        Run("wait 10");
        Assert.Equal(90, Health);
        Assert.Contains("[audio] one-shot DeathAttack", Said());
        Run("wait 75");
        Assert.Equal(80, Health);
    }

    [Fact]
    public void TheBossSummonsAStormThatHitsAfterHalfASecond()
    {
        Level(2);
        Put(104);
        Run("wait 126");
        GameObject storm = Named("DeathStorm");
        // After 126 frames the storm sits at the player's x of 104. It strikes for 15 only after
        // 25 more frames, the half second of the test name, and is gone 25 frames after that.
        Assert.Equal(104, storm.transform.position.x, 1);
        Assert.Equal(100, Health);
        Run("wait 25");
        Assert.Equal(85, Health);
        Run("wait 25");
        Assert.Null(Named("DeathStorm"));
    }

    [Fact]
    public void AStormMissesAPlayerWhoLeftIt()
    {
        Level(2);
        Put(104);
        Run("wait 126");
        // Stepping to 101 before the strike leaves the player outside the storm, so health stays
        // at 100.
        Put(101);
        Run("wait 30");
        Assert.Equal(100, Health);
    }

    [Fact]
    public void ALethalHitOnTheBossOpensTheWayOut()
    {
        Level(2);
        Put(104);
        Run("wait 126");
        Assert.NotNull(Named("DeathStorm"));
        DeathController death = Find<DeathController>();
        // A hit of 50 only hurts the boss, and the further 150 kills it. Within one frame the
        // storm and portal are gone; 45 frames later the boss is gone, the stone wall is replaced
        // by the broken one, and a portal is present again.
        death.TakeDamage(50);
        Assert.Contains("[audio] one-shot DeathHurt", Said());
        death.TakeDamage(150);
        Assert.Contains("[audio] one-shot DeathDie", Said());
        Run("wait");
        Assert.Null(Named("DeathStorm"));
        Assert.Null(Named("Portal"));
        Run("wait 45");
        Assert.Null(Named("Death"));
        Assert.Equal(100, Health);
        Assert.Null(Named("StoneWall"));
        Assert.NotNull(Named("BrokenWall"));
        Assert.NotNull(Named("Portal"));
    }

    [Fact]
    public void TheOldWizardPacesItsSpanAndTurnsAtBothEnds()
    {
        Level(2);
        // Over 400 frames the old wizard reaches 35 and 41 but goes no further.
        var (low, high) = Span("OldWizard", 400);
        Assert.InRange(low, 34.9f, 35);
        Assert.InRange(high, 41, 41.1f);
    }

    [Fact]
    public void TheOldWizardChasesAtDoubleSpeedAndShootsWithinFourUnits()
    {
        Level(2);
        Wizard wizard = Find<Wizard>();
        Put(31);
        Run("wait 2");
        // Near the player moveSpeed doubles from 2 to 4 and falls back to 2 once the player is put
        // at 0. The health bar sits one unit to the wizard's left.
        Assert.Equal(4, wizard.moveSpeed);
        Assert.Equal(X("OldWizard") - 1, X("OldWizardHealthBar"), 1);
        Run("wait 150");
        Assert.True(Health <= 96);
        Assert.Contains("[audio] one-shot WizardSpellHitObject", Said());
        Put(0);
        Run("wait 2");
        Assert.Equal(2, wizard.moveSpeed);
    }

    [Fact]
    public void HitsStunTheOldWizardAndLowerItsHealthBarUntilItDies()
    {
        Level(2);
        // A hit of 25 sets the bar to 75 and stuns the wizard for at least 10 frames before it
        // moves again; the remaining 75 empties the bar.
        Run("click takeDamage 25");
        Assert.Contains("[audio] one-shot WizardHurt", Said());
        Assert.Equal(75, Named("OldWizardHealthBar").GetComponent<Slider>().value);
        float x = X("OldWizard");
        Run("wait 10");
        Assert.Equal(x, X("OldWizard"));
        Run("wait 10");
        Assert.NotEqual(x, X("OldWizard"));
        Run("click takeDamage 75");
        Assert.Contains("[audio] one-shot WizardDie", Said());
        Assert.Equal(0, Named("OldWizardHealthBar").GetComponent<Slider>().value);
        Run("wait 19");
        Assert.NotNull(Named("OldWizard"));
        Run("wait 2");
        Assert.Null(Named("OldWizard"));
    }
}
