/*
 * Runs one level's lifecycle. InitializeLevel keeps a single static instance, loads InGame
 * additively, parses the scene name into level type, world and par paths, and subscribes to
 * EventPublisher. A coroutine then announces the level start, sets up the bonus HUD and tutorial,
 * and may show a ratings prompt. Setting testEndGame makes Update start FinishLevel, which scores
 * stars in LevelEndCheckStar, saves the best time and publishes the level end. Unlocks, stars and
 * world totals persist through IOSDocumentPrefs keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
	/// <summary>
	/// Holds the most recently initialized manager; when a newer one initializes, the older object
	/// is destroyed.
	/// </summary>
	static GameManager instance;
	
	public LevelType levelType;
	string levelName;
	public int playerPaths;
	public int playerTime;
	public float pauseTime;
	public bool gotAnimal;
	public int coinsEarned;
	public int tempCoins;
	public bool testEndGame;
	public bool nextWorldUnlocked;
	
	/// <summary>
	/// Scene IDs below this are not gameplay levels, and InitializeLevel destroys the manager
	/// there.
	/// </summary>
	public static int GameLevelOffset = 3;
	
	/// <summary>
	/// The free version flag forces the game to only use the first world.
	/// </summary>
	public static bool FreeVersion
	{
		get { return GlobalSettings.FreeVersion;}
	}
	
	public static bool HighDefVersion
	{
		get { return GlobalSettings.HighDefVersion;}
	}
	
	/// <summary>
	/// Copied from KQSceneManager.LoadedLevelID only for gameplay levels; it is used to unlock the
	/// next level, and WishingWell uses it to choose the scene to load.
	/// </summary>
	public static int loadedLevelID = 0;
	
	public static GameManager Instance
	{
		get { return instance;}
	}
	
	/// <summary>
	/// Holds the scene name split on underscores: [0] the type (with Free removed), [1] the part
	/// used in the display name and analytics, and [2] the par paths.
	/// </summary>
	public string[] splitString = new string[3];
	
	public static int previousLoadedLevelID = 0;
	public int parPaths = 5;
	public float parTime = 120f;
	
	/// <summary>
	/// Stars are indexed 0 time, 1 path, 2 animal. ResetValues clears only starArray, so the
	/// first-time and previous arrays keep their values between levels on the same manager.
	/// </summary>
	bool[] starArray = new bool[3];
	bool[] starFirstTimeArray = new bool[3];
	bool[] starPreviousArray = new bool[3];
	
	public bool[] StarArray
	{
		get { return starArray;	}
	}
		
	public bool[] StarFirstTimeArray
	{
		get { return starFirstTimeArray;	}
	}
		
	public bool[] StarPreviousArray
	{
		get { return starPreviousArray;	}
	}
	
	public bool ShouldPanToObjects = true;
	
	public bool finalArt = true;
	
	public static int[] movesArray = new int[99];
	public static int move = 0;
	
	public static int bonusLevelRetries = 3;
	
	public static float savedZoomLevel = 50f;
	void Start()
	{
		BFGAdController.stop();
		
		// WishingWell.Skip sets isWishingWell before it loads the next level, and in that case
		// Start skips setup.
		if(!KQSceneManager.isWishingWell) //intial set up
			InitializeLevel();
	}
	
	public void InitializeLevel()
	{
		DR.Load();
		testEndGame=false;
		getThreeStars = false;
		Debug.Log("Loaded level: "+KQSceneManager.LoadedLevelID+". "+KQSceneManager.LoadedLevelName);
		Debug.LogWarning (KaiaCostumeSwap.ActiveCostume);
		if(KQSceneManager.LoadedLevelID >=GameLevelOffset)
		{
			loadedLevelID = KQSceneManager.LoadedLevelID;
			
			// Entering a level saves it as unlocked under its scene ID.
			IOSDocumentPrefs.SetInt("Level_"+loadedLevelID+"_unlocked", 1);
			if(!instance)//global instance variable
			{
				instance = this; 
			}
			else if(instance != this)
			{
				// The later manager wins: the older instance's object is destroyed, not this one.
				GameManager oldInstance=instance;
				instance=this; 
				DestroyObject(oldInstance.gameObject);
			}
			
			//set up level
			
			UnityEngine.Application.LoadLevelAdditive("InGame");
			
			ParseLevelName();
			// ParseLevelName sets WorldID only for the world types, so a bonus level or an
			// unrecognised name with WorldID still 0 falls back to the level type's integer value.
			if(WorldButton.WorldID==0)
				WorldButton.WorldID=(int)levelType;
			ResetValues();
			ChangeParValues();
			
			EventPublisher.PlayerReachedEnd		+= PlayerReachedEndHandler;
			EventPublisher.LevelEvent			+= LevelEventHandler;		//FOR TUTORIAL
			
			StartCoroutine("InitializeLevelSendMessage");
			
		}
		else
		{
			DestroyObject(gameObject);
		}
	}
	
	/// <summary>
	/// Runs only the start coroutine, without the parsing, resets and subscriptions of
	/// InitializeLevel, so levelType and the par values stay as they were.
	/// </summary>
	public void InitializeBonusLevel()
	{
		StartCoroutine("InitializeLevelSendMessage");
	}
	
	void OnDestroy()
	{
		EventPublisher.PlayerReachedEnd		-= PlayerReachedEndHandler;
		EventPublisher.LevelEvent			-= LevelEventHandler;		//FOR TUTORIAL
	}

	void OnDisable()
	{
		EventPublisher.PlayerReachedEnd		-= PlayerReachedEndHandler;
		EventPublisher.LevelEvent			-= LevelEventHandler;		//FOR TUTORIAL
	}
	
	IEnumerator InitializeLevelSendMessage()
	{
		playerCompletedLevel = false;
		yield return new WaitForSeconds(0.05f);
		EventPublisher.OnLevelStart(this,levelName,levelType,parPaths,parTime);
		
		// Undo history is cleared after the start event, so nothing recorded during setup can be
		// undone.
		UndoManager.ClearAll();
		
		GameObject tutorialBonus = GameObject.Find("TutorialBonus");
		
// BONUS LEVEL: Display Bonus Level Message and update the HUD because we do not get a OnLevelStart message from 
// the above statement
		if (levelType == LevelType.Bonus)
		{
		
			BFGAnalytics.BonusLevel(GameManager.Instance.splitString[1]);
			
			// Activate the bonus level message if we have been there before
			if (!IOSDocumentPrefs.HasKey(KQSceneManager.LoadedLevelName + "_tutorial"))
			{
				// On the first visit the tutorial key is missing, so the find-bonus achievement is
				// granted and the tutorial starts after 2 s.
				AchievementManager.SetAchievement("KQ.Find_Bonus_Level");
				yield return new WaitForSeconds(2);
				
				tutorialBonus.GetComponent<UIPanel>().enabled = true;
				// We need to start the tutorial here
				tutorialBonus.GetComponent<Tutorial>().enabled = true;
				tutorialBonus.GetComponent<Tutorial>().Initialize();
			}
			else
			{
				GameObject.Find("Bonus Level Message").SetActiveRecursively(true);
			}
			// Activate the Bonus Level HUD and deactivate the Normal HUD
			GameObject.FindGameObjectWithTag("BonusLevelHUD").SetActiveRecursively(true);
			// Swaps the HUDs here; FinishLevel hides the bonus HUD again.
			GameObject.FindGameObjectWithTag("HUD").SetActiveRecursively(false);
			
			
		}
		else if(tutorialBonus)
		{
			tutorialBonus.active = false;
		}
		
		Debug.Log("InitializeLevelSendMessage -> Displaying Rating Screen (" + KQSceneManager.LoadedLevelID + ", " + FreeVersion + ", " + IOSDocumentPrefs.GetInt("RatingsPopUp", 0) + ")");
		
// We need this to be just before we load the last Mountain-of-Doom level
		if(FreeVersion)
		{
			// The last prompted level ID is stored under RatingsPopUp, so the prompt appears once
			// per listed ID and not again when that level is revisited.
			if(KQSceneManager.LoadedLevelID == 7 && IOSDocumentPrefs.GetInt("RatingsPopUp", 0) != KQSceneManager.LoadedLevelID)
			{
				IOSDocumentPrefs.SetInt("RatingsPopUp", KQSceneManager.LoadedLevelID);
					
				Debug.Log("InitializeLevelSendMessage -> RatingsPopUp");
	            BigFishBinding.RatingsPopUp();
			}
		}
		else
		{
			// The full version applies the same once-per-ID rule to its own list of level IDs.
			if(KQSceneManager.LoadedLevelID == 19 || KQSceneManager.LoadedLevelID == 35 || KQSceneManager.LoadedLevelID == 51 || KQSceneManager.LoadedLevelID == 67)
			{
				if(IOSDocumentPrefs.GetInt("RatingsPopUp", 0) != KQSceneManager.LoadedLevelID)
				{
					IOSDocumentPrefs.SetInt("RatingsPopUp", KQSceneManager.LoadedLevelID);
					
					Debug.Log("InitializeLevelSendMessage -> RatingsPopUp");
		            BigFishBinding.RatingsPopUp();
				}
			}
		}
	}

	/// <summary>
	/// getThreeStars forces all three stars in LevelEndCheckStar; InitializeLevel resets it to
	/// false.
	/// </summary>
	public bool getThreeStars = false, playerCompletedLevel;

	public int timesUndoed;
	public int timesRestarted;
	
	// This triggers when characters move on the grid, used for tutorial
	void LevelEventHandler(object sender, LevelEventArgs e)
	{
		switch (e.eventTrigger)
		{
		case EventTriggerType.OnInput:
			break;			//registerd a move of X or Z coordinates
		}
	}
	
	void PlayerReachedEndHandler()
	{
	}
	
	IEnumerator FinishLevel()
	{	
		AudioManager.Instance.ChangeMusic(6, 1.8f);
		AudioManager.Instance.gameObject.audio.loop = false;
		
		playerCompletedLevel = true;
		
		// Scoring runs before the 2.5 s wait and subtracts floored pause time from playerTime
		// itself, so the saved best time is net of pauses. For example, 130 with 12.7 paused
		// becomes 118.
		LevelEndCheckStar();
		
		//Save Best Time
		string BestTimeKey = KQSceneManager.LoadedLevelName+"_bestTime";		
		Debug.Log("time is "+playerTime);
		yield return new WaitForSeconds(2.5f);
		
		if(IOSDocumentPrefs.HasKey(BestTimeKey))
		{
			Debug.Log("Best time is "+IOSDocumentPrefs.GetFloat(BestTimeKey, 0));
			if(IOSDocumentPrefs.GetFloat(BestTimeKey, 0) > playerTime )
				IOSDocumentPrefs.SetFloat(BestTimeKey,playerTime);
		}
		else
		{
			IOSDocumentPrefs.SetFloat(BestTimeKey,playerTime);
		}
		
		EventPublisher.OnLevelEnd(this,playerPaths,parPaths,playerTime,parTime,gotAnimal);
		
		// If this is a Bonus Level, then we need to hide the bonus HUD
		if (levelType == LevelType.Bonus)
		{
			foreach (GameObject gObject in GameObject.FindGameObjectsWithTag("BonusLevelHUD"))
			{gObject.SetActiveRecursively(false);}
		}
		
		#region Compute avg move count
		int avgMove = 0;
		int sumMove = 0;
		foreach (int moves in movesArray)
		{
			if(moves != 0)
			{
				sumMove+=moves;
			}
			else
				break;
		}
		
		avgMove = sumMove/movesArray.Length;
		#endregion
		
		BFGAnalytics.LevelCompleted(splitString[0],splitString[1]);
				
	}
	
	//split level to extract info level info
	
	void ParseLevelName()
	{
		//Debug level Name BOX_0_3 or BOX_1_1_3
		splitString = KQSceneManager.LoadedLevelName.Split('_');
		
		// Names with fewer than three parts stop here and leave levelType, levelName and parPaths
		// unchanged.
		if(splitString.Length < 3)
		{
			Debug.LogError("Level name does not follow the naming convention!");
			return;
		}
		
		// Free scene names carry Free in the type part; FreeBox, for example, becomes Box before
		// the switch.
		splitString[0] = splitString[0].Replace("Free", string.Empty);
		
		//Get levelType
		switch(splitString[0].ToLower())
		{
		case "box":
			levelType = LevelType.Box;
			WorldButton.WorldID = 1;
			break;
		case "light":
			levelType = LevelType.Light;
			WorldButton.WorldID = 2;
			WorldButton.WorldOffset = 18;
			break;
		case "ice":
			levelType = LevelType.Ice;
			WorldButton.WorldID = 3;
			WorldButton.WorldOffset = 34;
			break;
		case "wind":
			levelType = LevelType.Wind;
			WorldButton.WorldID = 4;
			WorldButton.WorldOffset = 50;
			break;
		case "pushablemirror":
			levelType = LevelType.PushableMirror;
			WorldButton.WorldID = 5;
			WorldButton.WorldOffset = 66;
			break;
		case "bonuslevel":
			levelType = LevelType.Bonus;
			break;
		default:
			Debug.LogError("No such level type!");
			break;
		}
		
		//add parMove
		levelName = WorldButton.WorldID+" . "+(KQSceneManager.LoadedLevelID-WorldButton.WorldOffset)+" "+splitString[1];
		parPaths = int.Parse(splitString[2]);
	}
	
	//reset Values
	void ResetValues()
	{
		playerPaths = 0;
		playerTime = 0;
		pauseTime = 0;
		gotAnimal = false;
		timesUndoed = 0;
		
		for(int i = 0; i < starArray.Length;i++)//reset values
		{
			starArray[i]=false;
		}
	}

	void ChangeParValues()
	{
		instance.parPaths=this.parPaths;
		instance.parTime = this.parTime;
	}
	
	void LevelEndCheckStar()
	{
		GameObject tutorial = GameObject.Find("Tutorial");
		if(tutorial!=null)
			Destroy(tutorial);
		
		tutorial = GameObject.Find("TutorialBonus");
		if(tutorial!=null)
			Destroy(tutorial);
				
		int starCount = 0;
		
		// Bonus levels award only the path star, saved under ID_1. starCount becomes 1 on every
		// completion, whether or not the star is new.
		if (levelType == LevelType.Bonus)
		{
			// Defaults to finish the level
			starArray[1]=true;
			string wayPointKey = KQSceneManager.LoadedLevelID+"_"+1;
			
			if(IOSDocumentPrefs.GetString(wayPointKey,  string.Empty) != "true")
			{
				starFirstTimeArray[1]=true;
				
				Debug.Log(KQSceneManager.LoadedLevelID+"_Complete");
				// Bonus IDs are grouped into worlds by rising upper bounds. An ID above the last
				// bound sets no world condition but still counts toward the all-worlds
				// achievement.
				if(KQSceneManager.LoadedLevelID <= 86)	// This is a grasslands level
				{	
					AchievementManager.SetAchievementCondition("KQ.Grasslands_Bonus_Levels" ,KQSceneManager.LoadedLevelID+"_Complete");
				}
				else if(KQSceneManager.LoadedLevelID <= 90)
				{
					AchievementManager.SetAchievementCondition("KQ.Desert_of_Light_Bonus_Levels" ,KQSceneManager.LoadedLevelID+"_Complete");
				}
				else if(KQSceneManager.LoadedLevelID <= 94)
				{
					AchievementManager.SetAchievementCondition("KQ.Ice_Cave_Bonus_Levels" ,KQSceneManager.LoadedLevelID+"_Complete");
				}
				else if(KQSceneManager.LoadedLevelID <= 98)
				{
					AchievementManager.SetAchievementCondition("KQ.Windy_Forest_Bonus_Levels" ,KQSceneManager.LoadedLevelID+"_Complete");
				}
				else if(KQSceneManager.LoadedLevelID <= 102)
				{
					AchievementManager.SetAchievementCondition("KQ.Lava_Dungeon_Bonus_Levels" ,KQSceneManager.LoadedLevelID+"_Complete");
				}
				
				AchievementManager.SetAchievementAdditive("KQ.All_Worlds_Bonus_Levels");
				
			}
			
			IOSDocumentPrefs.SetString(wayPointKey,"true");	//mark level as completed
			starCount++;
		}
		else
		{
			for(int i = 0; i < starArray.Length; i++)
			{			//make sure you know the order of the starArray
				
				string wayPointKey = KQSceneManager.LoadedLevelID+"_"+i;
				
				if(IOSDocumentPrefs.GetString(wayPointKey,string.Empty) == "true")
				{
					starPreviousArray[i] = true;//star already collected
				}
				
				switch(i)
				{
				case 0:// Check par time - if reached, then win - if Hard mode then win
					playerTime = playerTime-Mathf.FloorToInt(pauseTime);
					if(playerTime <= parTime||getThreeStars)
						starArray[i]=true;
					break;
				case 1:// This is checking and awarding the path star
					if(playerPaths <= parPaths||getThreeStars)
						starArray[i]=true;
					break;
				case 2:// This is checking and awarding the animal star
					starArray[i]=gotAnimal;
					if(getThreeStars)
						starArray[i]=true;
					break;
				}
				
				tempCoins = DR.PlayerCoins;
				
				// A star counts and pays coins only when it is earned now and not already saved
				// under ID_index, so a replay cannot earn it twice.
				if(starArray[i]== true && IOSDocumentPrefs.GetString(wayPointKey,string.Empty) != "true")//new way point
				{
					starFirstTimeArray[i] = true;
					starCount++;
					
					switch(i)
					{
					case 0:
						// Pays 10 for the time star, 20 for the path star and 10 for the animal
						// star, so a first perfect run adds 40 to coinsEarned.
						coinsEarned += 10;
						BFGAnalytics.TimeStar(splitString[0],splitString[1]);
						break;
					case 1:
						coinsEarned += 20;
						if (levelType == LevelType.Bonus)
							coinsEarned+=10;
						BFGAnalytics.PathStar(splitString[0],splitString[1]);
						break;
					case 2:
						coinsEarned += 10;
						BFGAnalytics.AnimalStar(splitString[0],splitString[1]);
						break;
					}
					
					IOSDocumentPrefs.SetString(wayPointKey,"true");
				}
			}	

			Debug.LogWarning("Unlocking level"+(loadedLevelID+1));
			// Completing a regular level unlocks the next scene ID whatever stars were earned.
			IOSDocumentPrefs.SetInt("Level_"+(loadedLevelID+1)+"_unlocked", 1);
		}
		
		// starCount counts only new stars, so Perfect Stars needs all three earned in one
		// completion.
		if(starCount == 3)
		{
			AchievementManager.SetAchievement("KQ.Perfect_Stars");
		}
		
		int currentStars = DR.TotalCollectedStars;
		currentStars +=starCount;
		DR.TotalCollectedStars = currentStars;
		AchievementManager.SetAchievement(12, currentStars);
		
		// The world total is read even when WorldID is 0, but it is saved only when WorldID is
		// positive.
		int worldStars = IOSDocumentPrefs.GetInt("World"+WorldButton.WorldID+"Stars",0);
		worldStars+= starCount;
		if (WorldButton.WorldID > 0)
		{
			IOSDocumentPrefs.SetInt("World"+WorldButton.WorldID+"Stars",worldStars);
			
			AchievementManager.SetAchievement(WorldButton.WorldID+6, worldStars);
			
			// The next world is the next LevelType value. It unlocks once the overall star total
			// reaches DR.WorldUnlockValues at the current WorldID; for example, WorldID 1 compares
			// against index 1.
			if(WorldButton.WorldID < DR.WorldUnlockValues.Length && levelType!=LevelType.Bonus)
			{
				int tempEnumVal = (int)levelType;
				tempEnumVal++;
				LevelType nextWorld = (LevelType)tempEnumVal;
				if(IOSDocumentPrefs.GetInt(nextWorld.ToString()+"_unlocked",0) != 1 )
				{
					if(currentStars >= DR.WorldUnlockValues[WorldButton.WorldID])
					{
						IOSDocumentPrefs.SetInt(nextWorld.ToString()+"_unlocked",1);
						Debug.LogWarning("Unlocking "+ nextWorld.ToString());
						nextWorldUnlocked=true;
					}
				}
			}
		}
		
		if(KQSceneManager.LoadedLevelID == 82)
		{
			if(AchievementManager.GetAchievement("KQ.Quest_Complete") == false)
			{
				AchievementManager.SetAchievement("KQ.Quest_Complete");
			}
		}
	}
	
	public static void LoadPreviousLevel()
	{
		KQSceneManager.LoadScene(previousLoadedLevelID);
	}
	
	public int currentPPColour;
	
	void Update()
	{
		// A one-shot flag: it is cleared before FinishLevel starts, so each set runs the coroutine
		// once.
		if(testEndGame)
		{
			testEndGame = false;
			StartCoroutine("FinishLevel");
		}
	}
	
	void OnApplicationPause()
    {
	   	// Saves the current time as a binary DateTime string together with the static zoom level;
	   	// quitting reuses this.
	   	IOSDocumentPrefs.SetString("Last Login Time", System.DateTime.Now.ToBinary().ToString());
		IOSDocumentPrefs.SetFloat("Zoom",savedZoomLevel);
    }
	
	void OnApplicationQuit()
    {
	   	OnApplicationPause();
    }	
}
