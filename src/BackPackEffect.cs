/*
 * Empty component: Start, OnJointBreak and Update have no body.
 */
using UnityEngine;

public class BackPackEffect : MonoBehaviour {
	
	void Start () {
	}
	
	void OnJointBreak(float breakForce){

	}
	
	void Update () {
	}
}
