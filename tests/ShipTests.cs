/*
 * Plays the scene through pointer commands and checks what triggered spheres do: movement spheres
 * move the ship up to the left edge, attack spheres fire, and defense spheres hurt or heal.
 * Further facts check that death freezes time until the restart button reloads the level, that
 * GameBounds reads its edges from a box collider, and which command and sound the factory gives
 * each element and aspect.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The commands on the ship, its weapon, death and restart, the screen's edges.
/// </summary>
public class ShipTests : SceneTest
{
    /// <summary>
    /// Full health is 1.
    /// </summary>
    static float Health { get { return Singleton<PlayerHealth>.Instance.health; } }

    [Fact]
    public void MovementSpheresMoveTheShipByTheirFactorUpToTheScreenEdge()
    {
        // One tap turns the new sphere from its attack shape to the movement shape, and plasma's
        // MoveCommand on the counter-clockwise ring takes the ship to x 2.
        ElementalSphere plasma = Sphere(new[] { PlasmaWell }, "1", 1, CounterClockwiseRing);
        Tap(plasma.transform.position);
        Run("wait 1.2");
        Assert.Equal(2, Ship.transform.position.x, 3);
        // This tap stops the plasma sphere, so only the fire sphere, mixed from plasma and mercury
        // and running TurboCommand, moves the ship next.
        Tap(plasma.transform.position);
        ElementalSphere fire = Sphere(new[] { PlasmaWell, MercuryWell }, "0.5", 1, ClockwiseRing);
        Tap(fire.transform.position);
        Run("wait 1.2");
        Assert.Equal(-4, Ship.transform.position.x, 3);
        // After one more second the ship is held at GameBounds' left edge.
        Run("wait 1");
        Assert.Equal(GameBounds.Instance.leftEdge, Ship.transform.position.x, 3);
    }

    [Fact]
    public void AttackSpheresFireInTheirElementAndTheAOEShotExplodes()
    {
        // With no taps the sphere keeps its attack shape, so triggering it fires a projectile in
        // the soul material above the ship.
        ElementalSphere soul = Sphere(new[] { SoulWell }, "1", 0, ClockwiseRing);
        Tap(soul.transform.position);
        Run("wait 0.6");
        Projectile shot = Object.FindObjectsOfType<Projectile>().Single();
        Assert.Same(Singleton<ElementalMaterials>.Instance.soulMaterial, shot.renderer.sharedMaterial);
        Assert.True(shot.transform.position.y > Ship.transform.position.y);
        // Once the sphere is stopped, the only projectile left is the explosion: it deals 0.1
        // damage and grows by 5 in scale over the next half second.
        Tap(soul.transform.position);
        Run("wait 1");
        Projectile explosion = Object.FindObjectsOfType<Projectile>().Single();
        Assert.Equal("Explosion(Clone)", explosion.gameObject.name);
        Assert.Equal(.1f, explosion.damage);
        float scale = explosion.transform.localScale.x;
        Run("wait 0.5");
        Assert.Equal(scale + 5, explosion.transform.localScale.x, 1);
    }

    [Fact]
    public void DefenseSpheresHurtOrHealButNeverPastFullHealth()
    {
        // Two taps give the defense shape; mercury's HurtCommand brings health to 0.96, then
        // soul's HealCommand brings it back only as far as 1.
        ElementalSphere mercury = Sphere(new[] { MercuryWell }, "1", 2, ClockwiseRing);
        Tap(mercury.transform.position);
        Run("wait 1.2");
        Assert.Equal(.96f, Health, 3);
        Tap(mercury.transform.position);
        ElementalSphere soul = Sphere(new[] { SoulWell }, "1", 2, CounterClockwiseRing);
        Tap(soul.transform.position);
        Run("wait 1.2");
        Assert.Equal(1, Health);
    }

    [Fact]
    public void DeathStopsTimeAndTheRestartButtonReloadsTheLevel()
    {
        ShipController ship = Ship;
        // Draining the soul well leaves it below full, so the test can see its energy stop
        // changing while time is frozen.
        Run("press " + SoulWell, "wait 1", "release");
        // Damage of 2 takes health to 0 and not below it, and death shows the game-over modal and
        // sets the time scale to 0.
        Singleton<PlayerHealth>.Instance.DamageAll(2);
        Assert.Equal(0, Health);
        Assert.True(Game.Instance.gameOverModal.activeSelf);
        Assert.Equal(0, Time.timeScale);
        EnergyWell well = Object.FindObjectsOfType<EnergyWell>().First();
        float energy = well.Energy;
        Run("wait 1");
        Assert.Equal(energy, well.Energy);
        // By SceneTest.Point, screen 400 240 is over world (0, -1); pressing the restart button
        // there gives a new ship, full health, no spheres and full wells.
        Run("press 400 240", "release", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.NotSame(ship, Ship);
        Assert.Equal(1, Health);
        Assert.False(Game.Instance.gameOverModal.activeSelf);
        Assert.Empty(Object.FindObjectsOfType<ElementalSphere>());
        Assert.All(Object.FindObjectsOfType<EnergyWell>(), w => Assert.Equal(1, w.Energy));
    }

    [Fact]
    public void GameBoundsTakesItsEdgesFromItsColliderThenRemovesIt()
    {
        // A box 4 wide and 2 high centred at (1, 0) gives left 1 - 2 = -1, right 3, top 1 and
        // bottom -1, and after one frame the collider is removed.
        var bounds = new GameObject("Bounds");
        bounds.transform.position = new Vector3(1, 0);
        bounds.AddComponent<BoxCollider>().size = new Vector3(4, 2, 1);
        GameBounds gameBounds = bounds.AddComponent<GameBounds>();
        Run("wait 0.1");
        Assert.Equal((-1f, 3f, 1f, -1f), (gameBounds.leftEdge, gameBounds.rightEdge, gameBounds.topEdge, gameBounds.bottomEdge));
        Assert.Null(bounds.GetComponent<Collider>());
    }

    [Fact]
    public void TheFactoryGivesEachElementAndAspectItsCommandAndSound()
    {
        ElementalCommandFactory factory = Singleton<ElementalCommandFactory>.Instance;
        var expected = new (Element, string)[]
        {
            (Element.Soul, "DudCommand FireWeaponCommand HealCommand soul"),
            (Element.Electricity, "DudCommand FireWeaponCommand HealCommand electric"),
            (Element.Plasma, "MoveCommand FireWeaponCommand AttractRepulseCommand plasma"),
            (Element.Fire, "TurboCommand FireWeaponCommand DudCommand fire"),
            (Element.Mercury, "MoveCommand FireWeaponCommand HurtCommand mercury"),
            (Element.Life, "SpinoutCommand FireWeaponCommand HealCommand life"),
        };
        // Each row gives the movement, attack and defense command types, followed by the clip name
        // of the movement command.
        foreach ((Element element, string commands) in expected)
        {
            IElementalCommand[] made = new[] { ElementalAspect.Movement, ElementalAspect.Attack, ElementalAspect.Defense }
                .Select(aspect => factory.CommandForElement(element, aspect)).ToArray();
            Assert.Equal(commands, string.Join(" ", made.Select(c => c.GetType().Name)) + " " + made[0].clip.name);
        }
        Assert.Null(factory.CommandForElement(Element.Void, ElementalAspect.Attack));
        Assert.Null(factory.CommandForElement(Element.Null, ElementalAspect.Attack));
    }
}
