/*
 * Opens a store item's description popup on click, or buys at once when the item's costume is
 * already owned. Otherwise it first removes any object tagged PopUp. It then builds the popup from
 * the first prefab, with the buy button from the second prefab as its child. It links the button's
 * BuyItemPopup to this object and parents the popup under the object named Messages.
 */
using UnityEngine;

public class HoverDescription : MonoBehaviour {

    public GameObject[] itemDescArray;
    GameObject instance;
    GameObject buyButton;
    BuyItemPopup buyScript;
    GameObject otherPopUp;

    public StoreItemButton buttonScript;

    void Start()
    {
    }

    void OnClick()
    {
        // With no buttonScript, a click always opens the popup.
        if (buttonScript != null && KaiaCostumeSwap.PlayerOwnesCostume(buttonScript.costumeName))
        {
            gameObject.SendMessage("Buy");

        }
        else
        {
            otherPopUp = GameObject.FindGameObjectWithTag("PopUp");
            if (otherPopUp != null)
            {
                Destroy(otherPopUp);
            }
            // While this object's popup still exists, further clicks do not create another; the
            // buy button is placed in the popup's local space at half scale.
            if (instance == null && itemDescArray[0] != null)
            {
                instance = Instantiate(itemDescArray[0]) as GameObject;
                buyButton = Instantiate(itemDescArray[1]) as GameObject;
                buyButton.transform.parent = instance.transform;
                buyButton.transform.localPosition = new Vector3(300, -100, 0);
                buyButton.transform.localScale = Vector3.one / 2;
                buyScript = buyButton.GetComponent<BuyItemPopup>();
                if (buyScript != null)
                {
                    buyScript.item = this.gameObject;
                }
                instance.transform.parent = GameObject.Find("Messages").transform;
                instance.transform.localPosition = new Vector3(-170, 0, 10);
                instance.transform.localScale = Vector3.one;
            }
        }
    }
    void Update()
    {
    }
}
