/*
 * Drives whole rounds through the messages that the scene's objects receive, checking timers,
 * health, food, fish, notices, sharing and Play Games calls. GameTest gives each test a freshly
 * reset engine, a temporary folder used as both data paths, and standard output and error captured
 * in log, which tests search for lines printed by the sound and service code. The PlaySceneTests
 * constructor builds the scene and runs one frame so Player.instance is set. Round sends StartGame
 * and then HelperHide, because the timers run only after the helper is hidden.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Facebook;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh engine, the standard output kept for reading, and a temporary folder for the save file.
/// </summary>
public abstract class GameTest : IDisposable {
	protected readonly string folder = Directory.CreateTempSubdirectory().FullName;
	protected readonly StringWriter log = new StringWriter();

	/// <summary>
	/// xUnit constructs the class anew for each test, so every test starts from Engine.Reset with
	/// its own folder and log.
	/// </summary>
	protected GameTest(){
		Engine.Reset();
		Application.dataPath = Application.persistentDataPath = folder;
		Console.SetOut(log);
		Console.SetError(log);
	}

	public void Dispose(){
		Directory.Delete(folder, true);
	}

	/// <summary>
	/// Time advances in 1/30 s frames, rounded to the nearest count. Wait(3.6f) runs 108 frames and
	/// Wait(0.1f) runs 3.
	/// </summary>
	protected static void Wait(float seconds){
		for(int i = (int)Math.Round(seconds * 30); i > 0; i--) Engine.Frame(1f / 30);
	}
}

/// <summary>
/// The round itself, on the scene that the example builds, driven as the example drives it.
/// </summary>
public class PlaySceneTests : GameTest {
	Player player;

	public PlaySceneTests(){
		PlayScene.Build(folder);
		Engine.Frame(1f / 30);
		player = Player.instance;
	}

	/// <summary>
	/// The target is looked up by name, so it must be active and present in the built scene.
	/// </summary>
	static void Send(string target, string message, object value = null){
		GameObject.Find(target).SendMessage(message, value);
	}

	static Collision Hit(string name){
		return new Collision(GameObject.Find(name).GetComponent<Collider>());
	}

	/// <summary>
	/// Each tap sets the mouse position and then presses the input object. Any touches already set
	/// in Input are left as they are.
	/// </summary>
	static void Tap(float x, float y){
		Input.mousePosition = new Vector3(x, y, 0);
		Send("ClickInput", "OnPress");
	}

	static Transform Spawner(string name){
		return GameObject.Find(name).transform;
	}

	void Round(){
		Send("Stickman", "StartGame");
		Send("Stickman", "HelperHide");
	}

	[Fact]
	public void StartScreenShowsTheStartCameraLookingAtTheSleeper(){
		Assert.NotNull(player);
		Assert.NotNull(ObjPoolManager.mSingleInstance);
		Assert.True(player.StartCamera.gameObject.activeSelf);
		Assert.False(player.camera.gameObject.activeSelf);
		Assert.Equal(0.2f, NGUITools.soundVolume);
		Assert.Contains("FB.Init", log.ToString());
		Assert.Contains("Play Games: connect", log.ToString());
		Vector3 before = player.StartCamera.transform.localEulerAngles;
		// The start camera is expected to turn as the player moves, so its angles are compared
		// before and after a frame.
		player.transform.position = new Vector3(0, 300, 0);
		Engine.Frame(1f / 30);
		Assert.NotEqual(before, player.StartCamera.transform.localEulerAngles);
	}

	[Fact]
	public void ARoundRunsTheTimersOnlyOnceTheHelperIsHidden(){
		player.hpPoint = 50;
		Send("Stickman", "StartGame");
		Assert.True(player.camera.gameObject.activeSelf);
		Assert.False(player.StartBtn.activeSelf);
		Assert.True(player.InGamePanel.activeSelf);
		Assert.True(player.helper.activeSelf);
		// StartGame restores health to 100. The timers stay at 0 through a full second because the
		// helper is still shown.
		Assert.Equal(100, player.hpPoint);
		Wait(1);
		Assert.Equal(0, player.CurrentSleepTime);
		player.hpPoint = 50;
		Send("Stickman", "HelperHide");
		Assert.False(player.helper.activeSelf);
		Wait(3.6f);
		// After 3.6 s, health rose from 50 to 53.6, one point per second. The panel's alpha is 3.6
		// / 30 = 0.12 and the time bar is 1 - 3.6 / 30 = 0.88, taking 30 s of sleep as the goal
		// that ends a round.
		Assert.Equal(3.6f, player.CurrentSleepTime, 3);
		Assert.Equal(3.6f, player.wakeTime, 3);
		Assert.Equal(53.6f, player.hpPoint, 3);
		Assert.Equal(0.12f, player.sleepPanel.alpha, 3);
		Assert.Equal("00:03", GameObject.Find("PlayTime").GetComponent<UILabel>().text);
		Assert.Equal(0.88f, GameObject.Find("TimeBar").GetComponent<UIProgressBar>().value, 3);
	}

	[Fact]
	public void StrikesAndSlapsCostHealthAndTakeSleepAway(){
		Round();
		player.CurrentSleepTime = 10;
		// Each hit costs 10 health. The mast takes 3.6 s of sleep (10 to 6.4) and a hand takes 3.0
		// (6.4 to 3.4). From 1 s either hit stops at 0 instead of going negative.
		Send("Head", "OnCollisionEnter", Hit("Mast"));
		Assert.Equal(90, player.hpPoint);
		Assert.Equal(6.4f, player.CurrentSleepTime, 4);
		Assert.True(GameObject.Find("Mast").audio.isPlaying);
		Send("Head", "OnCollisionEnter", Hit("Bip01 L Hand"));
		Assert.Equal(80, player.hpPoint);
		Assert.Equal(3.4f, player.CurrentSleepTime, 4);
		foreach(string hit in new[] { "Mast", "Bip01 L Hand" }){
			player.CurrentSleepTime = 1;
			Send("Head", "OnCollisionEnter", Hit(hit));
			Assert.Equal(0, player.CurrentSleepTime);
		}
		// A collider with no expected name must be ignored without logging an exception.
		Send("Head", "OnCollisionEnter", new Collision(new GameObject("Floor").AddComponent<Collider>()));
		Assert.DoesNotContain("Exception", log.ToString());

		Animator animator = player.GetComponent<Animator>();
		Send("Stickman", "Slapping");
		Assert.Equal(1, animator.GetInteger("Skill"));
		Wait(0.2f);
		Assert.Equal(0, animator.GetInteger("Skill"));
		Send("Stickman", "Strike");
		Assert.Equal(1, GameObject.Find("AI").GetComponent<RAIN.Core.AIRig>().AI.WorkingMemory.GetItem<int>("InStrike"));
	}

	[Fact]
	public void TheEndSavesTheBestTimeOnlyWhenLongerAndKeepsItOverARestart(){
		Round();
		Wait(2.5f);
		// Reaching 30 s of sleep completes the round at the next frame. The 2.5 s played shows as
		// "00:02", and the sleep time stays frozen at 30 afterwards.
		player.CurrentSleepTime = 30;
		Engine.Frame(1f / 30);
		Assert.True(player.complete.activeSelf);
		Assert.True(player.complete.animation.IsPlaying("complete"));
		Assert.Equal("00:02", GameObject.Find("WakeTime").GetComponent<UILabel>().text);
		Assert.Equal("00:02", GameObject.Find("BestTime").GetComponent<UILabel>().text);
		Wait(1);
		Assert.Equal(30, player.CurrentSleepTime);

		Send("Stickman", "HideComplete");
		Assert.False(player.complete.activeSelf);
		Assert.True(player.StartCamera.gameObject.activeSelf);
		Assert.True(player.StartBtn.activeSelf);
		Assert.False(player.InGamePanel.activeSelf);
		Assert.Equal(0, player.sleepPanel.alpha);
		Assert.Equal(0, player.wakeTime);

		Round();
		Wait(1.5f);
		// The second round ends by losing health after 1.5 s. That shorter time is shown but does
		// not replace the best time of "00:02", and the rebuilt scene still reads 2.5 from the
		// save file.
		player.hpPoint = 0;
		Engine.Frame(1f / 30);
		Assert.Equal("00:01", GameObject.Find("WakeTime").GetComponent<UILabel>().text);
		Assert.Equal("00:02", GameObject.Find("BestTime").GetComponent<UILabel>().text);

		PlayScene.Build(folder);
		Engine.Frame(1f / 30);
		Assert.Equal(2.5f, Player.instance.getBestTime(), 3);
	}

	[Fact]
	public void BothEndingsInOneFrameEndTheRoundOnceWithOneAdOnAndroid(){
		Application.platform = RuntimePlatform.Android;
		Round();
		player.hpPoint = 0;
		player.CurrentSleepTime = 30;
		Engine.Frame(1f / 30);
		// Both end conditions hold in the same frame, yet the log may show only one interstitial,
		// so the round ends once.
		Assert.Single(Regex.Matches(log.ToString(), "interstitial"));
	}

	[Fact]
	public void HideCompleteIsRefusedWhileAShareIsInProgress(){
		Round();
		player.hpPoint = 0;
		Engine.Frame(1f / 30);
		FacebookManager.instance.prepareToShare = true;
		Send("Stickman", "HideComplete");
		Assert.True(player.complete.activeSelf);
		Assert.Equal("[ff0000]Sharing your score,please wait", player.messageLabel.text);
	}

	[Fact]
	public void TapsFeedOnlyFoodInRangeAndTheWhaleHurts(){
		Round();
		Engine.Frame(1f / 30);
		Food food = Spawner("FoodSpawner").GetChild(0).GetComponent<Food>();
		// The food has not yet crossed TouchLine, so the tap is refused with an out-of-range
		// notice. Once the trigger reports it in range, the same tap eats it.
		Tap(100, 100);
		Assert.False(food.beEat);
		Assert.Equal("[ffff00]Patience!Out of range!", player.messageLabel.text);
		Assert.NotNull(GameObject.Find("s"));
		food.gameObject.SendMessage("OnTriggerEnter", GameObject.Find("TouchLine").GetComponent<Collider>());
		Assert.Equal("[00ff00]Food is in coming!", player.messageLabel.text);
		player.hpPoint = 20;
		Tap(100, 100);
		Assert.True(food.beEat);
		Assert.Contains("NGUI Sound plays eat", log.ToString());
		Engine.Frame(1f / 30);
		// From 20, a banana brings health to 55 and any other food to 75 after a frame. The eaten
		// food is then gone from the spawner.
		Assert.Equal(food.type == Food.FoodType.Banana ? 55 : 75, player.hpPoint, 0);
		Assert.Equal(0, Spawner("FoodSpawner").childCount);

		float hp = player.hpPoint;
		// The mouse is at (0, 0) for the second tap, so only the touch at (500, 100) aims it. The
		// two taps together cost 60. AddHP has no floor, so 90 - 100 gives -10, but it caps at
		// 100.
		Tap(500, 100);
		Input.touches = new[] { new Touch { position = new Vector2(500, 100) } };
		Tap(0, 0);
		Assert.Equal(hp - 60, player.hpPoint);
		Assert.Contains("NGUI Sound plays cry", log.ToString());
		player.AddHP(-100);
		Assert.Equal(-10, player.hpPoint);
		player.AddHP(200);
		Assert.Equal(100, player.hpPoint);
	}

	[Fact]
	public void OnlyTheFirstHandledHitCountsEvenAnEatenFood(){
		Round();
		Engine.Frame(1f / 30);
		Spawner("FoodSpawner").GetChild(0).GetComponent<Food>().beEat = true;
		// The whale is placed under the same tap point behind the already eaten food. RaycastAll
		// returns hits nearest first, and health stays 100, so only the first hit handled counts.
		GameObject.Find("KillerWhale").transform.position = new Vector3(100, 100, 5);
		Tap(100, 100);
		Assert.Equal(100, player.hpPoint);
	}

	[Fact]
	public void FoodSpawnsAtOnceEachGameAndLeavesAtTheEndLine(){
		Round();
		Engine.Frame(1f / 30);
		Assert.Equal(1, Spawner("FoodSpawner").childCount);
		// One food appears at once and a second after 15 s. Crossing EndLine removes one, and
		// ending the round clears them all.
		Wait(15.1f);
		Assert.Equal(2, Spawner("FoodSpawner").childCount);
		Spawner("FoodSpawner").GetChild(0).gameObject.SendMessage("OnTriggerEnter", GameObject.Find("EndLine").GetComponent<Collider>());
		Engine.Frame(1f / 30);
		Assert.Equal(1, Spawner("FoodSpawner").childCount);

		player.CurrentSleepTime = 30;
		Wait(0.1f);
		Assert.Equal(0, Spawner("FoodSpawner").childCount);
		Round();
		Wait(0.1f);
		Assert.Equal(1, Spawner("FoodSpawner").childCount);
	}

	[Fact]
	public void FishAreLaunchedEatenAndSinkAfterFiveSecondsInTheWater(){
		Round();
		Wait(5.1f);
		GameObject fish = Spawner("FishSpawner").GetChild(0).gameObject;
		Assert.Equal(14, fish.layer);
		// About 5 s into a round a fish is placed at (300, 100, 0) on layer 14, moving up at 200.
		// Tapping it gives 10 health at once and health reaches 63 a frame later.
		Assert.Equal(new Vector3(0, 200, 0), fish.rigidbody.velocity);
		Assert.Equal(new Vector3(300, 100, 0), fish.transform.position);
		player.hpPoint = 50;
		Tap(300, 100);
		Assert.Equal(60, player.hpPoint);
		Engine.Frame(1f / 30);
		Assert.Equal(63, player.hpPoint, 1);
		Assert.Equal(0, Spawner("FishSpawner").childCount);

		Wait(5.1f);
		fish = Spawner("FishSpawner").GetChild(0).gameObject;
		fish.SendMessage("OnTriggerEnter", GameObject.Find("waterland").GetComponent<Collider>());
		// Once the fish touches waterland, a water sound plays. The fish stays parented for 4.9 s
		// and is detached by 5.1 s.
		Assert.Contains("NGUI Sound plays water at 0.04", log.ToString());
		Wait(4.9f);
		Assert.NotNull(fish.transform.parent);
		Wait(0.2f);
		Assert.Null(fish.transform.parent);

		player.hpPoint = 0;
		Wait(0.1f);
		Assert.Equal(0, Spawner("FishSpawner").childCount);
	}

	[Fact]
	public void NoticesFadeOut(){
		player.Notice("hello");
		Assert.Equal("hello", player.messageLabel.text);
		Assert.Equal(1, player.messageLabel.alpha);
		Wait(0.5f);
		// A notice starts fully opaque and fades linearly, so it is half gone after 0.5 s. A new
		// notice restores full alpha, and after the fade the tween is disabled.
		Assert.Equal(0.5f, player.messageLabel.alpha, 2);
		player.Notice("again");
		Assert.Equal(1, player.messageLabel.alpha);
		Wait(1.1f);
		Assert.Equal(0, player.messageLabel.alpha);
		Assert.False(player.messageLabel.GetComponent<TweenAlpha>().enabled);
	}

	[Fact]
	public void ShareLogsInThenPostsTheScreenshot(){
		// Sharing while logged out first logs in with the email and publish_actions permissions.
		// Asking again during the share must not log in or post twice.
		Send("FacebookManager", "CallFBLogout");
		Send("FacebookManager", "ShareScreen");
		Assert.Contains("FB.Login email,publish_actions", log.ToString());
		Assert.Equal("[00ff00]Sharing...", player.messageLabel.text);
		Send("FacebookManager", "ShareScreen");
		Engine.Frame(1f / 30);
		Assert.Single(Regex.Matches(log.ToString(), "FB.Login"));
		Assert.Single(Regex.Matches(log.ToString(), "FB.API"));
		Assert.Matches("FB.API POST me/photos image=InteractiveConsole.png \\([1-9][0-9]* bytes\\), message=I'm awake", log.ToString());
		Assert.False(FacebookManager.instance.prepareToShare);

		FacebookManager.instance.ApiQuery = "me/picture";
		Send("FacebookManager", "CallFBAPI");
		Assert.Contains("FB.API GET me/picture", log.ToString());
		Assert.Equal("[00ff00]Sharing is ok!", player.messageLabel.text);
	}

	[Fact]
	public void ShareWaitsForInitAndARefusedLoginDropsIt(){
		FacebookManager.instance.prepareToShare = true;
		// A failed login drops the pending share, so no API call follows. In a freshly built scene
		// the manager is not initialized yet, so ShareScreen is not accepted.
		Send("FacebookManager", "LoginCallback", new FBResult { Error = "refused" });
		Assert.False(FacebookManager.instance.prepareToShare);
		Engine.Frame(1f / 30);
		Assert.DoesNotContain("FB.API", log.ToString());

		PlayScene.Build(folder);
		Send("FacebookManager", "ShareScreen");
		Assert.False(GameObject.Find("FacebookManager").GetComponent<FacebookManager>().prepareToShare);
	}

	[Fact]
	public void PlayGamesCallsReachThePlugin(){
		Send("GPGSManager", "Login");
		Send("GPGSManager", "Logout");
		Send("GPGSManager", "UnlockAchievement", "ACHIEVEMENT_ID_2");
		Send("GPGSManager", "ShowLeaderboard");
		Send("GPGSManager", "ShowAchievements");
		Send("GPGSManager", "SubmitScoreToLeaderboard", 42);
		// The lines must appear in this order and next to each other, one per message, with the
		// leaderboard and achievement ids passed through unchanged.
		Assert.Contains("Play Games: sign in\nPlay Games: sign out\nPlay Games: unlock achievement ACHIEVEMENT_ID_2\n"
			+ "Play Games: show leaderboard LEADERBOARD_ID\nPlay Games: show achievements\n"
			+ "Play Games: submit score 42 to LEADERBOARD_ID", log.ToString());
	}
}
