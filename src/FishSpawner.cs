/*
 * Spawns a random fish prefab under this object every IntervalTime seconds of play, pushes it with
 * a randomly scaled force and attaches a Fish component.
 */
using UnityEngine;

public class FishSpawner : MonoBehaviour {

    float currentTime;
	public GameObject[] fishs;
	public float IntervalTime = 5.0f;
	float currentIntervalTime;
    public Vector3 force = Vector3.zero;
    public float minForceRange = 200f;
    public float maxForceRange = 200f;

    // Use this for initialization
    void Start()
    {
        currentIntervalTime = UnityEngine.Random.Range(0, currentIntervalTime);
	}

	// Update is called once per frame
	void Update ()
	{
		// Returning before the timer advances pauses the countdown outside play instead of
		// resetting it.
		if (!Player.instance.InGame)
		{
			return;
		}
		
		//spawn fish
        if (currentTime >= IntervalTime)
        {
            int index = Random.Range(0, fishs.Length);
            GameObject goFish = Instantiate(fishs[index]) as GameObject;
            goFish.transform.parent = this.transform;
            goFish.transform.localPosition = Vector3.zero;
            goFish.transform.localRotation = Quaternion.identity;
            goFish.transform.localScale = Vector3.one;
            // The force is scaled by a random factor between minForceRange and maxForceRange, so
            // with both at 200 the push is force times 200; the prefab needs a Rigidbody.
            goFish.rigidbody.AddRelativeForce(force * Random.Range(minForceRange,maxForceRange));

            //init fish
            goFish.layer = 14;
            goFish.AddComponent<Fish>();
            
            currentTime = 0.0f;
            currentIntervalTime = Random.Range(0, currentIntervalTime);
        }
        else
        {
            currentTime += Time.deltaTime;
        }	
	}
}
