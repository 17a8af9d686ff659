/*
 * Empty component whose Start and Update do nothing.
 */
using UnityEngine;

public class CopEffect : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
	
	}
}
