/*
 * On the first Update, starts a coroutine that handles each gun in turn. It shows the gun, waits
 * one second and then for the end of the frame, and captures the full screen as a PNG. It writes
 * the PNG to a file named after the gun, then hides the gun.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class ScreenShootHelper : MonoBehaviour {
	
	public GameObject[] guns;
	
	bool isStart = false;
	void Start () {
		
	}
	
	void Update () {
		if(!isStart){
			StartCoroutine(UploadPNG());
			isStart = true;
		}
	}
	
	IEnumerator UploadPNG() {
       for(int i=0;i<guns.Length;i++){
			NGUITools.SetActive(guns[i], true);
		  	yield return new WaitForSeconds(1f);
		  	yield return new WaitForEndOfFrame();
   
		  	int width = Screen.width;
		  	int height = Screen.height;
		  	Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		  	tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
   
		  	tex.Apply();
   
		  	byte[] bytes = tex.EncodeToPNG();
		  	Object.Destroy(tex);
			
			string texName = "/"+guns[i].name+".png";
		  	string imagePath = string.Empty;
		  	// Only in the Windows editor is the path prefixed with the project's Assets folder;
		  	// elsewhere it is just the slash and the file name.
		  	if (Application.platform == RuntimePlatform.WindowsEditor) {
		  		imagePath = Application.dataPath;
		  	}
  					 
		 	imagePath += texName;
		
	 		FileStream file_stream = File.Create(imagePath);
	  		file_stream.Write(bytes,0,bytes.Length);
	   		file_stream.Close();
			
			NGUITools.SetActive(guns[i], false);
		 }	
    }
	
}
