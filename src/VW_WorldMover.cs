/*
 * Scrolls the seabed by moving a row of three pooled blocks along +x and recycling them: when the
 * middle block passes 70% of a block width, the front block is cleared and returned to the pool
 * and a fresh one is added behind. Each new block is filled with random plants, corals,
 * decorations and rocks, plus gap peaks at random heights. A coroutine spawns enemies at random
 * intervals, and notifications drive the speed: passes add acceleration, a touch or death makes it
 * slow to a stop, and a reset restores the starting speed.
 */
using UnityEngine;
using System.Collections;

public class VW_WorldMover : MonoBehaviour
{
    public GameObject worldBlock;
    public GameObject PeakPass;
    public GameObject[] vegetations;

    /// <summary>
    /// Ordered front to back: world[0] has moved farthest along +x and world[2] is the newest, at
    /// the back.
    /// </summary>
    GameObject[] world;
    /// <summary>
    /// Current scroll speed; movSpeed is only its starting value.
    /// </summary>
    float _moveSpeed = 10;
    VW_WorldInfo wi;
    public float movSpeed = 10;
    public float acceleration = 0.1f;
    public float desacceleration = 5f;
    public float blockWidth = 100;

    //Peaks configurable values
    public float minPeakDist = 10;
    public float maxPeakDist = 30;
    public float lowestPeakPosition = 5;
    public float highestPeakPosition = 15;

    //world configurable values
    public float minSeabedVegetationDistance = 3;
    public float maxSeabedVegetationDistance = 8;
    public float minSeabedCoralDistance = 3;
    public float maxSeabedCoralDistance = 10;
    public float minSeabedDecorationsDistance = 5;
    public float maxSeabedDecorationsDistance = 10;

    //enemies configurable values
    public float minEnemyHeight = 1f;
    public float maxEnemyHeight = 5f;
    public float minEnemySpeed = 1;
    public float maxEnemySpeed = 5;
    public float minTimeBetweenEnemies = 2;
    public float maxTimeBetweenEnemies = 5;

    bool bSpawnEnemies;
    Quaternion rightDirection;
    Quaternion leftDirection;

    VW_Consts.ControllerState controllerState;

    void Start()
    {
        rightDirection = Quaternion.Euler(Vector3.left);
        leftDirection = Quaternion.Euler(Vector3.right);
        wi = VW_WorldInfo.Instance;
        world = new GameObject[3];
        world[0] = VW_Spawner.Spawn(worldBlock, new Vector3(0 + blockWidth, 0, 0), Quaternion.identity);
        world[1] = VW_Spawner.Spawn(worldBlock, new Vector3(0, 0, 0), Quaternion.identity);
        world[2] = VW_Spawner.Spawn(worldBlock, new Vector3(0 - blockWidth, 0, 0), Quaternion.identity);

        SetWorldBlock(world[0].transform, 5, 3);
        SetWorldBlock(world[1].transform, 5, 3);
        SetWorldBlock(world[2].transform, 5, 3);

        // Only the rear block gets peaks at start, which leaves the two blocks ahead of it clear.
        SetPeaks(world[2].transform);

        VW_NotificationCenter.DefaultCenter().AddObserver(this, VW_Consts.on_game_reset);
        VW_NotificationCenter.DefaultCenter().AddObserver(this, VW_Consts.on_peak_pass);
        VW_NotificationCenter.DefaultCenter().AddObserver(this, VW_Consts.on_game_dead);
        VW_NotificationCenter.DefaultCenter().AddObserver(this, VW_Consts.on_peak_touch);

        StartSpawningEnemies();
        _moveSpeed = movSpeed;
        controllerState = VW_Consts.ControllerState.None;
    }

    void Update()
    {
        if (controllerState == VW_Consts.ControllerState.Dead)
        {
            // After death the speed drops by desacceleration per second and is clamped at 0, e.g.
            // 10 at 5 per second stops in 2 seconds; the blocks keep moving until then.
            _moveSpeed -= desacceleration * Time.deltaTime;
            if (_moveSpeed < 0)
            {
                _moveSpeed = 0;
            }
        }
        foreach (GameObject g in world)
        {
            g.transform.Translate(Vector3.right * _moveSpeed * Time.deltaTime);
        }

        //as we are approaching the end of first block we create another one on back
        if (world[1].transform.position.x > 0 + blockWidth * 0.7f)
        {
            // With blockWidth 100 this runs once the middle block passes x = 70, when the front
            // block is near 170; its peaks and scenery go back to the pool before the block itself
            // does.
            ResetDecorations(world[0].transform);
            VW_Spawner.Destroy(world[0]);
            world[0] = world[1];
            world[1] = world[2];
            world[2] = VW_Spawner.Spawn(worldBlock, new Vector3(world[1].transform.position.x - blockWidth, 0, 0), Quaternion.identity);

            SetWorldBlock(world[2].transform, 5, 3);
            SetPeaks(world[2].transform);
        }
    }

    void SetWorldBlock(Transform newParent, float zPos, float variation)
    {
        // Rocks reuse the decoration spacing, and every layer is placed around z -5 with a spread
        // of 10.
        SetVegetation(newParent, minSeabedVegetationDistance, maxSeabedVegetationDistance, -5, 10);
        SetCorals(newParent, minSeabedCoralDistance, maxSeabedCoralDistance, -5, 10);
        SetDecorations(newParent, minSeabedDecorationsDistance, maxSeabedDecorationsDistance, -5, 10);
        SetRocks(newParent, minSeabedDecorationsDistance, maxSeabedDecorationsDistance, -5, 10);

    }

