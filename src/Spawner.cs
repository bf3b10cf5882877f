/*
 * Base for timed spawners: after a delay it calls Spawn, then waits until SetReady re-arms it.
 */
using UnityEngine;

public abstract class Spawner : MonoBehaviour {
    
    public float minSpawnTime = 15, maxSpawnTime = 30;
    private float currentSpawnTime;
    
    /// <summary>
    /// Static, so every Spawner subclass in the scene shares one ready flag and one countdown gate.
    /// </summary>
    public static bool isReady = true;
    protected abstract void Spawn();

	void Start () {
        // A new scene has nothing spawned, whatever the last one left.
        isReady = true;
        currentSpawnTime = minSpawnTime;
    }
	
	void Update () {
		if(isReady)
        {
            currentSpawnTime -= Time.deltaTime;

            if(currentSpawnTime < 0)
            {
                Spawn();
                isReady = false;

                // Later delays are drawn between minSpawnTime and maxSpawnTime; only the first
                // uses minSpawnTime.
                currentSpawnTime = Random.RandomRange(minSpawnTime, maxSpawnTime);
            }
        }
	}

    protected void SetReady()
    {
        isReady = true;
    }
}
