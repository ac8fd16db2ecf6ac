using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Spinner : MonoBehaviour {
	public static bool IsActive = false;
	//Swipe rotation
	public GameObject rotateObject;
	public Vector2 originalPosition;
	public Vector2 newPosition;
	public float speed;
	public bool startedSpin;
	public float startTime = 1;
	public float endTime;
	public GameObject[] itemArray = new GameObject[20];
	public GameObject winningSlot;
	public int playerCoins;
	public GameObject winningObject;
	Vector3 winningObjectScale;
	public ItemType winningObjectType;
	public GameObject spinner;
	public GameObject spinnerButtons;
	public GameObject winScreen;
	public GameObject winScreenDesc;
	public UILocalize winScreenDescText;
	public GameObject loseScreen;
	public GameObject coinCounter;
	bool itemWon;
	public bool displayingItem;
	public ItemIconSwapper iconSwapScript;
	public ItemIconSwapper iconSwapScriptDesc;
	public static GameObject icon;
	public static GameObject animatedIcon;
	public GameObject iconPlaceholder;
	public GameObject iconPlaceholderDesc;
	public GameObject iconLocalizationPos;
	public GameObject iconLocalizationPosDesc;
	public static Vector3 iconPlaceHolderPosition;
	public static Vector3 iconPlaceHolderPositionDesc;
	public int cost;
	public int winningAmount = 1;
	public GameObject godRay;
	public GameObject wishingWellTarget;
	public GameObject tutorial;

	public Animation kaiaAnimation;
	public GameObject lastItem;

	public AudioClip wonItem;
	public AudioClip lostItem;
	public bool rig;
	public GameObject riggedTarget;
	private GameObject tempItem;
	private int direction;
	private float rigAngle = 160;
	public bool hitRight;
	public bool hitLeft;
	private PlaySFX sfxScript;

	private static Dictionary<string, int> ed;

	void Awake()
	{
		//makes sure the number on wining object is correct the moment the icon is grabbed
		iconSwapScript.UpdateCounter();
		iconSwapScriptDesc.UpdateCounter();

		iconPlaceHolderPosition = iconPlaceholder.transform.position;
		iconPlaceHolderPositionDesc = iconPlaceholderDesc.transform.position;

	}
	void OnEnable(){
		if(winningObject){
			winningObject.transform.localScale = winningObjectScale;
		}
		displayingItem = false;
		sfxScript = GetComponent<PlaySFX>();
		wishingWellTarget.active = true;
		startedSpin = false;
		IsActive = true;
		OnEnable_SelectAnim.hasPlayed=false;
	}

	IEnumerator SoundClicks()
	{
		while(speed > 0)
		{
			foreach(GameObject item in itemArray)
			{
				if(Vector3.Distance(winningSlot.transform.position,item.transform.position) < 0.18f && item != lastItem)
				{
					sfxScript.PlayAudio();
					lastItem = item;

				}
				
			}
			yield return new WaitForSeconds(0.001f);
		}
	}

	IEnumerator CheckPrize()
	{
		if(rig)
		{
			tempItem = riggedTarget;
		}
		else
		{
			GameObject Closest = null;
			foreach(GameObject item in itemArray)
			{
				if(!Closest || (Vector3.Distance(winningSlot.transform.position, Closest.transform.position) > Vector3.Distance(winningSlot.transform.position, item.transform.position)))
				{	
					Closest = item;
				}
			}
			tempItem = Closest;
		}
		if( tempItem != null ) {
			switch( tempItem.name ) {
			case "Bomb":
				winningObjectType = ItemType.Bomb;
				winningAmount = 1;
				break;
			case "3Bombs":
				winningObjectType = ItemType.Bomb;
				winningAmount = 3;
				break;
			case "Torch":
				winningObjectType = ItemType.Torch;
				winningAmount = 1;
				break;
			case "3Torches":
				winningObjectType = ItemType.Torch;
				winningAmount = 3;
				break;
			case "Shovel":
				winningObjectType = ItemType.Shovel;
				winningAmount = 1;
				break;
			case "3Shovel":
				winningObjectType = ItemType.Shovel;
				winningAmount = 3;
				break;
			case "5Shovel":
				winningObjectType = ItemType.Shovel;
				winningAmount = 5;
				break;
			case "GoldenShovel":
				winningObjectType = ItemType.GoldenShovel;
				winningAmount = 1;
				break;
			case "3GoldenShovels":
				winningObjectType = ItemType.GoldenShovel;
				winningAmount = 3;
				break;
			case "GemFinder":
				winningObjectType = ItemType.GemFinder;
				winningAmount = 1;
				break;
			case "3GemFinder":
				winningObjectType = ItemType.GemFinder;
				winningAmount = 3;
				break;
			case "ExtraPath":
				winningAmount = 1;
				winningObjectType = ItemType.ExtraPath;
				break;
			case "3ExtraPaths":
				winningAmount = 3;
				winningObjectType = ItemType.ExtraPath;
				break;
			case "5ExtraPaths":
				winningObjectType = ItemType.ExtraPath;
				winningAmount = 5;
				break;
			case "QuickestPath":
				winningObjectType = ItemType.QuickPath;
				winningAmount = 1;
				break;
			case "Coins25":
				winningAmount = 25;
				winningObjectType = ItemType.Gem;
				break;
			case "Coins10":
				winningAmount = 10;
				winningObjectType = ItemType.Gem;
				break;
			case "Coins50":
				winningAmount = 50;
				winningObjectType = ItemType.Gem;
				break;
			case "Coins100":
				winningAmount = 100;
				winningObjectType = ItemType.Gem;
				break;
			case "Coins150":
				winningAmount = 150;
				winningObjectType = ItemType.Gem;
				break;
			case "Coins200":
				winningAmount = 200;
				winningObjectType = ItemType.Gem;
				break;
			case "Coins250":
				winningAmount = 250;
				winningObjectType = ItemType.Gem;
				break;
			case "Coins500":
				winningAmount = 500;
				winningObjectType = ItemType.Gem;
				break;
			case "Coins1000":
				winningAmount = 1000;
				winningObjectType = ItemType.Gem;
				break;
			case "Coins1500":
				winningAmount = 1500;
				winningObjectType = ItemType.Gem;
				break;
			case "Coins2000":
				winningAmount = 2000;
				winningObjectType = ItemType.Gem;
				break;
			case "Coins2500":
				winningAmount = 2500;
				winningObjectType = ItemType.Gem;
				break;
			case "AnimalPath":
				winningObjectType = ItemType.AnimalRescue;
				winningAmount = 1;
				break;
			case "PerfectPath":
				winningObjectType = ItemType.PerfectPath;
				winningAmount = 1;
				break;
			}
		}
		winningObject = tempItem;
		//this is to send the Lose object outside of the list
		if(winningObject && winningObject.name == "Lose")
		{
			WonItem(winningObject);
			sfxScript.PlayAudio(1);
			yield return new WaitForSeconds(2);
			if(loseScreen){
				loseScreen.SetActiveRecursively(true);
				if (AchievementManager.GetAchievement("KQ.Lucky_Streak") == false){
					AchievementManager.SetAchievement("KQ.Lucky_Streak",0);
				}
				
				AchievementManager.SetAchievementAdditive("KQ.Better_Luck_Next_Time");
			}
		}
		else
		{
			WonItem(winningObject);
			sfxScript.PlayAudio(1);
			yield return new WaitForSeconds(2);
			if (AchievementManager.GetAchievement("KQ.Better_Luck_Next_Time") == false){
				AchievementManager.SetAchievement("KQ.Better_Luck_Next_Time",0);
			}
			
			AchievementManager.SetAchievementAdditive("KQ.Lucky_Streak");
		}
		Reset();

	}
	// Update is called once per frame
	void Update () {
#if !UNITY_WEBPLAYER

		if(!startedSpin){
			if(Input.mousePosition.y < Screen.height - (Screen.height * 0.1f))
			{
				//Acquire mouse origin
				if(Input.GetMouseButtonDown(0)){
					originalPosition = Input.mousePosition;
					startTime = Time.time;
					if(tutorial.active)
					{
					tutorial.SetActiveRecursively(false);
					//removes tutorial permanently
					IOSDocumentPrefs.SetString("WishingWellTutorial", "false");
					}

				}
				if(Input.GetMouseButton(0)){
					speed = Mathf.Clamp((Vector2.Distance(originalPosition, newPosition)*3), 400, 900);
					speed -= Random.Range(10, 150);
					Debug.Log(speed);
					newPosition = Input.mousePosition;
					if(originalPosition.x - newPosition.x > 0){
						direction = 1;
					}
					else{
						direction = -1;
					}
				}
				if(Input.GetMouseButtonUp(0)){
					endTime = Time.time;
					if(Vector3.Distance(originalPosition, newPosition) > 0.5f && endTime - startTime < 1f){
						startedSpin = true;
						StartCoroutine("SoundClicks");
					}
				}
			}
		}
#endif

		if(winningObject != null)
		{
			if (Vector3.Distance(  winningObject.transform.position , winningSlot.transform.position ) > 0.01f && hitLeft == false && hitRight == false) 
			{
				if(winningSlot.transform.position.x > winningObject.transform.position.x)
				{
					hitLeft = true;
					transform.Rotate(Vector3.forward, -Time.deltaTime * 30);
				}
				else
				{
					hitRight = true;
					transform.Rotate(Vector3.forward, Time.deltaTime * 30);
				}
			}

		}
		else if(winningObject == null && startedSpin) {
				
			transform.Rotate(Vector3.forward, (speed / Mathf.Clamp((endTime - startTime), 3, 8)) * Time.deltaTime * direction);
		}

		if(startedSpin){
			if(rig && speed <= 100)
			{
				if(riggedTarget && Vector3.Distance(riggedTarget.transform.position, winningSlot.transform.position) < 0.35f)
					{
						if(Vector3.Distance(riggedTarget.transform.position, winningSlot.transform.position) < 0.1f)
						{
							speed = 0;
							startedSpin = false;
						}
						speed -= Time.deltaTime * 75;

					}
				else if(startedSpin)
				{
					speed = 100;
				}
			}
			else if (startedSpin)
			{
			speed -= Time.deltaTime * 75;
			}

			if(speed < 100 && rig && Vector3.Distance(riggedTarget.transform.position, winningSlot.transform.position) > 0.5f)
			{
				speed = 100;
			}

			if(speed < 0)
			{
				startedSpin = false;
				speed = 0;
				StartCoroutine("CheckPrize");
			}
		}
	}


	void WonItem(GameObject item)
	{
		if(item.name != "Lose")
		{
			kaiaAnimation.GetComponent<PlayVO>().PlayVOClip(Random.Range(0,3));

			kaiaAnimation.Play("WinYes");

			Invoke("BlendToIdle", 2.0f);
			WishingWell.playerWon = true;
		}
		else
		{
			kaiaAnimation.GetComponent<PlayVO>().PlayVOClip(Random.Range(3, 5));
			kaiaAnimation.Play("HeadScratchWW");
			WishingWell.playerWon = false;
		}

		coinCounter.collider.enabled = true;
		winningObjectScale = item.transform.localScale;
		item.transform.localScale = item.transform.localScale * 1.5f;
		godRay.active = true;
		
	}

	void BlendToIdle()
	{
		kaiaAnimation.Play("idleWW");
	}
	void Reset()
	{

		hitLeft = false;
		hitRight = false;

		Debug.Log("Spinner::Reset()");
		if(winningObject)
		{
			iconPlaceholder.GetComponent<SendCustomMessage>().target = this.gameObject;
			iconPlaceholderDesc.GetComponent<SendCustomMessage>().target = this.gameObject;
			if(winningObject.name != "Lose"){
				iconPlaceholder.transform.position = iconPlaceHolderPosition;
				iconPlaceholderDesc.transform.position = iconPlaceHolderPositionDesc;
				if(icon) {Object.DestroyObject(icon);}
				if(animatedIcon) {Object.DestroyObject(animatedIcon);}
				//if the item has been found before, or is gems...
				if( IOSDocumentPrefs.HasKey(winningObjectType.ToString() + "_used") || winningObjectType == ItemType.Gem)
				{
					icon = NGUITools.AddChild(iconPlaceholder, winningObject);
					animatedIcon = NGUITools.AddChild(iconPlaceholder, winningObject);
				}
				else
				{
					icon = NGUITools.AddChild(iconPlaceholderDesc, winningObject);
					animatedIcon = NGUITools.AddChild(iconPlaceholderDesc, winningObject);
				}

					
				//decides which kind of win menu to use
				if(iconSwapScript || iconSwapScriptDesc){

					if(winningObjectType != ItemType.Gem) //if not Gems
					{
						OnEnable_SelectAnim.useDefault = true;
						if( IOSDocumentPrefs.HasKey(winningObjectType.ToString() + "_used") || winningObjectType == ItemType.Gem)
						{
							//modifies icon, UITexture and BGs of the win menu
							iconSwapScript.ChangeIcon(winningObjectType);
							//open start screen if the item has been found before
							winScreen.SetActiveRecursively(true);
						}
						else
						{

							//modifies icon, UITexture and BGs of the win menu
							iconSwapScriptDesc.ChangeIcon(winningObjectType);

							//changes localization text according to the winningItem;
							//winScreenDescText gets the component in the menu and it's set here
							winScreenDescText.key = "WWDesc_"+winningObjectType.ToString();
							winScreenDescText.Localize();

							//opens the winnscreen that pops a desccription, only if the item has NOT been found before
							winScreenDesc.SetActiveRecursively(true);
							

						}
					}
					else
					{
						OnEnable_SelectAnim.useDefault = false;

						if(winScreen) {winScreen.SetActiveRecursively(true);}
						
					}
					OnEnable_SelectAnim.hasPlayed=true;
				}
				if( IOSDocumentPrefs.HasKey(winningObjectType.ToString() + "_used") || winningObjectType == ItemType.Gem)
				{
					//adds win menu displayed icon to UI
					icon.transform.parent = GameObject.Find("Win").transform;
					//true means the placeholder is more accurate than the win menu (this is used while icon is flying to winmenu)
					iconLocalizationPos.active = true;				
					icon.transform.position = iconLocalizationPos.transform.position;
				}
				else
				{
					//adds win menu displayed icon to UI
					icon.transform.parent = GameObject.Find("WinItemDesc").transform;
					//true means the placeholder is more accurate than the win menu (this is used while icon is flying to winmenu)
					iconLocalizationPosDesc.active = true;				
					icon.transform.position = iconLocalizationPosDesc.transform.position;
				}

				//checks if object is UIIcon, to change resolutio
				if(!icon.GetComponent<UISprite>()){
					icon.transform.localScale = icon.transform.localScale * 0.66f;
					animatedIcon.transform.localScale = animatedIcon.transform.localScale * 0.66f;

					//checks if tex uses label and number container to adjust placement of both
					//changes z's so texture appears behind num cont an label
					Transform lbl = icon.transform.Find(("Label"));
					lbl.localPosition = new Vector3(lbl.localPosition.x, lbl.transform.localPosition.y, -20);

					Transform numcon = icon.transform.Find(("Number Container"));
					numcon.localPosition = new Vector3(numcon.transform.localPosition.x, numcon.transform.localPosition.y, -15);
	

				}
				else
				{
					icon.transform.localScale = winningObjectScale;
					icon.transform.localScale = icon.transform.localScale * 0.66f;
					animatedIcon.GetComponent<UISprite>().MakePixelPerfect();
					animatedIcon.transform.localScale = animatedIcon.transform.localScale * 0.66f;
				}

				Object.Destroy(icon.GetComponent<Collider>());
				Object.Destroy(animatedIcon.GetComponent<Collider>());


				if( IOSDocumentPrefs.HasKey(winningObjectType.ToString() + "_used") || winningObjectType == ItemType.Gem)
				{
					iconPlaceholder.SetActiveRecursively(true);
				}
				else
				{
					iconPlaceholderDesc.SetActiveRecursively(true);
				}
			}
		
			winningObject.transform.localScale = winningObjectScale;
		}
		godRay.active = false;
		wishingWellTarget.active = false;
		spinner.SetActiveRecursively(false);
		spinnerButtons.SetActiveRecursively(true);
		this.gameObject.SetActiveRecursively(false);
		//keeps the spinner active so the won icon can close it
		if(winningObject.name != "Lose"){
			this.gameObject.active = true;
		}
		winningObject = null;
		startedSpin = false;
		IsActive = false;
	}

	public void UpdateCounter(){
		if(winningObjectType == ItemType.Gem)
		{
			DR.PlayerCoins += winningAmount;
		}
		else
		{
			DR.AddToInventory((int)winningObjectType - 1, winningAmount);
			iconSwapScript.UpdateCounter();
			iconSwapScriptDesc.UpdateCounter();
		}

		if(animatedIcon.GetComponent<UISprite>()){
			animatedIcon.GetComponent<UISprite>().enabled = false;
		}
		else{
			Transform lbl = animatedIcon.transform.Find(("Label"));
			Transform numcon = animatedIcon.transform.Find(("Number Container"));
			Transform sprite = animatedIcon.transform.Find(("Sprite"));

			if(lbl){lbl.GetComponent<UILabel>().enabled = false;}
			if(numcon){numcon.GetComponent<UISprite>().enabled = false;}
			if(sprite){sprite.GetComponent<UISprite>().enabled = false;}
		}
		this.gameObject.active = false;
	}

}
