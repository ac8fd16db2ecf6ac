/*
 * Shows the coin total on the level-end screen. It starts from DR.PlayerCoins at Awake and adds
 * the amounts passed to IncrementCounter, which first activates the parent object and the label.
 */
using UnityEngine;

public class LevelEndCoinCounter : Counter
{
	public GameObject parentObject;
    protected override void Awake()
    {
        base.Awake();
        number = DR.PlayerCoins;
        DisplayText(number);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }
    public void IncrementCounter(int iNumber)
    {
        if (!parentObject.active)
        {
            parentObject.SetActiveRecursively(true);
        }
        if (!uiLabel.enabled)
        {
            uiLabel.enabled = true;
        }
        number += iNumber;
        DisplayText(number);
    }

}
