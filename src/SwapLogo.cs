/*
 * Chooses the HD or standard logo sprite from GameManager.HighDefVersion on each enable, then
 * reapplies the scale saved before the swap.
 */
using UnityEngine;

public class SwapLogo : MonoBehaviour {

	public Vector3 localScale;
	public UISprite sprite;
	string[] spriteNameArray = new string[]{"Logo", "LogoHD"};

	void OnEnable () {
		localScale = transform.localScale;
		sprite = GetComponent<UISprite>();
		if(sprite){
			if(GameManager.HighDefVersion == true)
			{
				sprite.spriteName = spriteNameArray[1];
			}
			else
			{
				sprite.spriteName = spriteNameArray[0];
			}
			transform.localScale = localScale;
			sprite.OnUpdate();
		}
	}

}
