/*
 * Exercises the game's parts outside the play scene, each test building only the objects it needs
 * on the fresh engine that GameTest provides. Save-file tests read the file's bytes directly, then
 * construct a new FileDataSource to reload it as a restart would. Scene tests add components and
 * then call Engine.Frame or Wait, so that per-frame work and pending destruction take effect
 * before the asserts. The other tests call the static helpers, the data table and the JSON
 * comparer directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// The save file, the scene bootstrap, equipment, data tables and helpers, each in a small scene
/// of its own.
/// </summary>
public class HostedTests : GameTest {

	/// <summary>
	/// Sets the active state before parenting. A child made with active false stays inactive under
	/// an active parent, and the bootstrap, helper and mesh tests depend on that.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true){
		GameObject go = new GameObject(name);
		go.SetActive(active);
		if(parent != null) go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// A new instance reads the save file again in init, so a second Load acts as a restart and
	/// shows what was actually written to disk.
	/// </summary>
	static FileDataSource Load(){
		FileDataSource fds = new FileDataSource();
		fds.init();
		return fds;
	}

	[Fact]
	public void SaveFileRoundTripsInItsNibbleSwappedBase64Format(){
		FileDataSource fds = Load();
		Assert.False(fds.isLoaded("BestTime"));
		fds.saveData("BestTime", new JSONObject(12.5));
		fds.saveData("Coins", new JSONObject(1500));
		fds.saveData("BestTime", new JSONObject(20));
		// Undoes the file's encoding by swapping the two nibbles of each byte and then decoding
		// Base64. The cast to byte drops the bits that b << 4 shifts out, so 0x14 becomes 0x41.
		// The expected JSON shows that the later BestTime save replaced 12.5 in place and kept the
		// key order.
		string base64 = new string(File.ReadAllBytes(Path.Combine(folder, "SaveData.data")).Select(b => (char)(byte)(b << 4 | b >> 4)).ToArray());
		Assert.Equal("{\"BestTime\":20,\"Coins\":1500}", Encoding.UTF8.GetString(Convert.FromBase64String(base64)));

		FileDataSource restarted = Load();
		Assert.True(restarted.isLoaded("Coins"));
		Assert.Equal("1500", restarted.getData("Coins"));
		Assert.Equal(20, restarted.getJsonData("BestTime").n);
		// A missing key gives an empty string from getData and null from getJsonData. It does not
		// throw.
		Assert.Equal(string.Empty, restarted.getData("Stars"));
		Assert.Null(restarted.getJsonData("Stars"));
	}

	[Fact]
	public void SaveFileLivesInDocumentsOnIPhoneAndInPersistentDataOnAndroid(){
		// With dataPath set to <folder>/Game.app/Data on iPhone, the file is expected in
		// <folder>/Documents, two levels above the data path. That folder is created first so the
		// write can succeed.
		Application.platform = RuntimePlatform.IPhonePlayer;
		Application.dataPath = folder + "/Game.app/Data";
		Directory.CreateDirectory(folder + "/Documents");
		Load().saveData("Coins", new JSONObject(1));
		Assert.True(File.Exists(folder + "/Documents/SaveData.data"));

		Application.platform = RuntimePlatform.Android;
		Application.persistentDataPath = Directory.CreateDirectory(folder + "/persistent").FullName;
		Load().saveData("Coins", new JSONObject(2));
		Assert.True(File.Exists(folder + "/persistent/SaveData.data"));
	}

	/// <summary>
	/// GunControllers must be assigned before the first frame, because the bootstrap's results are
	/// checked after that frame.
	/// </summary>
	GameSceneManager Manager(params GameObject[] guns){
		GameSceneManager manager = Make("Manager").AddComponent<GameSceneManager>();
		manager.GunControllers = guns;
		Engine.Frame(1f / 30);
		return manager;
	}

	[Fact]
	public void SceneBootstrapReadsTheSavedIdsAndActivatesOneGun(){
		Load().saveData("CurrentLevelID", new JSONObject(3));
		// Clearing the singleton first proves that the bootstrap itself creates the pool.
		ObjPoolManager.mSingleInstance = null;
		GameObject[] guns = { Make("GunA", null, false), Make("GunB", null, false) };
		GameSceneManager manager = Manager(guns);
		Assert.NotNull(ObjPoolManager.mSingleInstance);
		Assert.Equal(3, manager.currentID);
		Assert.Equal(1, manager.currentGunID);
		Assert.Single(guns, g => g.activeSelf);
	}

	[Fact]
	public void CoinsAndStarsAreSavedAndRefuseToGoBelowZero(){
		// With no saved coins the balance starts at 1500. Subtracting 1501 would leave -1, so it
		// is refused and changes nothing. Subtracting 500 is accepted and leaves 1000, which the
		// fresh Load below reads back from disk.
		GameSceneManager manager = Manager(Make("Gun"));
		Assert.Equal(1500, manager.GetCoin());
		Assert.False(manager.AddCoin(-1501));
		Assert.True(manager.AddCoin(-500));
		Assert.Equal(0, manager.GetStars());
		Assert.False(manager.AddStars(-1));
		Assert.True(manager.AddStars(2));
		manager.saveData("Name", new JSONObject("\"sleeper\""));
		Assert.Equal("sleeper", manager.getData("Name").str);
		Assert.Equal(1000, Load().getJsonData("Coins").n);
		Assert.Equal(2, Load().getJsonData("Stars").n);
	}

	[Fact]
	public void ChangePartReplacesTheSlotsPartUnderItsNode(){
		// ChangePart needs a pool instance, and constructing one is expected to make it the pool
		// in use.
		new ObjPoolManager();
		Resources.Add("Parts/Cap", Make("Cap"));
		StickmanAvatar avatar = Make("Figure").AddComponent<StickmanAvatar>();
		avatar.hatNode = Make("HatNode").transform;
		avatar.LeftFootNode = Make("LeftFootNode").transform;
		avatar.ChangePart(StickmanAvatar.AvatarPart.Hat, "Parts/Cap");
		// The added part is renamed after its slot: "hat" here and "leftFoot" below.
		Transform first = avatar.hatNode.GetChild(0);
		Assert.Equal("hat", first.name);
		avatar.ChangePart(StickmanAvatar.AvatarPart.Hat, "Parts/Cap");
		avatar.ChangePart(StickmanAvatar.AvatarPart.LeftFoot, "Parts/Cap");
		// The replaced hat part only disappears after a frame, so the child count of 1 is checked
		// after Engine.Frame.
		Engine.Frame(1f / 30);
		Assert.Equal(1, avatar.hatNode.childCount);
		Assert.NotSame(first, avatar.hatNode.GetChild(0));
		Assert.Equal("leftFoot", avatar.LeftFootNode.GetChild(0).name);
	}

	[Fact]
	public void EquipmentSetsTheAnimatorAndDropsOffWhenItsJointBreaks(){
		new ObjPoolManager();
		GameObject figure = Make("Figure");
		Animator animator = figure.AddComponent<Animator>();
		GameObject bag = Make("Bag", figure), item = Make("Item", figure), pack = Make("Pack", figure);
		bag.AddComponent<BagEffect>().animator = animator;
		Make("Skates", figure).AddComponent<SkatesEffect>().animator = animator;
		item.AddComponent<BreakableItem>();
		pack.AddComponent<BackPackEffect>();
		// Layer 8 is set only so the reset to layer 0 on detaching can be seen.
		bag.layer = item.layer = 8;
		Engine.Frame(1f / 30);
		Assert.Equal(1, animator.GetInteger("UseBag"));
		Assert.Equal(1, animator.GetInteger("UseSkates"));

		// Each of the three objects gets the same joint-break message with a force of 500. Only
		// the bag and the item are expected to detach, while the pack stays under the figure.
		foreach(GameObject go in new[] { bag, item, pack }) go.SendMessage("OnJointBreak", 500f);
		Assert.Null(bag.transform.parent);
		Assert.Equal(0, bag.layer);
		Assert.Equal(0, animator.GetInteger("UseBag"));
		Assert.Null(item.transform.parent);
		Assert.Equal(0, item.layer);
		Assert.Same(figure.transform, pack.transform.parent);
		// Wait(2.9f) runs 87 frames and the item still exists. Wait(0.2f) adds 6 more, 93 frames
		// in all, and the item is gone, so it is destroyed about 3 s after the break.
		Wait(2.9f);
		Assert.NotNull(GameObject.Find("Item"));
		Wait(0.2f);
		Assert.Null(GameObject.Find("Item"));
	}

	/// <summary>
	/// Sorting makes the comparison independent of the order in which the table returns matches.
	/// </summary>
	static string Keys(List<JSONObject> keys){
		return string.Join(",", keys.Select(k => k.ToString()).OrderBy(k => k));
	}

	[Fact]
	public void DataTableFindsRowsByKeyByValueAcrossGroupsAndByLikeness(){
		string path = Path.Combine(folder, "table.json");
		// Four rows share three keys: the fourth row repeats Key 1. size() of 3 and a "C" of "x"
		// for key 1 show that the first row with a key is the one kept. Keys2 gives A and B the
		// same group, which is why getGoupID returns 1 for B.
		File.WriteAllText(path, "{\"ColumnNames\":[\"Key\",\"A\",\"B\",\"C\"],\"Keys2\":[0,1,1,2],\"Value\":["
			+ "{\"Key\":1,\"A\":5,\"B\":6,\"C\":\"x\"},{\"Key\":2,\"A\":6,\"B\":5,\"C\":\"y\"},"
			+ "{\"Key\":3,\"A\":7,\"B\":8,\"C\":\"x\"},{\"Key\":1,\"A\":0,\"B\":0,\"C\":\"z\"}]}");
		CastingDataTable table = new CastingDataTable();
		table.loadTable("table", path);
		Assert.Equal(3, table.size());
		Assert.Equal(3, table.getMetaTable().Count);
		Assert.Equal("x", table.findByKey(new JSONObject("1"))["C"].str);
		Assert.Null(table.findByKey(new JSONObject("9")));
		Assert.Equal(-1, table.getGoupID("Key"));
		Assert.Equal(1, table.getGoupID("B"));

		// A and B share a group, so a value is matched in either column. {"A":6} hits row 1
		// through its B and row 2 through its A. {"B":5,"C":"x"} needs both: row 1 has 5 in A and
		// "x" in C, giving key 1 only. {"A":5,"B":5} finds no row holding 5 twice.
		Assert.Equal("1,2", Keys(table.findByValue(new JSONObject("{\"A\":6}"))));
		Assert.Equal("1", Keys(table.findByValue(new JSONObject("{\"B\":5,\"C\":\"x\"}"))));
		Assert.Equal("1,2", Keys(table.findByValue(new JSONObject("{\"A\":5,\"B\":6}"))));
		Assert.Equal("", Keys(table.findByValue(new JSONObject("{\"A\":5,\"B\":5}"))));
		Assert.Equal("3", table.findLike(new JSONObject("{\"A\":7,\"C\":\"x\"}")).ToString());
		Assert.Equal("{}", table.findLike(new JSONObject("{\"A\":99}")).ToString());
		// Including Key in a findByValue query matches nothing. findLike with the same extra Key
		// still returns key 3, matched by A alone.
		Assert.Equal("", Keys(table.findByValue(new JSONObject("{\"Key\":1,\"A\":5}"))));
		Assert.Equal("3", table.findLike(new JSONObject("{\"Key\":1,\"A\":7}")).ToString());
	}

	[Fact]
	public void JsonEqualityComparesByValue(){
		JsonObjectEquality equality = new JsonObjectEquality();
		Func<string, string, bool> same = (a, b) => equality.Equals(new JSONObject(a), new JSONObject(b));
		// Numbers differing by 0.00007 compare equal, while 1 and 1.001 do not. A number never
		// equals a string.
		Assert.True(same("1.00001", "1.00008"));
		Assert.False(same("1", "1.001"));
		Assert.False(same("1", "\"1\""));
		Assert.True(same("\"a\"", "\"a\""));
		Assert.False(same("\"a\"", "\"b\""));
		Assert.False(same("true", "false"));
		Assert.True(same("null", "null"));
		// Arrays compare as unordered multisets at every depth: [[2,3]] equals [[3,2]], but [1]
		// differs from [1,1]. Objects ignore key order, and a key present on only one side makes
		// them unequal whichever side has it.
		Assert.True(same("[1,[2,3]]", "[[2,3],1]"));
		Assert.True(same("[[2,3]]", "[[3,2]]"));
		Assert.False(same("[1,2]", "[1,3]"));
		Assert.False(same("[1]", "[1,1]"));
		Assert.True(same("{\"a\":1,\"b\":[2,3]}", "{\"b\":[3,2],\"a\":1}"));
		Assert.False(same("{\"a\":1}", "{\"a\":1,\"b\":2}"));
		Assert.False(same("{\"a\":1,\"b\":2}", "{\"a\":1}"));
		// The HashSet finds an object built with a different key order, array order and number.
		// This shows that GetHashCode agrees with Equals under the tolerance.
		HashSet<JSONObject> set = new HashSet<JSONObject>(equality) { new JSONObject("{\"a\":1.00001,\"b\":[2,3]}") };
		Assert.Contains(new JSONObject("{\"b\":[3,2],\"a\":1.00008}"), set);
		Assert.Equal(0, equality.GetHashCode(null));
	}

	static Animation Animated(string name, GameObject parent){
		Animation anim = Make(name, parent).AddComponent<Animation>();
		anim.AddClip("run");
		anim.AddClip("idle");
		return anim;
	}

	[Fact]
	public void AnimationHelpersReachTheChildrenOrTheWholeSubtree(){
		GameObject root = Make("Root");
		Animation child = Animated("Child", root);
		Animation grandchild = Animated("Grandchild", child.gameObject);
		// Disabling sets every clip's speed to 0.3, and re-enabling sets it to 1. Both reach the
		// grandchild, so they walk the whole subtree, as ChangeAnimationSpeed does.
		AnimationConrol.AnimationEnable(root.transform, false);
		Assert.Equal(0.3f, grandchild["run"].speed);
		AnimationConrol.AnimationEnable(root.transform, true);
		Assert.Equal(1f, grandchild["idle"].speed);
		AnimationConrol.ChangeAnimationSpeed(root.transform, 2);
		Assert.Equal(2f, child["run"].speed);
		Assert.Equal(2f, grandchild["run"].speed);

		// PlayAnimWithEvent, AnimWithEventIsPlaying, StopAnmiWithEvent and StopAllAnimWithEvent
		// reach only direct children, since the grandchild is never affected.
		// PlayAnimationWithEvent reaches the grandchild too.
		AnimationConrol.PlayAnimWithEvent(root, "run", WrapMode.Loop);
		Assert.True(child.IsPlaying("run"));
		Assert.Equal(WrapMode.Loop, child["run"].wrapMode);
		Assert.False(grandchild.IsPlaying("run"));
		Assert.True(AnimationConrol.AnimWithEventIsPlaying(root, "run"));
		AnimationConrol.StopAnmiWithEvent(root, "run");
		Assert.False(AnimationConrol.AnimWithEventIsPlaying(root, "run"));

		AnimationConrol.PlayAnimationWithEvent(root, "idle");
		Assert.True(grandchild.IsPlaying("idle"));
		AnimationConrol.StopAllAnimWithEvent(root);
		Assert.False(child.IsPlaying("idle"));
		Assert.True(grandchild.IsPlaying("idle"));
	}

	[Fact]
	public void SceneHelpersWorkOverASubtree(){
		GameObject root = Make("Root"), a = Make("A", root), b = Make("B", a), c = Make("B", root);
		// The search is depth-first. b, under a, is found before the direct child c that has the
		// same name, and FindAll lists them in that order.
		Assert.Same(b, GameObjectUtil.Find(root.transform, "B"));
		Assert.Null(GameObjectUtil.Find(root.transform, "Z"));
		List<GameObject> found = new List<GameObject>();
		GameObjectUtil.FindAll(root.transform, "B", found);
		Assert.Equal(new[] { b, c }, found);

		Rigidbody body = b.AddComponent<Rigidbody>();
		Collider collider = c.AddComponent<Collider>();
		PhysicsUtil.SetMass(root.transform, 3);
		PhysicsUtil.SetDrag(root.transform, 1);
		PhysicsUtil.SetAngularDrag(root.transform, 2);
		PhysicsUtil.SetGravityEnable(root.transform, false);
		PhysicsUtil.SetColliderEnable(root.transform, false);
		// Every property setter reaches b and c through the subtree from root.
		Assert.Equal(new object[] { 3f, 1f, 2f, false, false }, new object[] { body.mass, body.drag, body.angularDrag, body.useGravity, collider.enabled });
		RenderControl.SetObjectLayer(root.transform, 8);
		Assert.Equal(new[] { 8, 8, 8 }, new[] { root.layer, b.layer, c.layer });

		GameObject d = Make("D");
		d.transform.position = new Vector3(5, 5, 5);
		// Without an offset, AttachToRoot resets the local position to zero even though d started
		// at (5, 5, 5).
		GameObjectUtil.AttachToRoot(a.transform, d.transform);
		Assert.Same(a.transform, d.transform.parent);
		Assert.Equal(Vector3.zero, d.transform.localPosition);
		GameObjectUtil.AttachToRoot(root.transform, d.transform, new Vector3(1, 2, 3));
		Assert.Equal(new Vector3(1, 2, 3), d.transform.localPosition);

		// d now hangs under root and is destroyed with the other children. The destruction only
		// shows after a frame.
		GameObjectUtil.DestoryAllChildren(root.transform);
		Engine.Frame(1f / 30);
		Assert.Equal(0, root.transform.childCount);
		Assert.Null(GameObject.Find("D"));
	}

	[Fact]
	public void MeshMakerBuildsAnArcStripAndMeshContorlFlattensItsUpperUVs(){
		// The object starts inactive so that length can be set before MeshMaker builds the mesh on
		// activation. Length 3 gives 6 vertices, two per step, and two triangles per quad between
		// steps.
		GameObject go = Make("Arc", null, false);
		MeshFilter filter = go.AddComponent<MeshFilter>();
		MeshMaker maker = go.AddComponent<MeshMaker>();
		maker.length = 3;
		go.SetActive(true);
		Mesh mesh = filter.mesh;
		Assert.Equal(new[] { 0, 1, 2, 3, 2, 1, 2, 3, 4, 5, 4, 3 }, mesh.triangles);
		Assert.Equal(6, mesh.vertices.Length);
		Assert.Equal(-5f, mesh.vertices[0].x, 3);
		Assert.Equal(-5f, mesh.vertices[0].y);
		Assert.Equal(8.660f, mesh.vertices[0].z, 3);
		Assert.Equal(5f, mesh.vertices[5].x, 3);
		Assert.Equal(5f, mesh.vertices[5].y);
		Assert.Equal(new Vector2(0.5f, 1), mesh.uv[3]);
		Assert.All(mesh.colors, color => Assert.Equal(Color.black, color));

		MeshContorl control = go.AddComponent<MeshContorl>();
		Engine.Frame(1f / 30);
		// After one frame the upper vertices' v is 0.6 and the lower ones' is 0. MeshContorl then
		// disables itself, so it works only once.
		Assert.Equal(new[] { 0f, 0.6f, 0f, 0.6f, 0f, 0.6f }, mesh.uv.Select(uv => uv.y));
		Assert.False(control.enabled);
	}

	[Fact]
	public void MouseLookTurnsFromTheAxesOrTheFirstTouchWithinItsClamp(){
		GameObject go = Make("Look");
		Rigidbody body = go.AddComponent<Rigidbody>();
		MouseLook look = go.AddComponent<MouseLook>();
		look.axes = MouseLook.RotationAxes.MouseX;
		look.minimumX = -100;
		// A Mouse X of 1 is expected to turn x to -75. A Mouse X of -10 would go past minimumX and
		// is clamped to -100.
		Input.axes["Mouse X"] = 1;
		Engine.Frame(1f / 30);
		Assert.True(body.freezeRotation);
		Assert.Equal(-75, go.transform.localEulerAngles.x);
		Input.axes["Mouse X"] = -10;
		Engine.Frame(1f / 30);
		Assert.Equal(-100, go.transform.localEulerAngles.x);

		look.axes = MouseLook.RotationAxes.MouseY;
		// A touch with a vertical delta of 20 turns z by 30 each frame: 30, then 60. It then stays
		// at 60, the clamp.
		Input.touches = new[] { new Touch { deltaPosition = new Vector2(0, 20) } };
		Engine.Frame(1f / 30);
		Assert.Equal(30, go.transform.localEulerAngles.z, 3);
		Engine.Frame(1f / 30);
		Assert.Equal(60, go.transform.localEulerAngles.z, 3);
		Engine.Frame(1f / 30);
		Assert.Equal(60, go.transform.localEulerAngles.z, 3);
	}

	[Fact]
	public void ScreenShootHelperWritesAPictureOfEachGunInTurn(){
		// WindowsEditor is set for this test. Each gun is shown about one second (33 frames per
		// Wait(1.1f)), then a picture named after it is written to the data folder and the next
		// gun takes its place.
		Application.platform = RuntimePlatform.WindowsEditor;
		GameObject[] guns = { Make("Pistol", null, false), Make("Rifle", null, false) };
		Make("Helper").AddComponent<ScreenShootHelper>().guns = guns;
		Engine.Frame(1f / 30);
		Assert.True(guns[0].activeSelf);
		Wait(1.1f);
		Assert.False(guns[0].activeSelf);
		Assert.True(guns[1].activeSelf);
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(Path.Combine(folder, "Pistol.png")).Take(4));
		Wait(1.1f);
		Assert.False(guns[1].activeSelf);
		Assert.True(File.Exists(Path.Combine(folder, "Rifle.png")));
	}
}
