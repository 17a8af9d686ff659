/*
 * Scene controller that sets a static instance and loads persisted data. On its first Update, it
 * picks up the stored level and gun ids and activates one random gun controller. It also reads and
 * writes coin and star balances through the same data source.
 */
using UnityEngine;

public class GameSceneManager : MonoBehaviour {
	
	public enum LayerID : int {
		Stickman = 8,
		Gun = 9,
		NGUI = 10,
		Bullet = 11,
	}
	
	public static GameSceneManager instance = null;
	private FileDataSource fds = new FileDataSource();
	
	public int currentID;
	public int currentGunID;
	public GameObject[] GunControllers;
	bool init = false;
	
	public bool inSight;
	
	void Start(){
		instance = this;
		fds.init();
		new ObjPoolManager();
	}
	
	void Update () {
		if(!init){
			StartGame();
		}
	}
	
	void StartGame(){
		
		JSONObject jo0 = getData("CurrentLevelID");
		currentID = 1;
		if(jo0!=null){
			currentID = (int)(jo0.n);
		}
		
		JSONObject jo1 = getData("CurrentGunID");
		currentGunID = 1;
		if(jo1!=null){
			currentGunID = (int)(jo1.n);
		}
		
		int length = GunControllers.Length;
		// The int overload of Random.Range excludes the upper bound, so with 3 controllers v is 0,
		// 1 or 2.
		int v = Random.Range(0, length);
		
		NGUITools.SetActive(GunControllers[v],true);
		
		init = true;
		inSight = false;
	}
	
	public void saveData(string dataKey,JSONObject value){
		fds.saveData(dataKey, value);
	}
	
	public JSONObject getData(string dataKey){
		return fds.getJsonData(dataKey);
	}
	
	
	/// <summary>
	/// A missing Coins entry is created with 1500, and that value is returned.
	/// </summary>
	public int GetCoin(){
		JSONObject jso = fds.getJsonData("Coins");
		if(jso==null){
			fds.saveData("Coins", new JSONObject(1500));
			return 1500;
		}
		return (int)jso.n;
	}
	
	/// <summary>
	/// A change that would take the balance below zero is refused and nothing is saved: 1500 plus
	/// -2000 returns false.
	/// </summary>
	public bool AddCoin(int n){
		int T = GetCoin();
		T += n;
		if(T<0){
			return false;
		}
		fds.saveData("Coins", new JSONObject(T));
		return true;
	}
	
	public int GetStars(){
		JSONObject jso = fds.getJsonData("Stars");
		if(jso==null){
			fds.saveData("Stars", new JSONObject(0));
			return 0;
		}
		return (int)jso.n;
	}
	
	public bool AddStars(int n){
		int T = GetStars();
		T += n;
		if(T<0){
			return false;
		}
		fds.saveData("Stars", new JSONObject(T));
		return true;
	}
}
