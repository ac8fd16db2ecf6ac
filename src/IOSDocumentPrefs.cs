/*
 * Keeps typed preferences in one text file under the persistent data path, encrypted with
 * SimplerAES while UseAES is set. Every typed getter and setter goes through GetValue or SetValue,
 * which wrap the key in brackets and load the file into the shared Cache on first use. Each set or
 * delete rewrites the whole file through Save, and Load parses it back into Cache.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
public static class IOSDocumentPrefs {//This must be static to work globally
//		Text file structure example:
//		[requiredData]
//		weeweeewew
//		[morestuff]
//		bababooeyeey
//		[anotherstuff]
//		meemeemeemm
	
	private static string Filename = "Gamedata";
	/// <summary>
	/// Null until Load runs; keys are held with their brackets, such as "[SFX]", and values without
	/// them.
	/// </summary>
	private static Dictionary<string, string> Cache = null;
	/// <summary>
	/// Matches a bracketed key at the start of a line; .+ is greedy, so the match runs to the last
	/// ] on that line.
	/// </summary>
	private static Regex KeyRegex = new Regex("^\\[.+\\]", RegexOptions.Multiline);
	private static bool UseAES = true;
	private static SimplerAES AES = new SimplerAES();
	
	
	
	public static void SetInt(string key, int value)
	{
		SetValue(key, value.ToString());
	}

	public static int GetInt(string key, int defaultValue = 0)
	{
		string value = GetValue(key);
		if (!string.IsNullOrEmpty(value))
		{
			int result = 0;
			if (int.TryParse(value, out result))
			{
				return result;
			}
		}

		return defaultValue;
	}

	public static void SetFloat(string key, float value)
	{
		SetValue(key, value.ToString());
	}

	public static float GetFloat(string key, float defaultValue = 0.0f)
	{
		string value = GetValue(key);
		if (!string.IsNullOrEmpty(value))
		{
			float result = 0;
			if (float.TryParse(value, out result))
			{
				return result;
			}
		}

		return defaultValue;
	}

	public static void SetString(string key, string value)
	{
		
		//We allow no brackets...
		value = value.Replace("[", string.Empty);
		// Together with the line above, keeps ] out of the value so the greedy key match in Load
		// cannot swallow part of it.
		value = value.Replace("]", string.Empty);
		
		if(key == "SFX" || key == "Music"){
			Debug.Log("Setting the value of " + key + " to: " + value.ToString());	
		}
		SetValue(key, value);
	}

	public static string GetString(string key, string defaultValue = "")
	{
		string value = GetValue(key);
		// A stored empty string also falls back to defaultValue, so it reads the same as a missing
		// key.
		if (!string.IsNullOrEmpty(value))
		{
			return value;
		}

		return defaultValue;
	}

	public static void SetBool(string key, bool value)
	{
		SetValue(key, value ? "1" : "0");
	}

	public static bool GetBool(string key, bool defaultValue = false)
	{
		string value = GetValue(key);
		if (!string.IsNullOrEmpty(value))
		{
			int result = 0;
			if (int.TryParse(value, out result))
			{
				// Only a stored 1 reads as true; any other integer is false, and non-integer text
				// returns defaultValue.
				return (result == 1) ? true : false;
			}
		}

		return defaultValue;
	}
	
	public static bool HasKey(string key)
	{
		if(Cache == null) Load();
		
		key = "[" + key + "]";
		return Cache.ContainsKey(key);
	}
	
	public static void DeleteKey(string key)
	{
		if(Cache == null) Load();
		
		key = "[" + key + "]";
		if(Cache.ContainsKey(key))
			Cache.Remove(key);
		
		Save();
	}
	
	public static void DeleteAll()
	{
		// With Cache cleared, the next read or write calls Load, which finds no file and starts
		// from an empty dictionary.
		Cache = null;
		File.Delete(Application.persistentDataPath + "/" + Filename);
	}

	private static string GetValue(string key)
	{
		key = "[" + key + "]";
		if(Cache == null) Load();

		if (Cache.ContainsKey(key))
		{
			return Cache[key];
		}
		return string.Empty;
	}
	
	private static void SetValue(string key, string value)
	{
		key = "[" + key + "]";
		
		if(Cache == null) Load();
		
		if(Cache.ContainsKey(key)){
			Cache[key] = value;
		}else{
			Cache.Add(key, value);
		}
		
		Save();
	}

	public static void Save()
	{
		if(Cache == null) return; //Never saved or loaded before? Don't do anything...
		
		string dataStr = string.Empty;
		foreach(KeyValuePair<string,string> data in Cache){
			// Each entry becomes "[key] value" on its own line, such as "[SFX] 1\n"; Load depends
			// on that single space.
			dataStr += data.Key + " " + data.Value + "\n";	
		}
		
		string fileName = Application.persistentDataPath + "/" + Filename;
		var writeFile = new StreamWriter(fileName);
		writeFile.Write((UseAES) ? AES.Encrypt(dataStr) : dataStr);
        writeFile.Close();
	}
	
	public static void Load()
	{
		string fileName = Application.persistentDataPath + "/" + Filename;
		if(File.Exists(fileName)){
			var readFile = new StreamReader(fileName);
			string[] fileData = ((UseAES) ? AES.Decrypt(readFile.ReadToEnd()) : readFile.ReadToEnd() ).Split("\n"[0]);
			readFile.Close();
			
			//Gather Keys
			Dictionary<string, string> keys = new Dictionary<string, string>();
			foreach(string line in fileData){
				Match key = KeyRegex.Match(line);
				if(key.Success){
					// Skips the key and the space after it: "[SFX]" is 5 characters, so "[SFX] 1"
					// yields "1". Lines with no leading key, like the empty piece after the last
					// newline, are dropped.
					keys.Add(key.Value, line.Substring(key.Length + 1));
				}
			}
			
			Cache = keys;
		} else {
			Cache = new Dictionary<string, string>();	
		}
	}
	
	public static void DebugCache(){
		if(Cache != null){
			foreach(KeyValuePair<string, string> keyvalue in Cache){
			        Debug.Log(keyvalue.Key + ": " + keyvalue.Value);
	    		}
		} else { Debug.Log ("The Cache has not been loaded yet!"); }
	}
}
