using UnityEngine;
using System.IO;
public class GlobalSettings : MonoBehaviour { 
	public const bool IAPTestMode = false;
	
	// IAP Unlock Identifiers
	public const string IAPFullUnlockID = "seunlock";
	
	
	//This is a 'dummy' function in case someone wants to port to a different store (like say, amazon...)
	//Should be considered DEPRECATED and unsupported
	public static string GetIAPPrefix(string productID){ return string.Empty; }
	
	// Build settings
	static bool _FreeVersion;
	static bool _HighDefVersion;
	public static bool FreeVersion{ get { return _FreeVersion; } }
	public static bool HighDefVersion { get { return _HighDefVersion; } }
	public static bool DeviceIsIPad{get{return false;}}
	
	void Awake(){
		GetBuildSettingsFromFile();
	}
	
	public static void GetBuildSettingsFromFile(){
			if(!File.Exists(Application.persistentDataPath + "/BuildSettings")){
			Debug.Log("Creating BuildSettings from default because it dosen't exist...");
			StreamWriter writeSettings = new StreamWriter(Application.persistentDataPath + "/BuildSettings");//open new file 
			writeSettings.Write( ((TextAsset)Resources.Load("BuildSettings", typeof(TextAsset))).text);//write settings to new file
			writeSettings.Close();//close file
		}
		Debug.Log(Application.persistentDataPath + "/BuildSettings");
		string settingsFile = string.Empty;
		Debug.Log(Application.persistentDataPath + "/BuildSettings");
		//----read from the file---
		using (StreamReader readBuildSettings = new StreamReader(Application.persistentDataPath + "/BuildSettings"))
		{
			Debug.Log("Trying to read build settings...");
			settingsFile = readBuildSettings.ReadToEnd();// end of file, read all
		}
		//decode data
		SimplerAES AES = new SimplerAES();
		settingsFile = AES.Decrypt(settingsFile);
		Debug.Log("BuildSettings: " + settingsFile);
		string[] Setting = settingsFile.Split(","[0]);
		
		if(int.Parse(Setting[0]) == 1){ //Free Version
			_FreeVersion = true;
		}else{
			_FreeVersion = false;	
		}
		
		if(int.Parse(Setting[1]) == 1){ //High Def Version
			_HighDefVersion = true;
		}else{
			_HighDefVersion = false;	
		}
	}
	
	public static void SetGameUnlocked(){
		//---write to file---
		using (StreamWriter writeBuildSettings = new StreamWriter(Application.persistentDataPath + "/BuildSettings"))
         {
			SimplerAES AES = new SimplerAES();
			writeBuildSettings.Write( AES.Encrypt((0 + "," + (_HighDefVersion ? 1 : 0))) );
				
         }
		
		GetBuildSettingsFromFile();
	}
}
