/*
 * Sets the animator's UseSkates parameter to 1 at start.
 */
using UnityEngine;

public class SkatesEffect : MonoBehaviour {
	
	public Animator animator;
	
	void Start () {
		animator.SetInteger("UseSkates", 1);
	}
	
	void Update () {
	
	}
}
