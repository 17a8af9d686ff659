/*
 * Food becomes clickable once its trigger meets TouchLine, and is returned to the pool on reaching
 * EndLine or when play stops. Once marked eaten, Update grants health by type, 35 for Banana and
 * 55 for Cake, then removes it.
 */
using UnityEngine;

public class Food : MonoBehaviour 
{
	public enum FoodType
	{
		Banana = 1,
		Cake = 2,
	}

	public FoodType type;
	public int hpAddPoint = 0;

    public bool inRange = false;
    public bool beEat = false;


	// Use this for initialization
	void Start () {
	
	}

    void OnTriggerEnter(Collider other)
    {
       
        if (other.gameObject.name == "TouchLine")
        {
            Player.instance.Notice("[00ff00]Food is in coming!");
            // Until this is set, a click on the food only shows the out-of-range notice.
            inRange = true;
        }
        else if (other.gameObject.name == "EndLine")
        {
            ObjPoolManager.mSingleInstance.RemoveObject(this.gameObject);
        }
    }

	// Update is called once per frame
	void Update () {
		if (!Player.instance.InGame)
		{
			ObjPoolManager.mSingleInstance.RemoveObject(this.gameObject);
			return;
		}
        if(beEat)
        {
			if(type == FoodType.Banana)
			{
				Player.instance.AddHP(35);
			}
			else if(type == FoodType.Cake)
			{
				Player.instance.AddHP(55);
			}
			ObjPoolManager.mSingleInstance.RemoveObject(this.gameObject);
        }
       
	}
}
