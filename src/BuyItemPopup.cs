/*
 * On click, sends Buy to the linked item if it handles it, then destroys the enclosing popup.
 */
using UnityEngine;

public class BuyItemPopup : MonoBehaviour {



    void Start()
    {
        Debug.Log(gameObject.name);
    }

    void OnClick()
    {
        item.SendMessage("Buy", SendMessageOptions.DontRequireReceiver);
        Destroy(transform.parent.gameObject);
    }

    void Update()
    {

    }

    public GameObject item;
}
