/*
 * Spawns a random food prefab under this object through the pool manager every IntervalTime
 * seconds of real time during play, and resets its clock when play ends.
 */
using UnityEngine;

public class FoodSpawner : MonoBehaviour
{
	public float IntervalTime = 15.0f;
    float lastSpawnTime = -15.0f;
    public string[] FoodPrefabName;

    bool inGame = false;

    // Use this for initialization
    void Start() 
    {
		// Starting one interval back makes the first check pass at once: with IntervalTime 15 and
		// realtime 3, tDiff is 18.
		lastSpawnTime = -IntervalTime;
    }

    // Update is called once per frame
    void Update()
    {
        if (Player.instance.InGame)
        {
			if(!inGame)
			{
				inGame = true;
			}

			float tDiff = Time.realtimeSinceStartup - lastSpawnTime;
			if(tDiff > IntervalTime)
			{
				//spawn food
				lastSpawnTime = Time.realtimeSinceStartup;				
				int index = Random.Range(0, FoodPrefabName.Length);
				ObjPoolManager.mSingleInstance.CreateGameObjectFromPrefabNoPool(transform, string.Empty, FoodPrefabName[index],true);
			}				
		}

	   if(!Player.instance.InGame && inGame)
		{
			inGame = false;
			lastSpawnTime = -IntervalTime;
		}
    }   
}
