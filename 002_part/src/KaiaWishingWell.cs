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
	
	void Play (string S){ //to avoid param restrictions
		animation.Play(S);	
	}
	
	void DPrint (string text){
		Debug.Log(text);	
	}


}
