/*
 * On collision, a hit from Mast or a slap from the left hand costs the player skillCast HP and
 * takes a share of MaxSleepTime off the sleep meter.
 */
using UnityEngine;

public class Head : MonoBehaviour {
	
	void Start () {
	}
	
	void Update () {
	}
	
	void OnCollisionEnter(Collision collision){
		if(collision.gameObject.name=="Mast"){
			Debug.Log("Strike");
			Player.instance.hpPoint -= Player.instance.skillCast;
			// With the defaults 30 and 0.12, this removes 3.6 seconds; the clamp keeps the meter
			// between 0 and MaxSleepTime.
			Player.instance.CurrentSleepTime -= Player.instance.MaxSleepTime*Player.instance.strikeResult;
			Player.instance.CurrentSleepTime = Mathf.Clamp(Player.instance.CurrentSleepTime, 0, Player.instance.MaxSleepTime);
		}else if(collision.gameObject.name=="Bip01 L Hand"){
			Debug.Log("Slapping");
			Player.instance.hpPoint -= Player.instance.skillCast;
			Player.instance.CurrentSleepTime -= Player.instance.MaxSleepTime*Player.instance.slappingResult;
			Player.instance.CurrentSleepTime = Mathf.Clamp(Player.instance.CurrentSleepTime, 0, Player.instance.MaxSleepTime);
		}
		// Plays for any colliding object that has an AudioSource, not only the two named ones.
		if(collision.gameObject.audio != null){
			collision.gameObject.audio.Play();
		}
	}
}
