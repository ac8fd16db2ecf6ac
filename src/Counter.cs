/*
 * Base class for label counters. It finds the required UILabel on Awake or OnEnable and offers
 * helpers that write a number or text to the label and swap an optional sprite.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class Counter : MonoBehaviour
{
    protected UILabel uiLabel;
    public UISprite uiSprite;
    protected int number = 0;

	public GameObject[] gameObjectArray;
	/// <summary>
	/// Index 0 is the full star and index 1 the empty star; subclasses choose by index.
	/// </summary>
	public string[] spriteNameArray = new string[]
		{
			"KQ_HUD_fullStar_00",
			"KQ_HUD_emptyStar_00"
		};

    protected virtual void Awake()
    {
        if (!uiLabel)
        {
            GetLabel();
        }
    }

    protected virtual void OnEnable()
    {

        if (!uiLabel)
        {
            GetLabel();
        }
    }

    protected void GetLabel()
    {
        uiLabel = GetComponent<UILabel>();
    }

    protected void DisplayText(int number)
    {
        uiLabel.text = number.ToString();
    }

    protected void DisplayText(string text)
    {
        uiLabel.text = text;
    }

    /// <summary>
    /// Does nothing when no sprite is assigned.
    /// </summary>
    protected void DisplayImage(string spriteName)
    {
        if (uiSprite)
        {
            uiSprite.spriteName = spriteName;
        }
    }
}
