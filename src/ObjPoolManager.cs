using UnityEngine;

/// <summary>
/// Creates the game's objects from the prefabs in Resources and removes them. The NoPool calls do
/// not pool: a removed object is destroyed.
/// </summary>
public class ObjPoolManager {
	
	public static ObjPoolManager mSingleInstance = null;
	
	public ObjPoolManager(){
		mSingleInstance = this;
	}
	
	/// <summary>
	/// An empty name keeps the prefab's; attach puts the object under parent.
	/// </summary>
	public GameObject CreateGameObjectFromPrefabNoPool(Transform parent, string name, string prefabPath, bool attach){
		GameObject obj = Object.Instantiate(Resources.Load(prefabPath)) as GameObject;
		if(!string.IsNullOrEmpty(name)){
			obj.name = name;
		}
		if(attach){
			GameObjectUtil.AttachToRoot(parent, obj.transform);
		}
		return obj;
	}
	
	/// <summary>
	/// The same for an avatar part; meta names its slot.
	/// </summary>
	public GameObject CreateGameObjectFromPrefabNoPoolWithMeta(Transform parent, string meta, string prefabPath, bool attach){
		return CreateGameObjectFromPrefabNoPool(parent, meta, prefabPath, attach);
	}
	
	public void RemoveObject(GameObject obj){
		Object.Destroy(obj);
	}
}
