using UnityEngine;

/// <summary>
/// A prop that drops off when its joint breaks and returns to the pool three seconds later.
/// </summary>
public class BreakableItem : MonoBehaviour {

	
	/// <summary>
	/// -1 means not broken.
	/// </summary>
	private float time = -1;
	
	void Start () {
	
	}
	
	void OnJointBreak(float breakForce){
		transform.parent = null;
		gameObject.layer = 0;
		// Starts the removal countdown in seconds.
		time = 3;
	}
	
	void Update () {
		if(time!=-1){
			if(time>0){
				time -=Time.deltaTime;
			}else{
				// Removes the item once; time goes back to -1 so a reused item is not removed again at once.
				ObjPoolManager.mSingleInstance.RemoveObject(gameObject);
				time = -1;
			}
		}
	}
	
}
