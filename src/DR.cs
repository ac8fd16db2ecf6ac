using UnityEngine;

public class DR : MonoBehaviour {
	
	/// <summary>
	/// The selected level.
	/// </summary>
	public static int selectedLevel = 1;
	
	/// <summary>
	/// The max player gems.
	/// </summary>
	public const int maxPlayerGems = 99999;
	
	/// <summary>
	/// The standard/total levels in the game.
	/// </summary>
	public const int totalStandardLevels = 100;
	
	/// <summary>
	/// The is restarting level.
	/// </summary>
	public static bool isRestartingLevel = false;
	
	/// <summary>
	/// The saved undo step.
	/// </summary>
	public static int savedUndoStep = 0; // keep track of the undo position
	/// <summary>
	/// The just undoed.
	/// </summary>
	public static bool justUndoed = false;
	
	/// <summary>
	/// The new wishing well items.
	/// </summary>
	public static bool NewWishingWellItems = false;
	
	/// <summary>
	/// The inventory.
	/// </summary>
	public static int[] inventory = new int[9]{0,0,0,0,0,0,0,0,0};
		public string[] inventoryArray = new string[9];
		public static int[] Inventory
		{
			get
			{
				return inventory;
			}
			set
			{
				inventory = value;
				IOSDocumentPrefs.SetString("Inventory", 
				                           string.Empty 
				                           + inventory[0]
				                           + "," 
				                           + inventory[1]
				                           + "," 
				                           + inventory[2]
				                           + "," 
				                           + inventory[3]
				                           + "," 
				                           + inventory[4]
				                           + "," 
				                           + inventory[5]
				                           + "," 
				                           + inventory[6]
				                           + "," 
				                           + inventory[7]
				                           + "," 
				                           + inventory[8]);
				EventPublisher.OnInventoryChanged();
			}
		}
		
		/// <summary>
		/// Sets the inventory.
		/// </summary>
		/// <param name='index'>
		/// Index.
		/// </param>
		/// <param name='valueToSet'>
		/// Value to set.
		/// </param>
		public static void SetInventory( int index, int valueToSet )
		{
			inventory[index] = valueToSet;
			EventPublisher.OnInventoryChanged();
			IOSDocumentPrefs.SetString("Inventory", 
				                           string.Empty 
				                           + inventory[0]
				                           + "," 
				                           + inventory[1]
				                           + "," 
				                           + inventory[2]
				                           + "," 
				                           + inventory[3]
				                           + "," 
				                           + inventory[4]
				                           + "," 
				                           + inventory[5]
				                           + "," 
				                           + inventory[6]
				                           + "," 
				                           + inventory[7]
				                           + "," 
				                           + inventory[8]);
		}
		
		/// <summary>
		/// Adds to inventory.
		/// </summary>
		/// <param name='index'>
		/// Index.
		/// </param>
		/// <param name='valueToAdd'>
		/// Value to add.
		/// </param>
		public static void AddToInventory( int index, int valueToAdd )
		{
			if( KQSceneManager.LoadedLevelName == "WishingWell" && !IOSDocumentPrefs.HasKey(InGameHUD.itemTypes[index].ToString()+"_used")) 
			{
				NewWishingWellItems = true;
			}
			inventory[index] += valueToAdd;
			GameObject HUDobj = GameObject.Find("HUDController");
			if(HUDobj != null)
			{
				HUDobj.GetComponent<InGameHUD>().selectedItem = index;
			}
			EventPublisher.OnInventoryChanged();
			IOSDocumentPrefs.SetString("Inventory", 
				                           string.Empty 
				                           + inventory[0]
				                           + "," 
				                           + inventory[1]
				                           + "," 
				                           + inventory[2]
				                           + "," 
				                           + inventory[3]
				                           + "," 
				                           + inventory[4]
				                           + "," 
				                           + inventory[5]
				                           + "," 
				                           + inventory[6]
				                           + "," 
				                           + inventory[7]
				                           + "," 
				                           + inventory[8]);
		}
		
