// A replacement for NGUI, the UI library that the game's scripts call: only the members that they
// use, written from those callers, over the stand-in engine.
using UnityEngine;

namespace AnimationOrTween {
	public enum Direction { Forward = 1 }
	public enum EnableCondition { EnableThenPlay = 1 }
	public enum DisableCondition { DoNotDisable = 0 }
}

public static class NGUITools {
	public static float soundVolume = 1;

	public static void PlaySound(AudioClip clip){
		PlaySound(clip, 1);
	}

	/// <summary>
	/// Plays the clip at volume x soundVolume through an AudioSource of the scene's.
	/// </summary>
	public static void PlaySound(AudioClip clip, float volume){
		if(clip == null) return;
		GameObject go = GameObject.Find("NGUI Sound") ?? new GameObject("NGUI Sound");
		AudioSource source = go.GetComponent<AudioSource>() ?? go.AddComponent<AudioSource>();
		source.PlayOneShot(clip, volume * soundVolume);
	}

	public static void SetActive(GameObject go, bool state){
		go.SetActive(state);
	}
}

public class UILabel : MonoBehaviour {
	public string text = "";
	public float alpha = 1;
}

public class UIPanel : MonoBehaviour {
	public float alpha = 1;
}

public class UIProgressBar : MonoBehaviour {
	public float value = 1;
}

/// <summary>
/// Fades the alpha of the label on its object from 1 to 0 over its duration, then disables itself.
/// </summary>
public class TweenAlpha : MonoBehaviour {
	public float duration = 1;
	float factor;

	public void Reset(){
		factor = 0;
	}

	void Update(){
		factor = Mathf.Clamp(factor + Time.deltaTime / duration, 0, 1);
		GetComponent<UILabel>().alpha = 1 - factor;
		if(factor >= 1) enabled = false;
	}
}

public class ActiveAnimation {
	/// <summary>
	/// Activates the animation's object, then plays the clip forward; the object stays active.
	/// </summary>
	public static void Play(Animation anim, string clipName, AnimationOrTween.Direction playDirection, AnimationOrTween.EnableCondition enableBeforePlay, AnimationOrTween.DisableCondition disableCondition){
		NGUITools.SetActive(anim.gameObject, true);
		anim.CrossFade(clipName);
	}
}
