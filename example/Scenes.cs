/*
 * Lays out each scene in code and registers its builder with World under a name and build index.
 * Builders make objects through Make, attach engine components and game scripts, and wire script
 * fields directly or, by field name, through Set. Each builder calls Fill last, except
 * BuildMenuController, which then sets the quality slider's range. Fill gives every serialized
 * field still left empty a placeholder.
 */
using System;
using System.Linq;
using System.Reflection;
using EVP;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code, as the editor's scene files would, and registers it with the
/// stand-in engine under its name and build index.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Eight part names; AddParts makes three tiers of each, 24 objects such as ugFrontBumper1 or
    /// ugBack3.
    /// </summary>
    private static readonly string[] Parts =
        { "FrontBumper", "BackBumper", "FrontArmor", "BackArmor", "Spoiler", "Suspension", "Motor", "Back" };

    public static void Register()
    {
        // The four arena scenes share BuildArena, so they are laid out identically.
        World.RegisterScene("Menu", 0, BuildMenu);
        World.RegisterScene("DayTime", 1, BuildArena);
        World.RegisterScene("NightTime", 2, BuildArena);
        World.RegisterScene("PlayScene", 3, BuildArena);
        World.RegisterScene("ChallengeScene", 4, BuildArena);
        World.RegisterScene("MenuController", 5, BuildMenuController);
    }

    /// <summary>
    /// The main menu: MenuManager, the orbiting camera and the showroom car with its 24 parts and
    /// 10 bodies, the 8 maps with their locks, the modes and difficulties.
    /// </summary>
    private static void BuildMenu()
    {
        var car = Make("ShowroomCar", Vector3.zero);
        var camera = MakeCamera(new Vector3(0, 2, -7));
        camera.AddComponent<CameraAround>().target = car.transform;

        var menu = Make("MenuManager", Vector3.zero).AddComponent<MenuManager>();
        AddParts(menu, car);
        menu.skinnedBodies = Bodies(car);
        // Eight hidden maps, each holding a hidden Lock child with a Button.
        menu.maps = Enumerable.Range(0, 8).Select(i =>
        {
            var map = Make("Map" + i, Vector3.zero, active: false);
            Make("Lock", Vector3.zero, map.transform, active: false).AddComponent<Button>();
            return map;
        }).ToArray();
        menu.modes = Enumerable.Range(0, 2).Select(i => Make("Mode" + i, Vector3.zero, active: false)).ToArray();
        menu.diff = Enumerable.Range(0, 3).Select(i => Make("Diff" + i, Vector3.zero, active: false)).ToArray();
        menu.toggles = Enumerable.Range(1, 9).Select(i =>
        {
            var toggle = Make("ToolToggle" + i, Vector3.zero);
            toggle.AddComponent<Toggle>();
            return toggle;
        }).ToArray();
        menu.mapPanels = Enumerable.Range(0, 8).Select(i => Make("MapPanel" + i, Vector3.zero)).ToArray();
        var buy = Make("buyButton", Vector3.zero);
        menu.buyButton = buy.AddComponent<Button>();
        buy.AddComponent<Image>();
        // Runs last, so only fields the lines above left empty get placeholders.
        Fill(menu);
    }

    /// <summary>
    /// An arena: GameController, the player's car on the spawns' ring, the AI car and boss prefabs,
    /// the center and edge triggers and the pack spawner.
    /// </summary>
    private static void BuildArena()
    {
        MakeCamera(new Vector3(0, 30, -30));
        Make("CanvasCotroller", Vector3.zero).AddComponent<CanvasController>();

        var wreck = Make("Wreck", Vector3.zero, tag: "DestroyedCar");
        wreck.AddComponent<SphereCollider>().radius = 1.5f;
        World.MakePrefab(wreck);
        var crash = World.MakePrefab(Make("Crash", Vector3.zero));
        var tirePop = World.MakePrefab(Make("TirePop", Vector3.zero));
        var explosion = Make("Explosion", Vector3.zero);
        // This one ParticleSystem, on the Explosion prefab, is the explosion effect of every car
        // built below, player and enemies alike.
        var explosionEffect = explosion.AddComponent<ParticleSystem>();
        World.MakePrefab(explosion);

        // Builds a car with a Rigidbody of the given mass, a drive force for VehicleController and
        // a CarHealth wired to its own children and to the shared prefabs.
        GameObject Car(string name, string tag, float mass, float force)
        {
            var car = Make(name, Vector3.zero, tag: tag);
            car.AddComponent<Rigidbody>().mass = mass;
            car.AddComponent<SphereCollider>().radius = 1.5f;
            car.AddComponent<VehicleController>().maxDriveForce = force;
            var health = car.AddComponent<CarHealth>();
            health.name = name;
            // frontPoint sits 1.5 ahead along the car's local z, at the edge of its collider.
            health.frontPoint = Make("frontPoint", new Vector3(0, 0, 1.5f), car.transform).transform;
            health.whiteSmoke = Make("whiteSmoke", Vector3.zero, car.transform).AddComponent<ParticleSystem>();
            health.blackSmoke = Make("blackSmoke", Vector3.zero, car.transform).AddComponent<ParticleSystem>();
            health.expolison = explosionEffect;
            health.destroyedCarPrefab = wreck;
            health.crashPrefab = crash;
            health.crashtirePopPrefab = tirePop;
            health.mat = new Material { name = name };
            return car;
        }

        // Force over mass gives the full-throttle push: 80000 / 1200 ≈ 66.7 for the player, 50 for
        // the Car enemies, 55 for the bosses. Against the stub VehicleController's drag of 0.125 ×
        // speed², these level off near 23.1, 20 and 21 units per second.
        var player = Car("Player", "Player", 1200, 80000);
        player.AddComponent<MobileInput>();
        Fill(player.GetComponent<CarHealth>());

        GameObject Enemy(string name, float mass, float force)
        {
            var car = Car(name, "Car", mass, force);
            car.AddComponent<AiCarInput>();
            car.AddComponent<CarAi>();
            return World.MakePrefab(car);
        }

        var game = Make("GameController", Vector3.zero).AddComponent<GameController>();
        game.carsPrefab = Enumerable.Range(0, 6).Select(i => Enemy("Car" + i, 1200, 60000)).ToArray();
        game.bosses = Enumerable.Range(0, 4).Select(i => Enemy("Boss" + i, 2000, 110000)).ToArray();
        // The spawn rings face the center, 12 and 18 units out.
        Set(game, "carSpawns", Ring("Spawn", 12f, 0f));
        Set(game, "carSpawnsOpened", Ring("OpenSpawn", 18f, 0f));
        AddParts(game, player);
        game.skinnedBodies = Bodies(player);

        foreach (var arena in new[] { "Colosseum", "Football", "Junkyard", "UnderContst" })
        {
            var map = Make("map" + arena, Vector3.zero, active: false);
            // Fields named 'map' plus the arena, plus 'Close' or 'Fence' for its inner wall ring
            // at 24 and outer ring at 30; all start hidden.
            Set(game, "map" + arena, map);
            Set(game, "map" + arena + "Close", Walls("map" + arena + "Close", map, 24f));
            Set(game, "map" + arena + "Fence", Walls("map" + arena + "Fence", map, 30f));
        }

        var center = Make("Center", Vector3.zero, tag: "Center");
        var centerTrigger = center.AddComponent<SphereCollider>();
        centerTrigger.radius = 4f;
        centerTrigger.isTrigger = true;
        center.AddComponent<CenterScript>();
        // Six edge triggers at radius 21, each of radius 3, reach from 18 out to 24, the inner
        // wall ring's radius.
        foreach (var edge in Ring("EdgeTrigger", 21f, 0f))
        {
            var trigger = edge.AddComponent<SphereCollider>();
            trigger.radius = 3f;
            trigger.isTrigger = true;
            edge.AddComponent<FindEnemytrigger>();
        }

        var spawner = Make("ItemSpawnManager", Vector3.zero).AddComponent<ItemSpawnManager>();
        spawner.packs = new[] { "NitroPack", "HealthPack" }.Select(name =>
        {
            var pack = Make(name, Vector3.zero, tag: "Pack");
            pack.AddComponent<Rigidbody>().mass = 10f;
            pack.AddComponent<SphereCollider>().radius = 0.5f;
            return World.MakePrefab(pack);
        }).ToArray();
        spawner.packSpawns = Ring("PackSpawn", 8f, 4f).Select(s => s.transform).ToArray();
        Fill(game);
    }

    /// <summary>
    /// The second menu, for MenuController, with its panels and settings panel; its music plays on
    /// awake.
    /// </summary>
    private static void BuildMenuController()
    {
        // The camera's music starts while the scene is built, so the first print already shows it
        // playing.
        MakeCamera(new Vector3(0, 2, -7)).GetComponent<AudioSource>().Play();
        var controller = Make("MenuController", Vector3.zero).AddComponent<MenuController>();
        Fill(controller);
        // Overrides the 100 that Fill gives every new Slider; this works only because Fill created
        // the settings panel and its slider.
        controller.settingsPanel.qualitySlider.maxValue = 4;
    }

    private static GameObject Make(string name, Vector3 position, Transform parent = null, string tag = null,
        bool active = true)
    {
        var go = new GameObject(name);
        if (tag != null)
        {
            go.tag = tag;
        }
        // The parent is set before localPosition, so the position is relative to it; SetActive
        // comes last.
        go.transform.parent = parent;
        go.transform.localPosition = position;
        go.SetActive(active);
        return go;
    }

    private static GameObject MakeCamera(Vector3 position)
    {
        var camera = Make("Main Camera", position, tag: "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        return camera;
    }

    /// <summary>
    /// Six points on a ring around the center, each facing it.
    /// </summary>
    private static GameObject[] Ring(string name, float radius, float height) =>
        Enumerable.Range(0, 6).Select(i =>
        {
            // Points lie 60° apart. For i = 1, x = 0.866 × radius and z = 0.5 × radius, and the
            // yaw of 60 + 180 = 240° gives a forward of (-0.866, 0, -0.5), pointing back at the
            // center.
            var angle = i * Math.PI / 3;
            var point = Make(name + i, new Vector3((float) Math.Sin(angle) * radius, height, (float) Math.Cos(angle) * radius));
            point.transform.rotation = Quaternion.Euler(0, (float) (angle * 180 / Math.PI) + 180, 0);
            return point;
        }).ToArray();

    /// <summary>
    /// The 24 upgrade parts as children of the car, tagged "BuyableItem", each set on the script's
    /// field of the same name.
    /// </summary>
    private static void AddParts(object script, GameObject car)
    {
        foreach (var tier in new[] { 1, 2, 3 })
        {
            foreach (var part in Parts)
            {
                // Tiers form the outer loop, so all tier-1 parts come first; the fourth argument
                // is the tag.
                Set(script, "ug" + part + tier, Make("ug" + part + tier, Vector3.zero, car.transform, "BuyableItem"));
            }
        }
    }

    /// <summary>
    /// A ring of wall posts around the center, shown with its map layout.
    /// </summary>
    private static GameObject Walls(string name, GameObject map, float radius)
    {
        var walls = Make(name, Vector3.zero, map.transform, active: false);
        // 48 posts 7.5° apart: at radius 24 they stand about 3.14 apart and at 30 about 3.93, both
        // less than a post's diameter of 4, so each ring closes.
        for (var i = 0; i < 48; i++)
        {
            var angle = i * Math.PI / 24;
            var post = Make("Wall", new Vector3((float) Math.Sin(angle) * radius, 0, (float) Math.Cos(angle) * radius),
                walls.transform);
            post.AddComponent<SphereCollider>().radius = 2f;
        }
        return walls;
    }

    private static GameObject[] Bodies(GameObject car) =>
        Enumerable.Range(0, 10).Select(i => Make("Body" + i, Vector3.zero, car.transform)).ToArray();

    /// <summary>
    /// The field must exist on the target's type under this exact name, public or not; otherwise
    /// GetField returns null and the call throws a NullReferenceException.
    /// </summary>
    private static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .SetValue(target, value);

    /// <summary>
    /// Gives every serialized reference still empty a fresh object named after the field: a
    /// hidden panel for a GameObject, a shown object carrying the component for a component, and
    /// the same for the fields of a serializable class.
    /// </summary>
    private static void Fill(object script)
    {
        // DeclaredOnly leaves out inherited fields; of the rest, public ones and those marked
        // SerializeField are candidates.
        var fields = script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                                                BindingFlags.DeclaredOnly)
            .Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField)));
        // Value-type fields box to non-null values and are never touched; a null string field
        // matches no branch and stays null.
        foreach (var field in fields.Where(f => f.GetValue(script) == null))
        {
            var type = field.FieldType;
            // Transform is checked before Component, and Component before UnityEngine.Object,
            // since each is a subtype of the next.
            if (type == typeof(GameObject))
            {
                field.SetValue(script, Make(field.Name, Vector3.zero, active: false));
            }
            else if (type == typeof(Transform))
            {
                field.SetValue(script, Make(field.Name, Vector3.zero).transform);
            }
            else if (typeof(Component).IsAssignableFrom(type))
            {
                // AddComponent is generic, so it is bound to the field's type by reflection and
                // run on a new shown object.
                var component = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type)
                    .Invoke(Make(field.Name, Vector3.zero), null);
                if (component is Slider slider)
                {
                    slider.maxValue = 100;
                }
                field.SetValue(script, component);
            }
            else if (typeof(UnityEngine.Object).IsAssignableFrom(type))
            {
                // The type needs a public parameterless constructor, or Activator throws.
                var asset = (UnityEngine.Object) Activator.CreateInstance(type);
                asset.name = field.Name;
                field.SetValue(script, asset);
            }
            else if (type.IsArray)
            {
                // Arrays become empty rather than null.
                field.SetValue(script, Array.CreateInstance(type.GetElementType(), 0));
            }
            else if (type.IsDefined(typeof(SerializableAttribute)) && type.IsClass && type != typeof(string))
            {
                // string is excluded above because it is a class marked Serializable; the new
                // instance is filled the same way before it is stored.
                var value = Activator.CreateInstance(type);
                Fill(value);
                field.SetValue(script, value);
            }
        }
    }
}
