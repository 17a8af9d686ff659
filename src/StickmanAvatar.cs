/*
 * Holds one swappable accessory per avatar slot, each anchored under an assigned transform.
 * ChangePart removes the slot's current object through the pool manager. It then creates the named
 * prefab under that slot's node and keeps the new object as the slot's current part. As a result,
 * each slot holds at most one part created by this component.
 */
using UnityEngine;

public class StickmanAvatar : MonoBehaviour {
	
	public Transform hatNode;
	public Transform LeftHandNode;
	public Transform RightHandNode;
	public Transform ShieldNode;
	public Transform LeftFootNode;
	public Transform RightFootNode;
	public Transform SpineNode;
	
	/// <summary>
	/// Current part for each slot; null until ChangePart first fills it.
	/// </summary>
	GameObject Hat;
	GameObject LeftHand;
	GameObject RightHand;
	GameObject Shield;
	GameObject LeftFoot;
	GameObject RightFoot;
	GameObject Spine;

	public enum AvatarPart : int{
		Hat = 1,
		LeftHand = 2,
		RightHand = 3,
		Shield = 4,
		LeftFoot = 5,
		RightFoot = 6,
		Spine = 7
	}
	
	
	void Start () {
	
	}
	
	public void ChangePart(AvatarPart partType,string partPrefabsName){
		// Each case follows the same remove-then-create pattern with its own node and lowercase
		// key; a value outside the enum changes nothing.
		switch(partType){
			case AvatarPart.Hat: 
				if(Hat!=null){
					ObjPoolManager.mSingleInstance.RemoveObject(Hat);
					// Clearing the field before creating means that if creation throws, the slot
					// is left empty rather than pointing at the removed object.
					Hat = null;
				}
				// This runs on every call, even when the same prefab is already shown, so the same
				// name still replaces the object.
				Hat = ObjPoolManager.mSingleInstance.CreateGameObjectFromPrefabNoPoolWithMeta(hatNode,"hat",partPrefabsName,true);
				break;
			case AvatarPart.LeftHand: 
				if(LeftHand!=null){
					ObjPoolManager.mSingleInstance.RemoveObject(LeftHand);
					LeftHand = null;
				}
				LeftHand = ObjPoolManager.mSingleInstance.CreateGameObjectFromPrefabNoPoolWithMeta(LeftHandNode,"leftHand",partPrefabsName,true);
				break;
			case AvatarPart.RightHand: 
				if(RightHand!=null){
					ObjPoolManager.mSingleInstance.RemoveObject(RightHand);
					RightHand = null;
				}
				RightHand = ObjPoolManager.mSingleInstance.CreateGameObjectFromPrefabNoPoolWithMeta(RightHandNode,"rightHand",partPrefabsName,true);
				break;
			case AvatarPart.Shield: 
				if(Shield!=null){
					ObjPoolManager.mSingleInstance.RemoveObject(Shield);
					Shield = null;
				}
				Shield = ObjPoolManager.mSingleInstance.CreateGameObjectFromPrefabNoPoolWithMeta(ShieldNode,"shield",partPrefabsName,true);
				break;
			case AvatarPart.LeftFoot: 
				if(LeftFoot!=null){
					ObjPoolManager.mSingleInstance.RemoveObject(LeftFoot);
					LeftFoot = null;
				}
				LeftFoot = ObjPoolManager.mSingleInstance.CreateGameObjectFromPrefabNoPoolWithMeta(LeftFootNode,"leftFoot",partPrefabsName,true);
				break;
			case AvatarPart.RightFoot: 
				if(RightFoot!=null){
					ObjPoolManager.mSingleInstance.RemoveObject(RightFoot);
					RightFoot = null;
				}
				RightFoot = ObjPoolManager.mSingleInstance.CreateGameObjectFromPrefabNoPoolWithMeta(RightFootNode,"rightFoot",partPrefabsName,true);
				break;
			case AvatarPart.Spine: 
				if(Spine!=null){
					ObjPoolManager.mSingleInstance.RemoveObject(Spine);
					Spine = null;
				}
				Spine = ObjPoolManager.mSingleInstance.CreateGameObjectFromPrefabNoPoolWithMeta(SpineNode,"spine",partPrefabsName,true);
				break;
		}
	}
	
	void Update () {
	
	}
}
