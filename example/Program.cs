// The example does the engine's part: it builds the stage as a scene would, then reads lines such as `d 60` from
// standard input, holds those keys for that many frames through the stand-in and prints what the frames left.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

string line;
// Scene_1 is built before the first line is read, so the first report already has a stage to
// describe. Later builds happen only when a frame changes the active scene.
Stage.Build("Scene_1");
while ((line = Console.ReadLine()) != null)
{
    // Runs of spaces give no empty parts, so 'd   60' splits into the same two parts as 'd 60'.
    string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // A line passes only with exactly two parts, a frame count of zero or more, and keys that are
    // either '-' alone or made only of a, d, k, m and s. For example, 'dx 5' and 'd -1' are
    // rejected, while 'd 0' prints a report without running a frame.
    if (parts.Length != 2 || !int.TryParse(parts[1], out int frames) || frames < 0 || parts[0] != "-" && parts[0].Any(c => !"adkms".Contains(c)))
    {
        Console.WriteLine("usage: KEYS FRAMES, KEYS among a d k m s or - for none, such as 'd 60' or 'dm 1'");
        continue;
    }
    for (int i = 0; i < frames; i++)
    {
        // Keys are set again before every frame because a scene change resets the held keys. '-'
        // keeps no letters and so holds nothing, and a repeated key such as 'dd' holds d once.
        Input.Hold(parts[0].Where(char.IsLetter).Select(c => c.ToString()).ToArray());
        Engine.Frame();
        // LoadScene only marks a scene as pending, and the frame replaces the scene with an empty
        // one at its end. A different active name here therefore means the stage must be rebuilt
        // for that scene before the next frame.
        if (SceneManager.GetActiveScene().name != Stage.scene)
        {
            Stage.Build(SceneManager.GetActiveScene().name);
        }
    }
    // One report is printed per input line, after all of that line's frames.
    Console.WriteLine(Stage.Report());
}

/// <summary>The stage that the scenes hold in the game, built in code with the names the scripts look up.</summary>
public static class Stage
{
    /// <summary>
    /// Name of the scene last built; after each frame it is compared with the active scene.
    /// </summary>
    public static string scene;
    /// <summary>
    /// Top-level objects made by Make, in the order they were made. Child takes its objects out
    /// again, so Report only lists these.
    /// </summary>
    private static readonly List<GameObject> _built = new List<GameObject>();

    public static void Build(string sceneName)
    {
        // Reset must come first: it destroys every object, coroutine, contact and held key of the
        // old scene. Run after the Make calls, it would destroy the new stage too.
        Engine.Reset(sceneName);
        scene = sceneName;
        _built.Clear();
        GameObject camera = Make("Main Camera", 0f, 1.5f, typeof(Camera), typeof(CameraControl));
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0f, 1.5f, -10f);
        GameObject canvas = Make("Canvas", 0f, 0f, typeof(CanvasControl));
        Child(canvas, "Fade", typeof(Image), typeof(Fade));
        Child(Child(canvas, "SerifWindow", typeof(Image), typeof(SerifWindow)), "Text", typeof(Text));
        Child(Make("PlayerHPGauge", 0f, 0f, typeof(HPGauge)), "Gauge");
        // Any scene name other than Scene_2 gets the Scene_1 script.
        Make("Scene", 0f, 0f, typeof(Scene_Init), sceneName == "Scene_2" ? typeof(Scene_2) : typeof(Scene_1));

        // Components are added in this order, and each script's Awake runs as it is added, so a
        // script's Awake sees only the components listed before it.
        GameObject player = Make("Player", 0f, 1f, typeof(Rigidbody), typeof(BoxCollider), typeof(Renderer), typeof(Animator), typeof(StageCharacter), typeof(Player));
        player.tag = "Player";
        GameObject hitbox = Child(player, "AttackHitbox", typeof(BoxCollider));
        hitbox.tag = "AttackPlayer";
        // Child kept the hitbox at the world origin, which under the player at (0, 1) is a local
        // position of (0, -1, 0). This line moves it to 0.75 along x at the player's centre height
        // instead.
        hitbox.transform.localPosition = new Vector3(0.75f, 0f, 0f);
        Box(hitbox, 0f, 0.5f, 0.5f, true);
        // It starts inactive, so contacts and name or tag lookups skip it; the Attack clip is
        // handed this object.
        hitbox.SetActive(false);
        Animator animator = player.GetComponent<Animator>();
        animator.AddClip("Attack", 0.5f, hitbox, "resetAnimationMode");
        animator.AddClip("Damage", 0.5f, null, "resetAnimationMode");