    void SetPeaks(Transform newParent)
    {
        float dist = 0;
        // Spacing accumulates until it comes within maxPeakDist of the end, so the last step stays
        // inside the block: with width 100 and a maximum of 30 the loop stops past 70 and the last
        // offset is below 100, giving local x between -50 and +50.
        while (dist < blockWidth - maxPeakDist)
        {
            dist = dist + Random.Range(minPeakDist, maxPeakDist);
            GameObject created = VW_Spawner.Spawn(PeakPass, new Vector3(newParent.position.x + dist - blockWidth * 0.5f, Random.Range(lowestPeakPosition, highestPeakPosition), 0), Quaternion.identity);
            created.tag = VW_Consts.tag_Peak;
            // Parenting makes the peak move with its block and lets ResetPeaks and
            // ResetDecorations find it.
            created.transform.parent = newParent;
        }

    }

    void SetVegetation(Transform newParent, float minDist, float maxDist, float zPos, float variation)
    {
        float dist = 0;
        while (dist < blockWidth - maxDist)
        {
            dist = dist + Random.Range(minDist, maxDist);
            // With the values SetWorldBlock passes, z = -5 + [0, 10] - 5 puts each plant between
            // -10 and 0; y is always 0, the seabed.
            GameObject created = wi.InstantiateFoliage(1, new Vector3(newParent.position.x + dist - blockWidth * 0.5f, 0, zPos + Random.Range(0, variation) - variation * 0.5f));
            created.transform.parent = newParent;
        }
    }

    void SetCorals(Transform newParent, float minDist, float maxDist, float zPos, float variation)
    {
        float dist = 0;
        while (dist < blockWidth - maxDist)
        {
            dist = dist + Random.Range(minDist, maxDist);
            GameObject created = wi.InstantiateCoral(1, new Vector3(newParent.position.x + dist - blockWidth * 0.5f, 0, zPos + Random.Range(0, variation) - variation * 0.5f));
            created.transform.parent = newParent;
        }
    }
    void SetDecorations(Transform newParent, float minDist, float maxDist, float zPos, float variation)
    {
        float dist = 0;
        while (dist < blockWidth - maxDist)
        {
            dist = dist + Random.Range(minDist, maxDist);
            GameObject created = wi.InstantiateDecoration(1, new Vector3(newParent.position.x + dist - blockWidth * 0.5f, 0, zPos + Random.Range(0, variation) - variation * 0.5f));
            created.transform.parent = newParent;
        }
    }
    void SetRocks(Transform newParent, float minDist, float maxDist, float zPos, float variation)
    {
        float dist = 0;
        while (dist < blockWidth - maxDist)
        {
            dist = dist + Random.Range(minDist, maxDist);
            GameObject created = wi.InstantiateRock(1, new Vector3(newParent.position.x + dist - blockWidth * 0.5f, 0, zPos + Random.Range(0, variation) - variation * 0.5f));
            created.transform.parent = newParent;
        }
    }

    void SpawnEnemy()
    {
        // Enemies from the +x side (x = 40) get the rolled speed, while those from -40 get double
        // speed and are turned 180 degrees about y; depth is between -20 and -10.
        bool spawnLeftSide = Random.value > 0.5f;
        float nSpeed = Random.Range(minEnemySpeed, maxEnemySpeed);
        GameObject created = wi.InstantiateEnemy(new Vector3(spawnLeftSide ? 40 : -40, Random.Range(minEnemyHeight, maxEnemyHeight), Random.Range(-10f, -20f)), spawnLeftSide ? leftDirection : rightDirection, spawnLeftSide ? nSpeed : nSpeed * 2);
        if (!spawnLeftSide)
        {
            created.transform.Rotate(new Vector3(0, 180, 0));
        }
    }

    void StartSpawningEnemies()
    {
        bSpawnEnemies = true;
        StartCoroutine(SpawnEnemyLoop());
    }

    void StopSpawningEnemies()
    {
        bSpawnEnemies = false;
    }

    IEnumerator SpawnEnemyLoop()
    {
        // The flag is checked only after each wait, so clearing it lets one pending wait finish
        // and then spawns nothing more.
        while (bSpawnEnemies)
        {
            SpawnEnemy();
            yield return new WaitForSeconds(Random.Range(minTimeBetweenEnemies, maxTimeBetweenEnemies));
        }

        yield break;
    }

    void ResetPeaks()
    {
        Transform trans;
        for (int i = 0; i < 3; i++)
        {
            trans = world[i].transform;
            // VW_Spawner.Destroy deactivates or defers destruction without unparenting, so the
            // child list does not change during the loop.
            foreach (Transform child in trans)
            {
                if (child.gameObject.tag == VW_Consts.tag_Peak)
                {
                    VW_Spawner.Destroy(child.gameObject);
                }
            }
        }
    }

    void ResetDecorations(Transform trans)
    {
        foreach (Transform child in trans)
        {
            if ((child.gameObject.tag == VW_Consts.tag_TempChild) || (child.gameObject.tag == VW_Consts.tag_Peak))
            {
                VW_Spawner.Destroy(child.gameObject);
            }
        }
    }

    public void on_game_reset(VW_Notification notification)
    {
        // Peaks on the three current blocks are removed and not regenerated; only blocks that
        // Update spawns later get new gaps.
        ResetPeaks();
        _moveSpeed = movSpeed;
        controllerState = VW_Consts.ControllerState.Swimming;
    }

    public void on_peak_pass(VW_Notification notification)
    {
        // Each pass adds acceleration, e.g. 10 passes at 0.1 take the speed from 10 to 11.
        _moveSpeed = _moveSpeed + acceleration;
    }

    public void on_game_dead(VW_Notification notification)
    {
        controllerState = VW_Consts.ControllerState.Dead;
    }

    public void on_peak_touch(VW_Notification notification)
    {
        // A touch stops the world the same way a death notification does.
        controllerState = VW_Consts.ControllerState.Dead;
    }
}
