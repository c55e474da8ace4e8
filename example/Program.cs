// The start: does the Unity engine's part for the game's scripts. It builds the scene in code, with
// blank placeholder art, loads it as level 0, then reads pointer commands from standard input and
// prints the scene after each one.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
    const float FrameTime = 1 / 60f;

    static readonly (string name, Element element)[] Elements =
    {
        ("Soul", Element.Soul), ("Electricity", Element.Electricity), ("Plasma", Element.Plasma), ("Fire", Element.Fire),
        ("Mercury", Element.Mercury), ("Life", Element.Life), ("Void", Element.Void), ("Null", Element.Null),
    };

    public static void Main()
    {
        Load();
        Print();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (Run(line)) { Print(); }
        }
    }

    /// <summary>
    /// Registers the scene as level 0, loads it and runs its first frame.
    /// </summary>
    public static void Load()
    {
        Engine.levels.Clear();
        Engine.levels.Add(BuildScene);
        Application.LoadLevel(0);
        Engine.Frame(FrameTime);
    }

    /// <summary>
    /// Runs one command: press X Y, move X Y (screen pixels), release, or wait SECONDS.
    /// Returns false for a line it cannot read.
    /// </summary>
    public static bool Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
        string command = numbers.Any(float.IsNaN) ? "" : words.FirstOrDefault() + " " + numbers.Length;
        if (command == "press 2")
        {
            Input.mousePosition = new Vector3(numbers[0], numbers[1]);
            Input.mousePressed = true;
            Engine.Frame(FrameTime);
        }
        else if (command == "move 2")
        {
            // A pointer moves through the points between, a few pixels a frame.
            Vector3 from = Input.mousePosition, to = new Vector3(numbers[0], numbers[1]);
            int steps = Math.Max(1, (int)Math.Ceiling((to - from).magnitude / 5));
            for (int i = 1; i <= steps; i++)
            {
                Input.mousePosition = from + (to - from) * ((float)i / steps);
                Engine.Frame(FrameTime);
            }
        }
        else if (command == "release 0")
        {
            Input.mousePressed = false;
            Engine.Frame(FrameTime);
        }
        else if (command == "wait 1" && numbers[0] >= 0)
        {
            for (int i = 0; i < Math.Round(numbers[0] / FrameTime); i++) { Engine.Frame(FrameTime); }
        }
        else
        {
            Console.WriteLine("cannot read: " + line);
            return false;
        }
        return true;
    }

    static void Print()
    {
        Transform ship = Game.Instance.player1.transform;
        Console.WriteLine(Invariant($"ship x {ship.position.x:0.00} health {Singleton<PlayerHealth>.Instance.health:0.00}"));
        foreach (EnergyWell well in Object.FindObjectsOfType<EnergyWell>())
        {
            Console.WriteLine(Invariant($"well {Name(well.Element)} {well.GetComponent<SpriteRenderer>().color} energy {well.Energy:0.00}"));
        }
        foreach (ElementalSphere sphere in Object.FindObjectsOfType<ElementalSphere>())
        {
            bool triggering = (bool)typeof(ElementalSphere).GetField("_isTriggering", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(sphere);
            Transform ring = sphere.transform.parent;
            Console.WriteLine(Invariant($"sphere {Name(sphere.Element)} {sphere.Shape} energy {sphere.Energy:0.00} scale {sphere.transform.localScale.x:0.00} at {sphere.transform.position}, pixel ({400 + 60 * sphere.transform.position.x:0}, {300 + 60 * sphere.transform.position.y:0})")
                + (sphere.IsTriggerable ? " triggerable" : "") + (triggering ? " triggering" : "")
                + (ring == null ? " on no ring" : " on " + ring.gameObject.name + " " + sphere.direction));
        }
        foreach (Projectile shot in Object.FindObjectsOfType<Projectile>())
        {
            Console.WriteLine(Invariant($"{shot.gameObject.name} at {shot.transform.position} damage {shot.damage:0.00} scale {shot.transform.localScale.x:0.00}"));
        }
        Console.WriteLine(Invariant($"game over {(Game.Instance.gameOverModal.activeSelf ? "shown" : "hidden")}, time scale {Time.timeScale}"));
    }

    static string Invariant(FormattableString text) { return FormattableString.Invariant(text); }

    static string Name(Element element) { return Elements.First(e => e.element == element).name; }

    //==========================================================================
    // THE SCENE
    //==========================================================================
    /// <summary>
    /// The scene a scene file would hold. The camera shows 800 x 600 pixels as 13.33 x 10 units
    /// round the origin: 60 pixels a unit, pixel (400, 300) at (0, 0).
    /// </summary>
    static void BuildScene()
    {
        Make("Main camera", new Vector3(0, 0, -10)).AddComponent<Camera>();

        GameObject explosion = Prefab("Explosion");
        explosion.AddComponent<Projectile>().speed = 0;
        explosion.AddComponent<ExplosionScaling>();
        GameObject shot = Prefab("AOE shot");
        shot.AddComponent<Projectile>().damage = .1f;
        shot.AddComponent<AOEShot>().explosion = explosion;
        ShipController ship = Make("Ship", new Vector3(0, -4)).AddComponent<ShipController>();
        ship.weapons = new[] { shot };
        ship.gameObject.AddComponent<PlayerHealth>();

        Game game = Make("Game", Vector3.zero).AddComponent<Game>();
        game.player1 = ship;
        Box(Make("Game bounds", Vector3.zero), new Vector3(800 / 60f, 10, 1), false).gameObject.AddComponent<GameBounds>();

        ElementalMaterials materials = Make("Elemental materials", Vector3.zero).AddComponent<ElementalMaterials>();
        materials.soulMaterial = Material("Soul");
        materials.electricMaterial = Material("Electricity");
        materials.plasmaMaterial = Material("Plasma");
        materials.fireMaterial = Material("Fire");
        materials.mercuryMaterial = Material("Mercury");
        materials.lifeMaterial = Material("Life");
        materials.voidMaterial = Material("Void");
        ElementalCommandFactory factory = Make("Elemental command factory", Vector3.zero).AddComponent<ElementalCommandFactory>();
        factory.soulSound = new AudioClip { name = "soul" };
        factory.electricSound = new AudioClip { name = "electric" };
        factory.plasmaSound = new AudioClip { name = "plasma" };
        factory.fireSound = new AudioClip { name = "fire" };
        factory.mercurySound = new AudioClip { name = "mercury" };
        factory.lifeSound = new AudioClip { name = "life" };

        ElementalSpawner spawner = Make("Elemental spawner", new Vector3(-3, 0)).AddComponent<ElementalSpawner>();
        spawner.soulWell = Well("Soul well", 2);
        spawner.plasmaWell = Well("Plasma well", 0);
        spawner.mercuryWell = Well("Mercury well", -2);
        spawner.infinityQueue = Make("Infinity queue", Vector3.zero).AddComponent<InfintyQueue>();
        GameObject sphere = Prefab("Elemental sphere");
        ElementalSphere elemental = sphere.AddComponent<ElementalSphere>();
        elemental.shapeTransform = Make("Shapes", Vector3.zero, sphere.transform).transform;
        elemental.cube = Shape("Cube", elemental.shapeTransform);
        elemental.pyramid = Shape("Pyramid", elemental.shapeTransform);
        elemental.torus = Shape("Torus", elemental.shapeTransform);
        elemental.useWhiteBackground = true;
        sphere.AddComponent<Draggable>();
        sphere.AddComponent<AttachableShape>();
        sphere.AddComponent<ShapeOnRing>();
        sphere.AddComponent<AudioSource>();
        Box(sphere, Vector3.one, true);
        spawner.spherePrefab = sphere;

        // Behind the spheres, so that a tap reaches a sphere on a ring before the ring.
        GameObject rings = Make("Rings", new Vector3(3.5f, 0, 1));
        rings.tag = "Ring";
        Box(rings, new Vector3(6, 4, 2), true);
        RingManager ringManager = rings.AddComponent<RingManager>();
        ringManager.clockwiseRing = Make("clockwise ring", new Vector3(-1.5f, 0), rings.transform).transform;
        ringManager.counterClockwiseRing = Make("counterclockwise ring", new Vector3(1.5f, 0), rings.transform).transform;

        GameObject modal = Make("Game over", new Vector3(0, 0, -5));
        GameObject button = Make("Restart button", new Vector3(0, -1), modal.transform);
        Box(button, new Vector3(2, 1, 1), false);
        modal.AddComponent<GameOver>().restartButton = button.AddComponent<Button>();
        modal.SetActive(false);
        game.gameOverModal = modal;
    }

    static GameObject Make(string name, Vector3 localPosition, Transform parent = null)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.parent = parent;
        gameObject.transform.localPosition = localPosition;
        return gameObject;
    }

    static GameObject Prefab(string name)
    {
        GameObject prefab = Make(name, Vector3.zero);
        prefab.AddComponent<Renderer>();
        Engine.Prefab(prefab);
        return prefab;
    }

    static BoxCollider Box(GameObject gameObject, Vector3 size, bool trigger)
    {
        BoxCollider box = gameObject.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    static Material Material(string element)
    {
        return new Material { name = element, color = Elements.First(e => e.name == element).element.Color };
    }

    static EnergyWell Well(string name, float y)
    {
        GameObject well = Make(name, new Vector3(-5, y));
        well.AddComponent<SpriteRenderer>().sprite = new Sprite { bounds = new Bounds(Vector3.zero, Vector3.one) };
        Box(well, Vector3.one, false);
        return well.AddComponent<EnergyWell>();
    }

    static GameObject Shape(string name, Transform parent)
    {
        GameObject shape = Make(name, Vector3.zero, parent);
        shape.AddComponent<Renderer>();
        return shape;
    }
}
