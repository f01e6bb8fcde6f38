/*
 * Holds the prefab lists for seabed plants, corals, decorations, rocks and enemies, and spawns a
 * random one of each kind through the pool. One instance registers itself in Awake, survives scene
 * loads and is reached through the static Instance property, which is cleared on quit. Spawned
 * scenery gets a random yaw, a uniform scale and the "TempChild" tag, which the world mover uses
 * to recycle it.
 */
using UnityEngine;

public class VW_WorldInfo : MonoBehaviour
{
    static VW_WorldInfo _worldInfoInstance;
	
    public GameObject[] fishes;
    public GameObject[] Foliage;
    public GameObject[] Corals;
    public GameObject[] Deco;
    public GameObject[] Rock;
    public GameObject[] Enemies;
    public Texture2D[] loadScreens;
    public GUIStyle[] infoWindowGuiStyles;
    public GUISkin skin;

    GUITexture loadScreen;

    void Awake()
    {
        _worldInfoInstance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
    }

    public static VW_WorldInfo Instance
    {
        get
        {
            // This only logs when the instance is unset; the caller still receives null.
            if (_worldInfoInstance == null)
            {
                Debug.LogError("Wolrd Info Instance is not set!");
            }
            return _worldInfoInstance;
        }
    }

    public void Update()
    {
    }

    public void OnApplicationQuit() {
        _worldInfoInstance = null;
    }

    public GameObject InstantiateFoliage(float sizeMultiplier, Vector3 newPosition)
    {
        // Random.Range with int bounds excludes the upper one, so every index is valid; an empty
        // array makes it return 0 and the lookup throws.
        GameObject created = VW_Spawner.Spawn(Foliage[Random.Range(0, Foliage.Length)], newPosition, Quaternion.Euler(0, Random.Range(0f, 360f), 0));
        created.transform.localScale = new Vector3(sizeMultiplier, sizeMultiplier, sizeMultiplier);
        // The tag marks the object for ResetDecorations when its block is recycled.
        created.tag = VW_Consts.tag_TempChild;
        return created;
    }

    public GameObject InstantiateCoral(float sizeMultiplier, Vector3 newPosition)
    {
        GameObject created = VW_Spawner.Spawn(Corals[Random.Range(0, Corals.Length)], newPosition, Quaternion.Euler(0, Random.Range(0f, 360f), 0));
        created.transform.localScale = new Vector3(sizeMultiplier, sizeMultiplier, sizeMultiplier);
        created.tag = VW_Consts.tag_TempChild;
        return created;
    }

    public GameObject InstantiateDecoration(float sizeMultiplier, Vector3 newPosition)
    {
        GameObject created = VW_Spawner.Spawn(Deco[Random.Range(0, Deco.Length)], newPosition, Quaternion.Euler(0, Random.Range(0f, 360f), 0));
        created.transform.localScale = new Vector3(sizeMultiplier, sizeMultiplier, sizeMultiplier);
        created.tag = VW_Consts.tag_TempChild;
        return created;
    }

    public GameObject InstantiateRock(float sizeMultiplier, Vector3 newPosition)
    {
        GameObject created = VW_Spawner.Spawn(Rock[Random.Range(0, Rock.Length)], newPosition, Quaternion.Euler(0, Random.Range(0f, 360f), 0));
        created.transform.localScale = new Vector3(sizeMultiplier, sizeMultiplier, sizeMultiplier);
        created.tag = VW_Consts.tag_TempChild;
        return created;
    }

    public GameObject InstantiateEnemy(Vector3 newPosition, Quaternion direction, float moveSpeed)
    {
        // Enemies get no tag and no scale change, and their speed is set only when the prefab has
        // a VW_EnemyController.
        GameObject enemy = VW_Spawner.Spawn(Enemies[Random.Range(0, Enemies.Length)], newPosition, direction); 
        VW_EnemyController ec = enemy.GetComponent<VW_EnemyController>();
        if (ec)
        {
            ec.Speed = moveSpeed;
        }
        return enemy;
    }
}
