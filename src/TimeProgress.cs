/*
 * Each frame fills the bar with the share of sleep time left: 15 of 30 seconds gives 0.5.
 */
using UnityEngine;

public class TimeProgress : MonoBehaviour {
	
	private UIProgressBar pb;
	
	void Start () {
		pb = gameObject.GetComponent<UIProgressBar>();
	}
	
	void Update () {
		pb.value = 1-Player.instance.CurrentSleepTime/Player.instance.MaxSleepTime;
	}
}
