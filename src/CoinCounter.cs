/*
 * Animates the player's coin total in a label, counting toward each new value instead of jumping
 * to it. globalVar holds the shown number and tempCoins the target read from DR.PlayerCoins. Each
 * CheckValue call, from enabling or from a global-variable event, resets the target.
 * CompareWithNewValue then picks a direction, and Update steps globalVar each frame until it
 * reaches the target. Once either value reaches 100, the label's sprite is switched to a longer
 * frame.
 */
using UnityEngine;

public class CoinCounter : GlobalCounter
{
	protected bool isUpdating = false;
	protected int tempCoins;
	protected int tempGlobalVar;
	protected bool addValue = true;

    protected virtual void Awake()
    {
		globalVar = DR.PlayerCoins;
		// GlobalCounter.OnEnable subscribes to changes and runs the overridden CheckValue, so the
		// display starts from the saved coin count.
		base.OnEnable();
    }
	protected override void OnEnable()
	{
		if(DR.PlayerCoins == 0)
		{
			tempCoins = 0;
		}
		if(globalVar != 0)
		{
			globalVar = tempCoins;
		}
		base.OnEnable();
	}

	protected override void CheckValue(GlobalVarType globalVarType)
	{
        if (globalVarType == GlobalVarType.Coins)
        {
            if (uiSprite)
            {
                if (tempCoins >= 100 || globalVar >= 100)
                {
                    uiSprite.spriteName = "KQ_HUD_itemsNumberContainerLong_00";
                    uiSprite.transform.localScale = new Vector3(55f, 32f, 1f);
                }
            }
            tempCoins = DR.PlayerCoins;
            CompareWithNewValue();
            base.CheckValue(globalVarType);
            enabled = true;
        }
	}
	protected override void CheckValue()
	{
        if (uiSprite)
        {
            if (tempCoins >= 100 || globalVar >= 100)
            {
                uiSprite.spriteName = "KQ_HUD_itemsNumberContainerLong_00";
                uiSprite.transform.localScale = new Vector3(55f, 32f, 1f);
            }
        }
        tempCoins = DR.PlayerCoins;
		CompareWithNewValue();
		base.CheckValue();
		enabled = true;
	}

	void CompareWithNewValue()
	{
		// Records the starting value in tempGlobalVar, so every frame's step is based on the full
		// gap. When the values are equal, no animation starts.
		if(globalVar > tempCoins)
		{
			addValue = false;
			isUpdating = true;
			tempGlobalVar = globalVar;
		}
		else if(globalVar < tempCoins)
		{
			addValue = true;
			isUpdating = true;
			tempGlobalVar = globalVar;
		}
	}

	void Update()
	{
		if(isUpdating)
		{
			int step = 1;
			if(addValue && globalVar < tempCoins)
			{
				// The step is the whole gap times the frame time, so the count takes about a
				// second, with a step of at least 1. Example: going from 20 to 80 at 0.02 s per
				// frame gives (80 - 20) * 0.02 = 1.2, truncated to 1.
				step = (int)((tempCoins - tempGlobalVar) * Time.deltaTime);
				if(step <= 0)
				{
					step = 1;
				}
				globalVar += step;
				// The clamp stops the last step from overshooting the target.
				globalVar = Mathf.Clamp(globalVar, 0, tempCoins);
				base.CheckValue();
			}
			else if(!addValue && globalVar > tempCoins)
			{
				step = (int)((tempGlobalVar - tempCoins) * Time.deltaTime);
				if(step <= 0)
				{
					step = 1;
				}
				globalVar -= step;
				globalVar = Mathf.Clamp(globalVar, tempCoins, tempGlobalVar);
				base.CheckValue();
			}

		}
	}
    protected override void OnDestroy()
    {
        base.OnDestroy();

    }
	/// <summary>
	/// Only changes DR.PlayerCoins; the display follows on the next CheckValue call.
	/// </summary>
	public void IncrementCounter(int iNumber)
	{
		DR.PlayerCoins += iNumber;
	}
}
