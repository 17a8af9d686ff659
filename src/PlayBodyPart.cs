/*
 * Data-only component that tags a body part with its type and the player root object; Start and
 * Update are empty.
 */
using UnityEngine;

public class PlayBodyPart : MonoBehaviour {
	
	public enum PlayerBodyPartType {
		Bip01 = 1,
		L_Thigh = 2,
		L_Calf = 3,
		R_Thigh = 4,
		R_Calf = 5,
		Spine = 6,
		Head = 7,
		L_UpperArm = 8,
		L_Hand = 9,
		R_UpperArm = 10,
		R_Hand = 11,
		Root = 12
	}
	
	public GameObject playerRoot;
	public PlayerBodyPartType type;
	
	void Start(){
	
	}
	
	void Update (){
	
	}

}
