// The scene, made in code as a scene file would hold it. Art and sound are blank placeholders
// named after the fields they fill; prefabs are inactive templates.
using System.Reflection;
using UnityEngine;

public static class ExampleScene
{
    public static void Load()
    {
        // LoadScene also stops play, so no Awake or Start runs before the host's first Frame, and
        // every field set below is in place first.
        EngineHost.LoadScene();
        Screen.width = 910;
        Screen.height = 512;

        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        camera.AddComponent<AudioListener>();
        camera.transform.position = new Vector3(0, 10, -40);

        // Fills the menu's public Texture2D and AudioClip fields with blank placeholders named
        // after them.
        Placeholders(new GameObject("Menu").AddComponent<VW_Menu>());

        VW_SoundEffectController sound = new GameObject("SoundEffectController").AddComponent<VW_SoundEffectController>();
        Placeholders(sound);
        // Placeholders does not fill arrays. Play counts each clip as playing for its length: 30,
        // 20 or 25 seconds.
        sound.music = new[] { new AudioClip("music0", 30), new AudioClip("music1", 20), new AudioClip("music2", 25) };

        new GameObject("FPS").AddComponent<VW_FPS>();
        new GameObject("BackExit").AddComponent<VW_BackExit>();

        GameObject plant = Prefab("Plant");
        GameObject enemy = Prefab("Enemy");
        // On the inactive template it never runs, because Awake and the frame calls need an active
        // object.
        enemy.AddComponent<VW_EnemyController>();
        VW_WorldInfo info = new GameObject("WorldInfo").AddComponent<VW_WorldInfo>();
        info.Foliage = new[] { plant };
        info.Corals = new[] { Prefab("Coral") };
        info.Deco = new[] { Prefab("Decoration") };
        info.Rock = new[] { Prefab("Rock") };
        info.Enemies = new[] { enemy };

        // A gap that counts a pass, between two pillars that end the run; the lower one reaches
        // far down, so that a fish that is not lifted falls into it.
        GameObject peak = Prefab("Peak");
        // If a collider's size is its full extent around the part, the gap spans y -3 to 3, the
        // lower pillar -403 to -3 and the upper pillar 3 to 13.
        Part(peak, "Gap", 0, 6).AddComponent<VW_PassDetector>();
        Part(peak, "LowerPillar", -203, 400).AddComponent<VW_PeakCollisionDetector>();
        Part(peak, "UpperPillar", 8, 10).AddComponent<VW_PeakCollisionDetector>();

        GameObject block = Prefab("WorldBlock");
        // These are pools of 4 blocks, 30 peaks and 100 plants. A pool whose copies are all active
        // still hands out the next one in turn.
        new GameObject("Spawner").AddComponent<VW_Spawner>().caches = new[] { Cache(block, 4), Cache(peak, 30), Cache(plant, 100) };

        VW_WorldMover mover = new GameObject("WorldMover").AddComponent<VW_WorldMover>();
        mover.worldBlock = block;
        mover.PeakPass = peak;

        GameObject fish = new GameObject("Fish");
        fish.transform.position = new Vector3(0, 30, 0);
        VW_FishController controller = fish.AddComponent<VW_FishController>();
        controller.Fish = fish.AddComponent<Rigidbody>();
        controller.Force = 800;
        controller.maxSpeed = 8;
        fish.AddComponent<Collider>();
        // The model is a child, so an Animator search that starts at the fish finds it here.
        GameObject model = new GameObject("FishModel");
        model.transform.parent = fish.transform;
        model.AddComponent<Animator>();

        // It sits at y -1000 but still gets clicks, because a click on no GUI texture reaches
        // every active object with a collider.
        GameObject clicks = new GameObject("ClickReceiver");
        clicks.transform.position = new Vector3(0, -1000, 0);
        clicks.AddComponent<Collider>();
        clicks.AddComponent<VW_ClickReceiver>();
    }

    static GameObject Prefab(string name)
    {
        GameObject prefab = new GameObject(name);
        prefab.SetActive(false);
        return prefab;
    }

    static GameObject Part(GameObject parent, string name, float y, float height)
    {
        GameObject part = new GameObject(name);
        part.transform.parent = parent.transform;
        part.transform.localPosition = new Vector3(0, y, 0);
        part.AddComponent<Collider>().size = new Vector3(2, height, 2);
        return part;
    }

    static VW_ObjectCache Cache(GameObject prefab, int size)
    {
        return new VW_ObjectCache { prefab = prefab, cacheSize = size };
    }

    /// <summary>
    /// Only public fields typed exactly Texture2D or AudioClip are filled, so arrays and Texture
    /// fields stay as they are. For example, an AudioClip field named hit gets a 0.5 second clip
    /// named hit.
    /// </summary>
    static void Placeholders(Component component)
    {
        foreach (FieldInfo field in component.GetType().GetFields())
        {
            if (field.FieldType == typeof(Texture2D)) field.SetValue(component, new Texture2D { name = field.Name });
            if (field.FieldType == typeof(AudioClip)) field.SetValue(component, new AudioClip(field.Name, 0.5f));
        }
    }
}
