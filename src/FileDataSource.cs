/*
 * Keeps save data as one JSONObject in memory and persists it to a SaveData.data file whose
 * location depends on the platform. init must run first: it sets the static Instance and loads the
 * file, or starts an empty object when there is no file. On disk the JSON text is Base64-encoded,
 * and then each byte has its two 4-bit halves swapped. Every save rewrites the whole file.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System;
using System.Text;
class FileDataSource : DataSource
{
	string path = null;
	JSONObject dataBase;
	public FileDataSource()
	{
	}
	
	static FileDataSource _instance = null;
	
	public static FileDataSource Instance
	{
		get
		{
			return _instance;
		}
	}
	
	public override void init()
	{
		_instance = this;
		path = null;
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			// Drops the last five characters of the data path, then everything from its last
			// slash, and places the file in a Documents folder there.
			path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
			path = path.Substring(0, path.LastIndexOf('/'));
			path = path + "/Documents/SaveData.data";
		}else if(Application.platform == RuntimePlatform.Android){
			path = Application.persistentDataPath+ "/SaveData.data";
		}else{
			path = Application.dataPath + "/SaveData.data";		
		}
		if (System.IO.File.Exists (path)) {
			FileStream fileStream = new FileStream (path, FileMode.Open, FileAccess.Read);
			
			//开始读取文本数据
			
			BinaryReader r=new BinaryReader(fileStream);
			// use BinaryReader to read bytes
			List<byte> byteList=new List<byte>();
			try{
				// The loop ends only when ReadByte throws EndOfStreamException. The compound
				// shifts truncate back to a byte, so the swap is its own inverse: 0x4A becomes
				// 0xA4 and back.
				while(true)
				{
					byte currB  = r.ReadByte();
					byte shiftedLeft = currB;
					shiftedLeft <<=4;
					
					byte shiftedRight = currB;
					shiftedRight >>= 4;
					
					byteList.Add((byte)(shiftedLeft | shiftedRight));
				}
			}catch(EndOfStreamException){
				string str = string.Empty;
				foreach(byte b in byteList){
					// One char per byte works here because the Base64 text is ASCII.
					str = str + (char)b;
				}
				byte[] rContents = Convert.FromBase64String(str);
				string outputStr = Encoding.Default.GetString(rContents);
				dataBase = new JSONObject(outputStr);
			}finally{
				r.Close();
			}
		} else {
			dataBase=new JSONObject();
		}
	}
	
	public override void loadData(string dataKey)
	{
	}
	
	public override bool isLoaded(string dataKey)
	{
		return dataBase.HasField(dataKey);
	}
	
	public override string getData(string dataKey)
	{
		if (isLoaded (dataKey) == false) {
			return string.Empty;
		}
		return dataBase [dataKey].ToString ();
	}
	public JSONObject getJsonData(string dataKey)
	{
		if (isLoaded (dataKey) == false) {
			return null;
		}
		return dataBase [dataKey];
	}
	public override void autoSave()
	{
	}
	/// <summary>
	/// Sets or adds the field, then writes the whole database through the string overload, which
	/// ignores its arguments.
	/// </summary>
	public void saveData(string dataKey, JSONObject value){
		if(dataBase.HasField(dataKey)){
			dataBase.SetField(dataKey,value);
		}else{
			dataBase.AddField(dataKey,value);
		}
		saveData(string.Empty,string.Empty);
	}
	/// <summary>
	/// Serializes the whole in-memory object whatever the arguments are; File.Create replaces any
	/// existing file.
	/// </summary>
	public override void saveData(string dataKey, string dataValue)
	{
		string inputStr = dataBase.ToString();
		byte[] data = System.Text.Encoding.Default.GetBytes (inputStr);
		string base64this = Convert.ToBase64String (data);
		byte[] bytedata = System.Text.ASCIIEncoding.ASCII.GetBytes (base64this);
		for (int i = 0; i < bytedata.Length; i++) {
			byte shiftedLeft = bytedata[i];
			shiftedLeft <<=4;
			
			byte shiftedRight = bytedata[i];
			shiftedRight >>= 4;
			bytedata[i] = (byte)(shiftedLeft | shiftedRight);
		}		
		FileStream fs=File.Create(@path);
		fs.Write(bytedata,0,bytedata.Length);
		fs.Close();
	}

}
