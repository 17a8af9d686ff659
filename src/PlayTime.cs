/*
 * Every frame writes Player.instance.wakeTime, formatted by FormatHelper, into this object's
 * UILabel.
 */
using UnityEngine;

public class PlayTime : MonoBehaviour {
	
	private UILabel timeLable;
	
	void Start () {
		timeLable = gameObject.GetComponent<UILabel>();
	}
	
	void Update () {
		timeLable.text = FormatHelper.FormatTimeString(Player.instance.wakeTime);
	}
}
