// The host's part of the game: the scene that the scripts look objects up in, built in code,
// blank placeholder assets under the paths that the scripts load, and frames run from typed keys.
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Build must run before Step or Describe, since Describe finds "Main Camera", "Player", "Cube",
/// "GameObject" and each "&lt;colour&gt;Light" by name, and renaming any of them in Build breaks
/// it.
/// </summary>
public static class Scene
{
    /// <summary>
    /// The index sets each colour's material, "Materials/Ammo" + (index + 1): Red gets Ammo1 and
    /// Cyan gets Ammo6.
    /// </summary>
    private static readonly string[] Colours = { "Red", "Pink", "Green", "Yellow", "Blue", "Cyan" };

    public static void Build()
    {
        // Reset empties the scene, assets, log and pressed keys, so Build can run again from a
        // blank state; it must come first because the adds below write into those lists.
        Engine.Reset();
        foreach (string sound in new[] { "Enemy_Pop_Sound", "Ammo_Pick_Sound", "Laser_Shoot_Sound", "Thud_Sound" })
        {
            Resources.Add(sound, new AudioClip { name = sound });
        }
        // Eight materials: "No Name", "Ammo", then Ammo1 to Ammo6 from Range(1, 6).
        foreach (string material in new[] { "Materials/No Name", "Materials/Ammo" }.Concat(Enumerable.Range(1, 6).Select(i => "Materials/Ammo" + i)))
        {
            Resources.Add(material, new Material { name = material });
        }
        foreach (string mesh in new[] { "Models/bullet", "Assets/Enemy" })
        {
            Resources.Add(mesh, new Mesh { name = mesh });
        }

        new GameObject("Main Camera", typeof(CameraControl)).transform.position = new Vector3(75, 150, 26);
        GameObject player = new GameObject("Player", typeof(Movement), typeof(LaserShooter), typeof(AudioSource), typeof(Collider));
        player.transform.position = new Vector3(2, 1, -10);
        player.GetComponent<Collider>().isTrigger = true;
        // Set before the frame at the end of Build, which is the first to call any script's Start.
        player.GetComponent<Movement>().NumberOfReloadMoves = 2;
        new GameObject("Cube", typeof(Rotation), typeof(AudioSource));
        new GameObject("GameObject");
        for (int c = 0; c < Colours.Length; c++)
        {
            new GameObject(Colours[c] + "Side", typeof(ColourController)).GetComponent<ColourController>().color = Colours[c];
            for (int i = 1; i <= 4; i++)
            {
                // Four renderers per colour, such as "Red1" to "Red4" for c = 0, each showing
                // Ammo1.
                new GameObject(Colours[c] + i, typeof(MeshRenderer)).GetComponent<MeshRenderer>().material = (Material) Resources.Load("Materials/Ammo" + (c + 1));
            }
            // Starting at 1 keeps Describe's dark list empty until something sets an intensity to
            // exactly 0.
            new GameObject(Colours[c] + "Light", typeof(Light)).GetComponent<Light>().intensity = 1;
        }

        // Offsets add to the level's start, so the Enemy stands at (2, 1, -10) + (6, 0, 0) = (8,
        // 1, -10), six units right of the player.
        Level("Level1", new Vector3(2, 1, -10), ("Enemy", typeof(EnemyController), new Vector3(6, 0, 0)), ("StatonaryEnemy", typeof(StatonaryEnemy), new Vector3(-5, 0, 0)),
            ("AmmoEnemy", typeof(AmmoEnemyController), new Vector3(0, 0, -5)), ("Wall", null, new Vector3(0, 0, 1)));
        Level("Level2", new Vector3(-101, 1, -10), ("Wall", null, new Vector3(0, 0, 1)));
        Level("Level3", new Vector3(-166, 1, -10), ("Wall", null, new Vector3(0, 0, 1)));
        // One frame runs every script's Start, so the first Describe shows the state after it.
        Engine.Frame();
    }

    // A level prefab put into Resources, and one of it in the scene; enemies are triggers, walls plain colliders
    private static void Level(string name, Vector3 start, params (string name, Type script, Vector3 offset)[] parts)
    {
        GameObject level = new GameObject(name);
        foreach (var part in parts)
        {
            GameObject gameObject = new GameObject(part.name, typeof(Collider));
            if (part.script != null)
            {
                gameObject.AddComponent(part.script);
            }
            // Only scripted parts are triggers; walls stay plain colliders, the only kind
            // Physics.Raycast can hit.
            gameObject.GetComponent<Collider>().isTrigger = part.script != null;
            gameObject.transform.position = start + part.offset;
            gameObject.transform.parent = level.transform;
        }
        // This comes after the parts are parented, so Resources.Add takes the level and every
        // child out of the scene together.
        Resources.Add(name, level);
        // Instantiate names the copy "Level1(Clone)"; renaming it back lets a lookup by the
        // level's name find the copy.
        Object.Instantiate(level).name = name;
    }

    // Presses a key (none for an empty name) for one frame, then runs half a second of frames
    public static void Step(string key)
    {
        if (key != "")
        {
            // The pressed set is cleared at the end of a frame, so the key counts as down in only
            // the first of the frames below.
            Input.Press(key);
        }
        // 30 frames of 1/60 s each come to 0.5 s of game time.
        for (int i = 0; i < 30; i++)
        {
            Engine.Frame();
        }
    }

    // What a player would see, with the sounds and script errors since the last look
    public static string Describe()
    {
        CameraControl camera = GameObject.Find("Main Camera").GetComponent<CameraControl>();
        GameObject player = GameObject.Find("Player");
        string text = "level " + camera.currentLevel + ", camera " + camera.transform.position + ", level input " + (camera.navInputAvailable ? "on" : "off") + ", play input " + (camera.playInputAvailable ? "on" : "off")
            + "\nplayer " + (player == null ? "gone" : player.transform.position + ", counters " + player.GetComponent<Movement>().Ammo)
            + "\nfaces " + GameObject.Find("Cube").GetComponent<Rotation>().currentRotation + ", model " + GameObject.Find("GameObject").transform.rotation;
        // Lists every object with a collider except the player and walls, so enemies show with
        // their positions and, where they have a renderer, their material's name.
        foreach (GameObject gameObject in Object.FindObjectsOfType(typeof(Collider)).Select(c => ((Collider) c).gameObject).Where(g => g.name != "Player" && g.name != "Wall"))
        {
            MeshRenderer renderer = gameObject.GetComponent<MeshRenderer>();
            text += "\n" + gameObject.name + " " + gameObject.transform.position + (renderer == null ? "" : " " + renderer.material.name);
        }
        // A colour is dark only when its light's intensity is exactly 0.
        text += "\ndark: " + string.Join(", ", Colours.Where(c => GameObject.Find(c + "Light").GetComponent<Light>().intensity == 0));
        foreach (string line in Engine.log)
        {
            text += "\n" + line;
        }
        // Clearing the log makes each call show only the sounds and errors since the previous one.
        Engine.log.Clear();
        return text;
    }
}
