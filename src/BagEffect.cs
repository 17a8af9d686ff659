/*
 * Sets the animator's UseBag to 1 at start; when the joint breaks, it detaches, moves to layer 0
 * and sets UseBag back to 0.
 */
using UnityEngine;

public class BagEffect : MonoBehaviour {
	
	public Animator animator;
	
	void Start () {
		animator.SetInteger("UseBag", 1);
	}
	
	void OnJointBreak(float breakForce){
		transform.parent = null;
		gameObject.layer = 0;
		animator.SetInteger("UseBag", 0);
	}
	
	void Update () {
	}
}
