/*
 * Runs one round of the game and exposes a static instance. OnEnable and HideComplete show the
 * start camera and button, and StartGame switches to the game camera and shows the helper.
 * HelperHide makes InGame true, after which Update advances the sleep meter and survival time and
 * regenerates HP. Update calls EndGame when HP reaches zero or the meter fills; EndGame stores the
 * best time and plays the completion animation. Other objects lower CurrentSleepTime and HP from
 * outside.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour {
	
	public enum LayerID : int {
		Stickman = 8,
		Gun = 9,
		NGUI = 10,
		Bullet = 11,
	}
	
	public static Player instance = null;
	
	private Animator animator;
	
	public Camera camera;
	public Camera StartCamera;
	public GameObject StartBtn;
	public GameObject InGamePanel;
	
	public float MaxSleepTime = 30f;
	public float hpPoint = 100;
	public float reHpSpeed = 1;
	public float skillCast = 10;
	
	public float slappingResult = 0.1f;
	public float strikeResult = 0.12f;
	
	public UIPanel sleepPanel;
	public UILabel messageLabel;
	public GameObject helper;
	public GameObject complete;
	public AudioClip waterSound;
	
	private FileDataSource fds = new FileDataSource();
	
	bool gameStart = false;
	bool helperHide = false;
	public float CurrentSleepTime = 0;
	
	public float wakeTime;
	
	/// <summary>
	/// Timers run only after both StartGame and HelperHide have been called; on the start screen
	/// and the helper screen they stay still.
	/// </summary>
	public bool InGame{
		get{
			return gameStart && helperHide;
		}
	}
	
	RAIN.Core.AIRig ai;
	
	void Start(){
		animator = gameObject.GetComponent<Animator>();
		instance = this;
		ai = gameObject.GetComponentInChildren<RAIN.Core.AIRig>();
		new ObjPoolManager();
		
		fds.init();
		
		NGUITools.soundVolume = 0.2f;
	}
	
	void OnEnable(){
		helperHide = false;
		NGUITools.SetActive(StartCamera.gameObject, true);
		StartCamera.transform.LookAt(transform);
		NGUITools.SetActive(camera.gameObject, false);
		
		gameStart = false;
	}
	
	public float getBestTime(){
		JSONObject j = fds.getJsonData("BestTime");
		if(j==null){
			return 0;
		}
		return (float)j.n;
	}
	
	public void AddHP(int v){
		hpPoint +=v;
		// HP may fall as low as -10 and is capped at 100.
		hpPoint = Mathf.Clamp(hpPoint, -10, 100);
	}
	
	public void StartGame(){
		gameStart = true;
		helperHide = false;
		NGUITools.SetActive(StartCamera.gameObject, false);
		NGUITools.SetActive(camera.gameObject, true);
		NGUITools.SetActive(StartBtn, false);
		NGUITools.SetActive(InGamePanel, true);
		
		CurrentSleepTime = 0;
		wakeTime = 0;
		hpPoint = 100;
		NGUITools.SetActive(helper, true);
	}
	
	public void HelperHide(){
		NGUITools.SetActive(helper, false);
		helperHide = true;
	}
	
	public void EndGame(){
		gameStart = false;
		helperHide = false;
		JSONObject j = fds.getJsonData("BestTime");
		if(j==null){
			fds.saveData("BestTime",new JSONObject(wakeTime));
		}else{
			float f = (float)j.n;
			// The stored best is replaced only by a strictly longer time, and a first round always
			// saves.
			if(f<wakeTime){
				fds.saveData("BestTime",new JSONObject(wakeTime));
			}
		}
		
		//AdMobAndroid
		if(Application.platform==RuntimePlatform.Android){
			AdMobAndroid.DisplayInterstital();
		}
		
		ActiveAnimation.Play(complete.animation,"complete",AnimationOrTween.Direction.Forward,AnimationOrTween.EnableCondition.EnableThenPlay,AnimationOrTween.DisableCondition.DoNotDisable);
	}
	
	public void HideComplete(){
		// While a share is pending, the call only shows a message and leaves the completion screen
		// up.
		if(FacebookManager.instance.prepareToShare){
			Notice("[ff0000]Sharing your score,please wait");
			return;
		}
		
		CurrentSleepTime = 0;
		sleepPanel.alpha = 0;
		wakeTime = 0;
		
		NGUITools.SetActive(complete, false);
		NGUITools.SetActive(StartCamera.gameObject, true);
		NGUITools.SetActive(camera.gameObject, false);
		NGUITools.SetActive(StartBtn, true);
		NGUITools.SetActive(InGamePanel, false);
	}
	
	public void Notice(string content){
		messageLabel.text = content;
		messageLabel.alpha = 1;
		TweenAlpha ta = messageLabel.gameObject.GetComponent<TweenAlpha>();
		ta.enabled = true;
		// Re-enabling and resetting the tween restarts the label's fade from full opacity for each
		// new message.
		ta.Reset();
	}
	
	void Update(){
		
		if(!gameStart){
			StartCamera.transform.LookAt(transform);
		}
		if(gameStart){
			// Either condition ends the round, once even when both hold in one frame.
			if(hpPoint<=0){
				EndGame();
			}
			else if(CurrentSleepTime>=MaxSleepTime){
				EndGame();
			}
		}
		// The meter and survival time advance in real seconds, and HP regenerates at reHpSpeed per
		// second while below 100.
		if(InGame){
			CurrentSleepTime +=Time.deltaTime;
			wakeTime +=Time.deltaTime;
			if(hpPoint<100){
				hpPoint +=Time.deltaTime*reHpSpeed;
			}
			
			// The overlay fades in with the meter: 15 of 30 seconds gives alpha 0.5.
			sleepPanel.alpha = CurrentSleepTime/MaxSleepTime;
		}
		
	}
	
	//for slapping animation
	IEnumerator SlappingImpl(){
		// Skill is held at 1 for 0.1 seconds and then reset, so the animator sees a brief pulse.
		animator.SetInteger("Skill",1);
		yield return new WaitForSeconds(0.1f);
		animator.SetInteger("Skill",0);
	}
	
	public void Slapping(){
		
		StartCoroutine(SlappingImpl());
	}
	
	public void StopStrike(){
		animator.SetInteger("Skill",0);
	}
	
	public void Strike(){
		// This only sets InStrike in the AI rig's working memory, whereas the slap goes to the
		// animator directly.
		ai.AI.WorkingMemory.SetItem<int>("InStrike",1);
	}
	
}
