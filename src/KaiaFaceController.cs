/*
 * Shows Kaia's facial expressions by moving the face material's texture offset onto one cell of a
 * grid on its texture. CurrentState links the two methods: blink, rescheduled through Invoke,
 * flips Idle to Blink for BlinkPauseTime and back, then waits a random time between BlinkTimeMin
 * and BlinkTimeMax. While any other expression is set it only reschedules itself, so blinking
 * resumes after SetExpression("Idle").
 */
using UnityEngine;
using System;

public class KaiaFaceController : MonoBehaviour {
	
	public Vector2 SubTextureSize = new Vector2(128, 87);
	public SkinnedMeshRenderer renderer;
	
	private string CurrentState = "Idle";
	
	public float BlinkTimeMin = 2;
	public float BlinkTimeMax = 4;
	public float BlinkPauseTime = 0.25f;
	
	private void Start(){
		if(renderer == null){
			renderer = GetComponent<SkinnedMeshRenderer>();
			if(renderer == null){
			    Debug.LogWarning("KaiaFaceController cannot find a valid SkinnedMeshRenderer.");
			}
		}
	
		//Setup the Blink Timer
		Invoke("blink", UnityEngine.Random.Range(BlinkTimeMin, BlinkTimeMax));
	}
	
	public void blink(){
		if(CurrentState == "Idle"){
			SetExpression("Blink");
			Invoke("blink", BlinkPauseTime);
		}else if(CurrentState == "Blink"){
			SetExpression("Idle");
			Invoke("blink", UnityEngine.Random.Range(BlinkTimeMin, BlinkTimeMax));
		}else {
			Invoke("blink", UnityEngine.Random.Range(BlinkTimeMin, BlinkTimeMax));
		}
	}
	
	public void SetExpression(string name){
		int r = 0; int c = 0; //Row/Column tex coord.
		
		CurrentState = name;
		switch(name){
		case "Idle":
			r = 0; c = 0;
			break;
		case "Blink":
			r = 0; c = 1;
			break;
		case "Wind":
			r = 2; c = 0;
			break;
		case "Push":
			r = 2; c = 1;
			break;
		case "Fall":
			r = 3; c = 0;
			break;
		case "VictoryA":
			r = 3; c = 1;
			break;
		case "VictoryB":
			r = 4; c = 0;
			break;
		case "VictoryC":
			r = 4; c = 1;
			break;
		}
		
		Vector2 textureSize = new Vector2(renderer.sharedMaterial.mainTexture.width,renderer.sharedMaterial.mainTexture.height);
		// X is column × 128 / texture width and Y is 1 − row × 87 / height; on a 256×512 texture,
		// Wind (row 2) gives (0, 0.66). Unknown names use the Idle cell.
		renderer.material.mainTextureOffset = new Vector2(SubTextureSize.x * c * (1/textureSize.x),(1 - SubTextureSize.y * r * (1/textureSize.y)));		
	}
	
}
