/*
 * Shows a floating reward over a collected pickup and credits it to the player. CollectCoins runs
 * as a coroutine. It waits, then places the container at the item's screen position, measured from
 * the screen centre. An amount below 10 adds an inventory item, and any larger amount adds coins.
 * It then sets the icon and label on the container, clones it with CreateInstance so the clone
 * tweens upward, and plays a voice clip.
 */
using UnityEngine;
using System.Collections;

public class CoinPickup : MonoBehaviour
{
    Vector3 originalPosition;
    Vector3 tempPosition;

    public int coinAmount;
    public UILabel pickUpLabel;
    public UISprite itemPickupTexture, background;

    public GameObject container;
    GameObject instance;

    //Sound
    PlayVO VOPlayer;

    /// <summary>
    /// In the item branch, amounts 0 to 9 index this array directly; the coin branch always uses
    /// index 9.
    /// </summary>
    string[] itemSpriteNameArray = new string[]
    {
        "KQ_HUD_shovel_00",
        "KQ_HUD_shovelGold_00",
        "KQ_HUD_bomb_00",
        "KQ_HUD_torch_00",
        "KQ_HUD_gemFinder_00",
        "KQ_HUD_path1_00",
        "KQ_HUD_pathSpeed_00",
        "KQ_HUD_pathOptimum_00",
        "KQ_HUD_pathOptimum_00",
				"KQ_HUD_coins_00"
    };

    bool isMoving = true;

    void Start()
    {
    }



    public IEnumerator CollectCoins(int coinAmount, Vector3 itemLoc, float zOffset)
    {
        yield return new WaitForSeconds(1.4f);
        // Subtracting half the screen size turns screen pixels into an offset from the centre; the
        // 0.25 offset moves the point up and right of the item.
        tempPosition = Camera.main.WorldToScreenPoint(itemLoc + new Vector3(0.25f, 0.25f, 0)) - new Vector3(Camera.GetScreenWidth() * 0.5f, Camera.GetScreenHeight() * 0.5f);
        tempPosition.z = zOffset;
        container.transform.localPosition = tempPosition;
        
        // Below 10 the value is an item id, not a coin count: 3 is passed to DR.AddToInventory
        // together with 1, and sprite entry 3 is shown at double pixel size.
        if (coinAmount < 10)
        {
			DR.AddToInventory(coinAmount, 1);
			itemPickupTexture.spriteName = itemSpriteNameArray[coinAmount];
            itemPickupTexture.MakePixelPerfect();
            itemPickupTexture.transform.localScale *= 2f;
            CreateInstance();
            // The clone's coin counter child is hidden for items.
            instance.transform.Find("Coin Counter").gameObject.SetActiveRecursively(false);
        }
        else
        {
			DR.PlayerCoins += coinAmount;
			itemPickupTexture.spriteName = itemSpriteNameArray[9];
			itemPickupTexture.MakePixelPerfect();
            pickUpLabel.text = coinAmount + "";
            // Amounts of three digits get a larger background.
            if (coinAmount > 99)
                background.transform.localScale = new Vector3(0.15f, 0.15f, 0.15f);
            else
                background.transform.localScale = new Vector3(0.12f, 0.12f, 0.12f);

			CreateInstance();
			
            instance.SetActiveRecursively(true);
        }
		
		if (!VOPlayer)
		{
            // A PlayVO component must be on the same object.
            VOPlayer = GetComponent<PlayVO>();
		}
		VOPlayer.SetVOVolume(0.5f);
		VOPlayer.PlayAudio();
        yield return null;
    }

    void CreateInstance()
    {
        // Clones the container instead of moving it: the clone is at 60% scale and tweens from the
        // container's position to 700 units above it.
        instance = (GameObject)Instantiate(container);
        instance.transform.parent = container.transform.parent;
        instance.transform.localScale = container.transform.localScale * 0.6f;
        instance.GetComponent<TweenPosition>().from = container.transform.localPosition;
        instance.GetComponent<TweenPosition>().to = container.transform.localPosition + new Vector3(0f, 700f, 0f);
    }

}
