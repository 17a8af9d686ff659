/*
 * Static helpers that drive legacy Animation components across a transform hierarchy. The two
 * speed setters recurse through every descendant and rewrite the speed of each clip state they
 * find. The play, stop and query helpers work on the children of the given object, and only
 * PlayAnimationWithEvent descends further. The play and stop helpers catch exceptions and log them
 * with the object and clip name instead of throwing. The query reports such an error as still
 * playing.
 */
using UnityEngine;
using System.Collections;
using System;

public class AnimationConrol{

	/// <summary>
	/// Children are handled before the object itself. True sets every clip state to normal speed,
	/// while false slows it to 0.3, so a 2-second clip then lasts about 6.7 seconds.
	/// </summary>
	public static void AnimationEnable(Transform obj,bool state){
		for(int i=0;i<obj.GetChildCount();i++){
			AnimationEnable(obj.GetChild(i),state);	
		}
		if(obj.gameObject.animation!=null){
			// Enumerating an Animation yields its AnimationState entries, one per clip.
			IEnumerator it = obj.gameObject.animation.GetEnumerator();
			while(it.MoveNext()){
		        AnimationState state0 = it.Current as AnimationState;
				if(state){
					state0.speed = 1.0f;
				}else{
					state0.speed = 0.3f;
				}
		    }
		}
		
	}
	
	/// <summary>
	/// Same walk as AnimationEnable, but every clip state on every descendant gets the given speed,
	/// so 0 freezes the clips and 2 doubles their pace.
	/// </summary>
	public static void ChangeAnimationSpeed(Transform obj,float speed){
		
		for(int i=0;i<obj.GetChildCount();i++){
			ChangeAnimationSpeed(obj.GetChild(i),speed);	
		}
		if(obj.gameObject.animation!=null){
			IEnumerator it = obj.gameObject.animation.GetEnumerator();
			while(it.MoveNext()){
		        AnimationState state0 = it.Current as AnimationState;
		        state0.speed = speed;
		    }
		}
		
	}
	
	/// <summary>
	/// Only direct children are searched. Each child that has the named clip gets the wrap mode,
	/// then Stop rewinds the clip so CrossFade restarts it from its first frame instead of blending
	/// from its current position.
	/// </summary>
	public static void PlayAnimWithEvent(GameObject obj, string name, WrapMode mode = WrapMode.Default)
    {
        if (obj != null)
        {
            // A single try covers the whole loop, so an exception on one child skips all the
            // remaining children.
            try
            {
                for (int i = 0; i < obj.transform.GetChildCount(); i++)
                {
                    GameObject child = obj.transform.GetChild(i).gameObject;
                    if (child.animation != null && child.animation[name] != null)
                    {
                        child.animation[name].wrapMode = mode;
                        child.animation.Stop(name);
                        child.animation.CrossFade(name);
                    }
                }
            }
            catch (Exception)
            {
                Debug.LogError(string.Format("PlayAnim Error! Role: {0}, Anim: {1}. ", obj.name, name));
            }
        }
    }
	
	/// <summary>
	/// Unlike PlayAnimWithEvent, this recurses into every child, so all descendants below obj
	/// restart the clip; the wrap mode is left unchanged.
	/// </summary>
	public static void PlayAnimationWithEvent(GameObject obj, string name)
    {
        if (obj != null)
        {
            try
            {
                for (int i = 0; i < obj.transform.GetChildCount(); i++)
                {
                    GameObject child = obj.transform.GetChild(i).gameObject;
                    if (child.animation != null && child.animation[name] != null)
                    {
                        child.animation.Stop(name);
                        child.animation.CrossFade(name);
                    }
					// The recursion runs whether or not this child had the clip, so deeper objects
					// are still reached; errors there are caught and logged by the nested call.
					PlayAnimationWithEvent(child, name);
                }
            }
            catch (Exception)
            {
                Debug.LogError(string.Format("PlayAnim Error! Role: {0}, Anim: {1}. ", obj.name, name));
            }
        }
    }
	
	/// <summary>
	/// Only direct children are touched, and the try sits inside the loop, so one failing child
	/// does not stop the rest.
	/// </summary>
	public static void StopAnmiWithEvent(GameObject obj, string name)
    {
        if (obj != null)
        {
            for (int i = 0; i < obj.transform.GetChildCount(); i++)
            {
                try
                {
                    GameObject child = obj.transform.GetChild(i).gameObject;
                    if (child.animation != null)
                    {
                        child.animation.Stop(name);
                    }
                }
                catch (Exception)
                {
                    Debug.LogError(string.Format("StopAnim Error! Role: {0}, Anim: {1}. ", obj.name, name));
                }
            }
        }
    }
	
	/// <summary>
	/// Stops every clip on each direct child, with the same per-child error handling.
	/// </summary>
	public static void StopAllAnimWithEvent(GameObject obj)
    {
        if (obj != null)
        {
            for (int i = 0; i < obj.transform.GetChildCount(); i++)
            {
                try
                {
                    GameObject child = obj.transform.GetChild(i).gameObject;
                    if (child.animation != null)
                    {
                        child.animation.Stop();
                    }
                }
                catch (Exception)
                {
                    Debug.LogError(string.Format("StopAnim Error! Role: {0}. ", obj.name));
                }
            }
        }
    }
	
	/// <summary>
    /// 判断动画是否正在播放
    /// </summary>
    /// <param name="name">播放完成时为false</param>
    public static bool AnimWithEventIsPlaying(GameObject obj, string name)
    {
        // Returns true as soon as any direct child is playing the clip; a null obj, or one with no
        // children, gives false.
        if (obj != null)
        {
            for (int i = 0; i < obj.transform.GetChildCount(); i++)
            {
                try
                {
                    GameObject child = obj.transform.GetChild(i).gameObject;
                    if (child.animation != null)
                    {
                        if (child.animation.IsPlaying(name))
                        {
                           return true;
                        }
                    }
                }
                catch (Exception)
                {
                    Debug.LogError(string.Format("Anim Judge Error! Role: {0}, Anim: {1}. ", obj.name, name));
                    // An error is reported as still playing, not as finished.
                    return true;
                }
            }
        }
        return false;
    }
}