        Floor("Floor", -3f, 14);
        Floor("Floor2", 14f, 10);
        // The enemy has no Rigidbody, so its box takes part in contacts only against boxes whose
        // object or a parent has one, such as the player.
        GameObject enemy = Make("Enemy", 4f, 0.5f, typeof(BoxCollider), typeof(CharacterController), typeof(Renderer), typeof(Animator), typeof(StageCharacter), typeof(Enemy));
        Box(enemy, 0f, 1f, 1f, true);
        enemy.GetComponent<Animator>().AddClip("Damage", 0.5f, null, "resetAnimationMode");
        Box(Make("Item", 7f, 0.5f, typeof(BoxCollider), typeof(Item)), 0f, 1f, 1f, true).GetComponent<Item>()._text = "HP +10";
        Zone("SerifZone", 9f, typeof(HitSerifEvent)).GetComponent<HitSerifEvent>()._texts = new[] { "Hello.", "Mind the hole." };
        // This is a solid box centred 0.5 above y -1, so it spans x 10.5 to 13.5 and y -1 to 0.
        Box(Make("Block_Hole", 12f, -1f, typeof(BoxCollider), typeof(Renderer), typeof(Block_Hole)), 0.5f, 3f, 1f, false);
        Box(Make("Block_Jump", 15f, 0.5f, typeof(BoxCollider), typeof(Block_Jump)), 0f, 1f, 1f, true);
        // There are two BoxColliders here. Box sets only the first, the one GetComponent finds, as
        // a solid slab 3 wide and 0.5 high spanning y 2.5 to 3. The second is set by index below.
        GameObject prop = Make("Block_Prop", 16f, 2.75f, typeof(BoxCollider), typeof(BoxCollider), typeof(Renderer), typeof(Block_Prop));
        Box(prop, 0f, 3f, 0.5f, false);
        BoxCollider under = prop.GetComponents<BoxCollider>()[1];
        // The second box is a trigger centred at y 2 that spans y 1.5 to 2.5, directly under the
        // slab.
        under.center = new Vector3(0f, -0.75f, 0f);
        under.size = new Vector3(3f, 1f, 1f);
        under.isTrigger = true;
        Zone("EventZone", 20f, typeof(Event_001));
        // The warp leads to the other scene: from Scene_1 to Scene_2, and from any other name to
        // Scene_1.
        Zone("WarpZone", 23f, typeof(HitWarpEvent)).GetComponent<HitWarpEvent>()._warpSceneName = sceneName == "Scene_1" ? "Scene_2" : "Scene_1";
    }

    /// <summary>Frame, scene, the player, HP, the gauge, the dialogue, the fade, the camera and the stage objects gone.</summary>
    public static string Report()
    {
        // Only an active object tagged Player is found, and of those the first one made.
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        // InvariantCulture keeps the decimal point a dot whatever the machine's locale. The last
        // field lists built objects that are destroyed, which compare equal to null, or that are
        // inactive in the hierarchy.
        return string.Format(System.Globalization.CultureInfo.InvariantCulture,
            "frame {0} {1} player {2} velocity {3} mode '{4}' hp {5} gauge {6:F2} text '{7}' fade {8:F2} camera {9} gone [{10}]",
            Engine.frameCount, scene, player.transform.position, player.GetComponent<Rigidbody>().velocity,
            player.GetComponent<StageCharacter>().getAnimationMode(), Common.playerHp,
            GameObject.Find("Gauge").transform.localScale.x, GameObject.Find("Text").GetComponent<Text>().text,
            GameObject.Find("Fade").GetComponent<Image>().color.a, GameObject.Find("Main Camera").transform.position,
            string.Join(", ", _built.Where(o => o == null || !o.activeInHierarchy).Select(o => o.name)));
    }

    /// <summary>
    /// Places the object at (x, y, 0), adds the components in the order given and records it as a
    /// top-level object.
    /// </summary>
    private static GameObject Make(string name, float x, float y, params Type[] components)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, y, 0f);
        foreach (Type type in components)
        {
            gameObject.AddComponent(type);
        }
        _built.Add(gameObject);
        return gameObject;
    }

    /// <summary>
    /// The child is made at the origin and then parented. Setting parent keeps the world position,
    /// so the child ends up offset by minus the parent's position unless its localPosition is set
    /// afterwards.
    /// </summary>
    private static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        GameObject child = Make(name, 0f, 0f, components);
        child.transform.parent = parent.transform;
        _built.Remove(child);
        return child;
    }

    /// <summary>
    /// Only the first BoxCollider is set: width along x, height along y, depth 1, with the centre
    /// raised by centerY. The object is returned so that calls can be chained.
    /// </summary>
    private static GameObject Box(GameObject gameObject, float centerY, float width, float height, bool trigger)
    {
        BoxCollider box = gameObject.GetComponent<BoxCollider>();
        box.center = new Vector3(0f, centerY, 0f);
        box.size = new Vector3(width, height, 1f);
        box.isTrigger = trigger;
        return gameObject;
    }

    /// <summary>A floor laid out by Block from a tile prefab, as the editor does when the length is set.</summary>
    private static void Floor(string name, float x, int length)
    {
        // The tile template is inactive and not listed in _built, so it never shows in the
        // report's gone list.
        GameObject tile = new GameObject("Tile");
        tile.AddComponent(typeof(MeshRenderer));
        tile.SetActive(false);
        Block block = (Block)Make(name, x, -1f, typeof(BoxCollider), typeof(Block)).GetComponent(typeof(Block));
        block._obj = tile;
        block._blockLength = length;
        // Nothing in the frame loop runs OnValidate, so it is called here, after both fields are
        // set.
        block.OnValidate();
    }

    /// <summary>A trigger zone that HitEvent draws as red lines, with its event script.</summary>
    private static GameObject Zone(string name, float x, Type script)
    {
        // The zone's trigger is 1 wide and 3 tall, centred at y 1.5, so it spans y 0 to 3.
        return Box(Make(name, x, 1.5f, typeof(MeshFilter), typeof(MeshRenderer), typeof(BoxCollider), typeof(HitEvent), script), 0f, 1f, 3f, true);
    }
}
