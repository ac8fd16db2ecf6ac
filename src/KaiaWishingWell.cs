/*
 * Plays idleWW on the Animation component at start; BlendToIdle switches to WellIdle, stopping
 * other clips on its layer, and Play starts any clip by name.
 */
using UnityEngine;

public class KaiaWishingWell : MonoBehaviour {

    void Start()
    {
        animation.Play("idleWW");
    }

    void BlendToIdle()
    {

        animation.Play("WellIdle", PlayMode.StopSameLayer);
		
		
		
    }
	
	void Play (string animName){ //to avoid param restrictions
		animation.Play(animName);	
	}
	
	void DPrint (string text){
		Debug.Log(text);	
	}


}
