/*
 * Drives the scene through pointer commands to follow a sphere's life: wells colour, fill and mix
 * it, taps on the spawner cycle its shape, and a drag puts it in the queue and either leaves it
 * where it falls or attaches it to a ring. A tap starts and stops its command, a sphere with no
 * energy left is removed, and a void sphere does nothing.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Wells, shapes, dragging, rings and triggering.
/// </summary>
public class SphereTests : SceneTest
{
    /// <summary>
    /// Single throws unless the scene holds exactly one InfintyQueue.
    /// </summary>
    static InfintyQueue Queue { get { return Object.FindObjectsOfType<InfintyQueue>().Single(); } }

    [Fact]
    public void WellsShowTheirColourAndFeedAndMixTheSphere()
    {
        ElementalSpawner spawner = Object.FindObjectsOfType<ElementalSpawner>().Single();
        Assert.Equal(Element.Soul.Color, spawner.soulWell.GetComponent<SpriteRenderer>().color);
        Assert.Equal(Element.Mercury.Color, spawner.mercuryWell.GetComponent<SpriteRenderer>().color);
        Run("press " + SoulWell, "wait 1");
        ElementalSphere sphere = Object.FindObjectsOfType<ElementalSphere>().Single();
        Assert.True(sphere.Element == Element.Soul);
        // After one second on the soul well, the sphere holds about 0.31 energy and the well about
        // 0.72.
        Assert.InRange(sphere.Energy, .3f, .32f);
        Assert.InRange(spawner.soulWell.Energy, .71f, .73f);
        // The well sinks as it empties by y = 2 - (1 - energy) * 0.9, so at 0.72 energy it sits at
        // 2 - 0.28 * 0.9 = 1.748.
        Assert.Equal(2 - (1 - spawner.soulWell.Energy) * .9f, spawner.soulWell.transform.localPosition.y, 4);
        // Plasma added to Soul gives Electricity, then Mercury added to that gives Void, with
        // energy capped at 1.
        Run("release", "press " + PlasmaWell, "wait 0.5", "release");
        Assert.True(sphere.Element == Element.Electricity);
        Run("press " + MercuryWell, "wait 3");
        Assert.True(sphere.Element == Element.Void);
        Assert.Equal(1, sphere.Energy);
        // A full sphere draws no more: the held well only refills.
        float mercury = spawner.mercuryWell.Energy;
        Run("wait 1");
        // The held mercury well refills by 0.02 in one second.
        Assert.Equal(mercury + .02f, spawner.mercuryWell.Energy, 3);
    }

    [Fact]
    public void TapsCycleTheShapeAndASmallMoveIsStillATap()
    {
        Run("press " + SoulWell, "wait 1", "release");
        ElementalSphere sphere = Object.FindObjectsOfType<ElementalSphere>().Single();
        Assert.Equal(ElementalAspect.Attack, sphere.Shape);
        Assert.True(sphere.pyramid.activeSelf && !sphere.torus.activeSelf && !sphere.cube.activeSelf);
        // A move of 10 pixels, a sixth of a world unit, still counts as a tap; shapes cycle
        // attack, movement, defense, attack, and each shows only its own child.
        Run("press " + SpawnerPoint, "move 230 300", "release");
        Assert.Equal(ElementalAspect.Movement, sphere.Shape);
        Assert.True(sphere.torus.activeSelf && !sphere.pyramid.activeSelf);
        Run("press " + SpawnerPoint, "release");
        Assert.Equal(ElementalAspect.Defense, sphere.Shape);
        Assert.True(sphere.cube.activeSelf && !sphere.torus.activeSelf);
        Run("press " + SpawnerPoint, "release");
        Assert.Equal(ElementalAspect.Attack, sphere.Shape);
        // Taps on the shape never put the sphere into the queue.
        Assert.Empty(Queue.spheres);
    }

    [Fact]
    public void ADraggedSphereFollowsThePointerLeavesTheSpawnerAndStaysWhereItFalls()
    {
        Run("press " + SoulWell, "wait 1", "release", "press " + SpawnerPoint, "move 280 360");
        ElementalSphere sphere = Object.FindObjectsOfType<ElementalSphere>().Single();
        // While dragged, the sphere is scaled to 0.75 of its energy, while on a ring it is scaled
        // to its full energy.
        Assert.Equal(.75f * sphere.Energy, sphere.transform.localScale.x, 4);
        // The pointer is at (-2, 1); the sphere trails it by the 0.2 units the drag took to start.
        Assert.InRange(sphere.transform.position.x, -2.3f, -2.1f);
        Assert.InRange(sphere.transform.position.y, .7f, .9f);
        Assert.Contains(sphere, Queue.spheres);
        // Released away from the rings, the sphere keeps its place with no parent and stays
        // triggerable, and the spawner can make a second sphere.
        Run("release", "press " + MercuryWell, "wait 0.5", "release");
        Assert.Equal(2, Object.FindObjectsOfType<ElementalSphere>().Length);
        Vector3 dropped = sphere.transform.position;
        Assert.Null(sphere.transform.parent);
        Assert.True(sphere.IsTriggerable);
        // Pressing the dropped sphere and moving to screen 400 100 does not drag it again.
        Run("wait 1", "press " + Point(dropped), "move 400 100", "release");
        Assert.Equal(dropped, sphere.transform.position);
    }

    [Fact]
    public void ADropOnTheRingAttachesToTheNearerRingAndTravelsRound()
    {
        ElementalSphere sphere = Sphere(new[] { SoulWell }, "1", 0, CounterClockwiseRing);
        // The sphere becomes a child of the nearer counter-clockwise ring, and both the sphere and
        // its ShapeOnRing take that direction.
        Assert.Same(Object.FindObjectsOfType<RingManager>().Single().counterClockwiseRing, sphere.transform.parent);
        Assert.Equal(Direction.CounterClockwise, sphere.direction);
        Assert.Equal(Direction.CounterClockwise, sphere.GetComponent<ShapeOnRing>().direction);
        Assert.Equal(sphere.Energy, sphere.transform.localScale.x, 4);
        Assert.True(sphere.IsTriggerable);
        Assert.False(sphere.GetComponent<Draggable>().enabled);
        Vector3 before = sphere.transform.localPosition;
        Run("wait 1");
        Vector3 after = sphere.transform.localPosition;
        // Over one second the sphere keeps its distance from the ring's centre and turns by +30
        // degrees, that is, counter-clockwise.
        Assert.Equal(before.magnitude, after.magnitude, 4);
        Assert.Equal(30, (MathF.Atan2(after.y, after.x) - MathF.Atan2(before.y, before.x)) * 180 / MathF.PI, 1);
    }

    [Fact]
    public void ATapRunsTheCommandEveryHalfSecondAndAnotherTapStopsIt()
    {
        ElementalSphere sphere = Sphere(new[] { MercuryWell }, "1", 1, ClockwiseRing);
        float energy = sphere.Energy;
        // The console is captured to read the sound line, and it is restored before the asserts so
        // that a failing assert does not leave it redirected.
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        Tap(sphere.transform.position);
        Run("wait 1.2");
        Console.SetOut(console);
        Assert.Contains("sound: mercury", output.ToString());
        // Mercury's MoveCommand on the clockwise ring takes the ship to x -1 and uses 0.06 of the
        // sphere's energy in 1.2 seconds.
        Assert.Equal(-1, Ship.transform.position.x, 3);
        Assert.Equal(energy - .06f, sphere.Energy, 3);
        // The shape turns white behind a copy in the element's material; the material itself stays.
        Assert.Equal(Color.white, sphere.torus.renderer.sharedMaterial.color);
        Assert.Same(Singleton<ElementalMaterials>.Instance.mercuryMaterial, Object.FindObjectsOfType<Renderer>().Single(r => r.gameObject.name == "Torus(Clone)").sharedMaterial);
        Assert.Equal(Element.Mercury.Color, Singleton<ElementalMaterials>.Instance.mercuryMaterial.color);
        Tap(sphere.transform.position);
        Run("wait 1");
        // After the second tap the ship stays at x -1 and the sphere can be triggered again.
        Assert.Equal(-1, Ship.transform.position.x, 3);
        Assert.True(sphere.IsTriggerable);
        // Stopping drops the copy and gives the shape its material back; a restart makes one copy.
        Assert.DoesNotContain(Object.FindObjectsOfType<Renderer>(), r => r.gameObject.name == "Torus(Clone)");
        Assert.Same(Singleton<ElementalMaterials>.Instance.mercuryMaterial, sphere.torus.renderer.sharedMaterial);
        Tap(sphere.transform.position);
        Assert.Single(Object.FindObjectsOfType<Renderer>(), r => r.gameObject.name == "Torus(Clone)");
    }

    [Fact]
    public void ASphereOutOfEnergyEndsLeavesTheQueueAndIsRemoved()
    {
        // A 0.1 second fill gives a sphere with little energy, and two taps give it the defense
        // shape, whose cube copy goes when the sphere does.
        ElementalSphere sphere = Sphere(new[] { SoulWell }, "0.1", 2, ClockwiseRing);
        Tap(sphere.transform.position);
        Run("wait 1.2");
        Assert.Empty(Object.FindObjectsOfType<ElementalSphere>());
        Assert.Empty(Queue.spheres);
        Assert.DoesNotContain(Object.FindObjectsOfType<Renderer>(), r => r.gameObject.name == "Cube(Clone)");
    }

    [Fact]
    public void TappingAVoidSphereThrowsNothingAndRunsNoCommand()
    {
        ElementalSphere sphere = Sphere(new[] { SoulWell, PlasmaWell, MercuryWell }, "0.5", 0, ClockwiseRing);
        // Soul, Plasma and Mercury mix to Void; although the sphere is in its attack shape,
        // tapping it fires nothing and uses no energy.
        Assert.True(sphere.Element == Element.Void);
        float energy = sphere.Energy;
        Tap(sphere.transform.position);
        Run("wait 1.2");
        Assert.Equal(energy, sphere.Energy);
        Assert.Empty(Object.FindObjectsOfType<Projectile>());
    }
}
