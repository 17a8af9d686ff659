/*
 * Raises every UV v value above 0.3 to 0.6 once at start, then disables itself on the first
 * Update.
 */
using UnityEngine;

public class MeshContorl : MonoBehaviour {
	
	void Start () {
		MeshFilter mf = gameObject.GetComponent<MeshFilter>();
		Vector2[] uvs = mf.mesh.uv;
		for(int i=0;i<uvs.Length;i++){
			if(uvs[i].y>0.3f){
				uvs[i].y = 0.6f;
			}
		}
		mf.mesh.uv = uvs;
	}
	
	void Update () {
		this.enabled = false;
	}
}
