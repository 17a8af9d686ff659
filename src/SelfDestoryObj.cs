using UnityEngine;

/// <summary>
/// Removes its object through the pool manager once CurrentLiftTime has counted down to zero.
/// </summary>
public class SelfDestoryObj : MonoBehaviour {
	
	public float LifeTime = 0;
	public float CurrentLiftTime = 0;
	
	void Update () {
		CurrentLiftTime -= Time.deltaTime;
		if(CurrentLiftTime <= 0){
			ObjPoolManager.mSingleInstance.RemoveObject(gameObject);
		}
	}
}
