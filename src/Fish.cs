/*
 * Rewards and removes a spawned fish once it is marked eaten, and hands it back to the pool
 * manager when play stops. Touching the trigger named waterland makes it splash, play the water
 * sound quietly and destroy itself five seconds later.
 */
using UnityEngine;

public class Fish : MonoBehaviour {

    public bool beEat;
    public int addHP = 10;

	// Use this for initialization
	void Start () {
	
	}

    void OnCollisionEnter(Collision collision)
    {
        if (collision.other.gameObject.name == "waterland")
        {
           
        }
    }

    void OnTriggerEnter(Collider other)
    {
       if(other.gameObject.name == "waterland")
       {
           SelfDestoryObj destroy = gameObject.AddComponent<SelfDestoryObj>();
           destroy.LifeTime = 5.0f;
           destroy.CurrentLiftTime = 5.0f;
           GameObject splash = ObjPoolManager.mSingleInstance.CreateGameObjectFromPrefabNoPool(null, "s", "Prefabs/Splash", false);
           splash.transform.position = this.transform.position;
           NGUITools.PlaySound(Player.instance.waterSound, 0.2f);
       }
    }

	// Update is called once per frame
	void Update () {
        if (!Player.instance.InGame)
        {
            ObjPoolManager.mSingleInstance.RemoveObject(this.gameObject);
        }
        else
        {
            if (beEat)
            {
                // This adds to the addHP the click handler already granted.
                Player.instance.AddHP(3);
                ObjPoolManager.mSingleInstance.RemoveObject(this.gameObject);
            }
        }
	}
}