		/// <summary>
		/// Gets or sets the player coins.
		/// </summary>
		/// <value>
		/// The player coins.
		/// </value>
		public static int PlayerCoins
		{
			get
			{
				return IOSDocumentPrefs.GetInt("PlayerCoins",0);
			}
			set
			{
				int CoinValue = Mathf.Clamp(value, 0, maxPlayerGems);
				if(CoinValue >= 1000){
					AchievementManager.SetAchievement("KQ.High_Roller");
				}
				IOSDocumentPrefs.SetInt("PlayerCoins", CoinValue);
                EventPublisher.OnGlobalVarChange(GlobalVarType.Gems);
				Debug.Log("coins is "+CoinValue);
			}
		}
	
	/// <summary>
	/// Gets or sets the total collected stars.
	/// </summary>
	/// <value>
	/// The total collected stars.
	/// </value>
	public static int TotalCollectedStars
	{
		get
		{
			return IOSDocumentPrefs.GetInt("TotalStars",0);
		}
		set
		{
			int starValue = Mathf.Clamp(value, 0, 300);
			IOSDocumentPrefs.SetInt("TotalStars",starValue);
            EventPublisher.OnGlobalVarChange(GlobalVarType.Stars);
		}	
	}
	
	/// <summary>
	/// The worldCollectedStarsArray.
	/// </summary>
	public static int[] worldCollectedStarsArray = new int[5]{0, 0, 0, 0, 0};
	
	/// <summary>
	/// The bonus level string.
	/// </summary>
	public static string bonusLevel = string.Empty;
	
	/// <summary>
	/// The sample world collected stars.
	/// </summary>
	public static int sampleWorldCollectedStars;
	
	/// <summary>
	/// The world unlock values.
	/// </summary>
	public static int[] WorldUnlockValues = new int[5]{ 0, 30, 60, 90, 120 };
	
	/// <summary>
	/// The pay wall level I ds.
	/// </summary>
	public static int[] PayWallLevelIDs = new int[5]{ 10, 20, 20, 25, 30 };
	
	/// <summary>
	/// The bonus multiplier.
	/// </summary>
	public static int[] bonusMultiplier = new int[3]{100,500,5000 };
	
	/// <summary>
	/// The has items.
	/// </summary>
	public static bool hasItems = true;
	
	/// <summary>
	/// The times restarted.
	/// </summary>
	public static int timesRestarted = 0;
	
	/// <summary>
	/// Unity -> Mono Behaviour's OnEnable
	/// </summary>
	private void OnEnable()
	{
		Load();
	}
	
	/// <summary>
	/// Load the globalVariables that were saved.
	/// </summary>
	public static void Load()
		{
		    string[] savedInventory = new string[9];
			int starCount = 0;
			bool savedComplete = false;
			for(int i = GameManager.GameLevelOffset; i < totalStandardLevels + GameManager.GameLevelOffset; i++)
			{
				for(int j = 0; j < 3; j++)
				{
					bool.TryParse(IOSDocumentPrefs.GetString(i+"_"+j, string.Empty),out savedComplete);
					if(savedComplete){
						starCount++;
					}
				}
			}
			for(int i = 0; i < worldCollectedStarsArray.Length; i++)
			{
				worldCollectedStarsArray[i] = IOSDocumentPrefs.GetInt("World"+(i+1)+"Stars",0);
			}
			savedInventory = IOSDocumentPrefs.GetString("Inventory",string.Empty).Split(',');
			
			if(savedInventory[0]!= string.Empty)
			{
				for(int i = 0; i < 9; i++)
				{
					inventory[i] = int.Parse(savedInventory[i]);
				}
			}
			else
			{
				for(int i = 0; i < 9; i++)
				{
					inventory[i] = 0;
				}
			}
		}
}
