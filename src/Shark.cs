/*
 * Empty component; Start and Update do nothing.
 */
using UnityEngine;

public class Shark : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
	
	}
}
