using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(KaiaSimpleMoveController))]
public class GhostSimpleMoveAnimation : KaiaSimpleMover
{
    // Debugging
    public bool PrintAnimErrors;

    // Animations
    public CJAnimationComponent AnimComponent;

	[SerializeField] protected AnimConfig GenericIdle;
    private CJAnimState GenericIdleState;

	[SerializeField] protected AnimConfig[] IdleArray;
    private List<CJAnimState> IdleStates;

	[SerializeField] protected AnimConfig LavaIdle;
    private CJAnimState LavaIdleState;
	
	[SerializeField] protected AnimConfig ColdIdle;
    private CJAnimState ColdIdleState;

	[SerializeField] protected AnimConfig[] WindIdleArray;
    private CJAnimState[] WindIdleStates;

	[SerializeField] protected AnimConfig TorchIdle;
    private CJAnimState TorchIdleState;
	
	private GameObject[] WindVolumes;

	[SerializeField] protected AnimMoveModeConfig[] AnimMoveModeList;
	[SerializeField] protected AnimCustomConfig[] CustomAnimList;

    protected enum LocoAnimLayer
    {
        Idle = 0,
		Move = 1
    }

    [Serializable]
    protected class AnimMoveModeConfig
    {
        public MovementMode MoveMode;
        
		public AnimConfig Forward;
        public AnimConfig Left;
        public AnimConfig Right;
        public AnimConfig Backward;
        
        //Audio
        public AudioClip[] sfxArray;
    }

    [Serializable]
    protected class AnimCustomConfig
    {
        public string CustomAnimName;
        public AnimConfig AnimParams;
    
        //Audio
        public AudioClip[] sfxArray;
    }

    [Serializable]
    protected class AnimConfig
    {
        public AnimationClip AnimClip;
        public float BlendTime;
        public float Speed;

        public AnimConfig()
        {
            // Just some very safe defaults for the anims. 
            // Basically, when the AnimController sees a move mode it has not been setup for it will use this 
            // and, in theory, just play the animation once.
            BlendTime = 0.2f;
            Speed = 1f;
        }
    }
	
	public KaiaFaceController faceController;
	public CJAnimState CurrentState;
	
    void Start()
    {
		//initializes the kaiaface controller gameobject (for now, involves eyes and emoji)
		faceController = this.GetComponentInChildren<KaiaFaceController>();
		WindVolumes = GameObject.FindGameObjectsWithTag("Wind");
		
		//Regular idle
		IdleStates = new List<CJAnimState>(IdleArray.Length);
        for (int i = 0; i <= IdleArray.Length - 1; i++)
        {
            CJAnimState IdleState = AnimComponent.AddAnimationClip(IdleArray[i].AnimClip);
            IdleState.layer = (int)LocoAnimLayer.Idle;
            IdleState.wrapMode = WrapMode.Loop;
            IdleState.weight = 0f;
            IdleState.enabled = true;
            IdleStates.Add(IdleState);
        }
		GenericIdleState = AnimComponent.AddAnimationClip(GenericIdle.AnimClip);
        GenericIdleState.layer = (int)LocoAnimLayer.Idle;
        GenericIdleState.wrapMode = WrapMode.Loop;
        GenericIdleState.weight = 1f;
        GenericIdleState.enabled = true;
		
		//Lava idle
		LavaIdleState = AnimComponent.AddAnimationClip(LavaIdle.AnimClip);
        LavaIdleState.layer = (int)LocoAnimLayer.Idle;
        LavaIdleState.wrapMode = WrapMode.Loop;
        LavaIdleState.weight = 1f;
        LavaIdleState.enabled = true;
		
		//Cold idle
		ColdIdleState = AnimComponent.AddAnimationClip(ColdIdle.AnimClip);
        ColdIdleState.layer = (int)LocoAnimLayer.Idle;
        ColdIdleState.wrapMode = WrapMode.Loop;
        ColdIdleState.weight = 1f;
        ColdIdleState.enabled = true;
		
		//Wind Idles
		WindIdleStates = new CJAnimState[WindIdleArray.Length];
        for (int i = 0; i <= WindIdleArray.Length - 1; i++)
        {
            CJAnimState IdleState = AnimComponent.AddAnimationClip(WindIdleArray[i].AnimClip);
            IdleState.layer = (int)LocoAnimLayer.Idle;
            IdleState.wrapMode = WrapMode.Loop;
            IdleState.weight = 0f;
            IdleState.enabled = true;
            WindIdleStates[i] = IdleState;
        }
		
		//Torch Idle
		TorchIdleState = AnimComponent.AddAnimationClip(TorchIdle.AnimClip);
        TorchIdleState.layer = (int)LocoAnimLayer.Idle;
        TorchIdleState.wrapMode = WrapMode.Loop;
        TorchIdleState.weight = 1f;
        TorchIdleState.enabled = true;
		
		BlendToIdle();
    }
	
	protected void OnEnable() {
		EventPublisher.ItemUse += ItemUseHandler;
	}
	
	protected void OnDisable() {
		EventPublisher.ItemUse -= ItemUseHandler;
	}

	private void ItemUseHandler (object sender, ItemUseEventArgs e) {
		
		Debug.Log("Checking Item use...");
		if (e.itemType == ItemType.Torch) {
			//Play torch idle
			StartCoroutine("CheckTorchIdle");
		}
	}
	private IEnumerator CheckTorchIdle() {
		yield return null;
		Debug.LogWarning("Blending!");
		Debug.LogWarning("IsHoldingTorch is... " + Torch.IsHoldingTorch);
		BlendToIdle(true);
	}

    private AnimMoveModeConfig GetAnimGroup(KaiaSimpleMoveEventArgs moveArgs)
    {
        foreach (AnimMoveModeConfig animMoveGroup in AnimMoveModeList)
        {
            if (animMoveGroup.MoveMode == moveArgs.MoveMode)
            {
                return animMoveGroup;
            }
        }
        if (PrintAnimErrors)
        {
            Debug.LogError("Could not find proper match for move mode: " + moveArgs.MoveMode, this);
        }
        return AnimMoveModeList[0]; // If we can't find the animation for that move type at least give them the anim for a directional move
    }

    public override IEnumerator DoMove(KaiaSimpleMoveEventArgs moveArgs)
    {
        CJAnimState animState = PlayAnimFromSimpleMoveArgs(moveArgs);
		
		while (animState.time < animState.length)
        {
			yield return new WaitForEndOfFrame();
		}
		animState.Blend(0f, 0.2f, false);
		
        transform.position = moveArgs.End;
		
		//this results in a strange offset when a GhostKaia move is combined with a Player action (item or otherwise)	
		//removing this re-align's GhostKaia to Player perspective, and, in turn, the GhostKaia action can be grounded properlyto the environment
		if (moveArgs.MoveMode != MovementMode.Custom && moveArgs.MoveMode != MovementMode.WindJump) {
			transform.localRotation = Quaternion.LookRotation(moveArgs.End - moveArgs.Start, Vector3.up);
		}
    }
	
	public void BlendToIdle(bool ForceGenericIdle = false) {
		
		//Check to see if our GhostKaia is in the wind
		CancelInvoke("IdleInvoke");
		bool inWind = false;
		WindVolume currentWind = null;
		
		foreach (GameObject WindVolumeObject in WindVolumes) {
			if(WindVolumeObject.GetComponent<WindVolume>().ObjectInWind(this.gameObject)) {
				inWind = true;
				currentWind = WindVolumeObject.GetComponent<WindVolume>();
				break;
			}
		}
		
		//act ccordingly
		GenericIdleState.weight = 0f;
        GenericIdleState.enabled = false;
		GenericIdleState.time = 0f;
		
		foreach (CJAnimState IdleState in IdleStates) {
			IdleState.weight = 0f;
			IdleState.enabled = false;
			IdleState.time = 0f;
		}
		
		LavaIdleState.weight = 0f;
		LavaIdleState.enabled = false;
		LavaIdleState.time = 0f;
		
		ColdIdleState.weight = 0f;
		ColdIdleState.enabled = false;
		ColdIdleState.time = 0f;
		
		TorchIdleState.weight = 0f;
		TorchIdleState.enabled = true;
		TorchIdleState.time = 0f;
		
		foreach (CJAnimState WindIdleState in WindIdleStates) {
			WindIdleState.weight = 0f;
			WindIdleState.enabled = false;
			WindIdleState.time = 0f;
		}
		
		//Blend out other idle animations, and set the correct idle animatiion
		if(inWind) {	
			float Angle = Vector3.Angle(currentWind.transform.forward, this.transform.forward);
			if (Angle < 45f) {
				WindIdleStates[1].weight = 1f;
                WindIdleStates[1].enabled = true;
			} else if (Angle > 145f) {
				WindIdleStates[0].weight = 1f;
                WindIdleStates[0].enabled = true;
			} else {
				Vector3 cross = Vector3.Cross(currentWind.transform.forward, this.transform.forward);
			if (cross.y > 0f) {
				WindIdleStates[3].weight = 1f;
                WindIdleStates[3].enabled = true;
			} else {
				WindIdleStates[2].weight = 1f;
                WindIdleStates[2].enabled = true;
			}
			}
		}
		else if (ForceGenericIdle) {
            CJAnimState animState;
			if(Torch.IsHoldingTorch) {
				animState = TorchIdleState;
			} 
			else {
				animState = GenericIdleState;
			}
			animState.weight = 1f;
            animState.enabled = true;
			CurrentState = animState;
			Invoke("IdleInvoke", animState.clip.length);
		} else {
			List<CJAnimState> CurrentIdleStates = new List<CJAnimState>(IdleStates);
			//Nullcheck to prevent problems with GameOver/EndCredits Animations maybe bec of render order??
			//Also used to exclude splitString-Error of null refs from the GameManager class
			if (GameManager.Instance != null) {
				//Right now we just check the SplitString value especially since testing items works a bit differently than loading from scenes
				switch(GameManager.Instance.splitString[0]) {
					case "Ice":
						CurrentIdleStates.Add(ColdIdleState);
						break;
					case "PushableMirror":
						CurrentIdleStates.Add(LavaIdleState);
						break;
					default: 
						break;
				}
			}
			//Adds some flavor for varying idles /w the Lava, Ice and Torch Idle
			CJAnimState animState;
			if (UnityEngine.Random.Range (0f, 100f) < 25f) {
				animState = CurrentIdleStates[UnityEngine.Random.Range(0, CurrentIdleStates.Count)];

			} else {
				animState = GenericIdleState;
			}
			animState.weight = 1f;
            animState.enabled = true;
			CurrentState = animState;
			Invoke("IdleInvoke", animState.clip.length);
		}
	}
	
	private void IdleInvoke() {
		BlendToIdle(CurrentState.name != "idle");
	}

    protected CJAnimState PlayCustomAnim(string customAnimName)
    {
        foreach (AnimCustomConfig customMoveParams in CustomAnimList)
        {
            if (customMoveParams.CustomAnimName == customAnimName)
            {
                return PlayActionAnim(customMoveParams.AnimParams);
			}
        }
        if (PrintAnimErrors)
        {
            Debug.LogError("Custom animation name: " + customAnimName + " is not setup.", this);
        }
		return null;
    }
    
    protected CJAnimState PlayAnimFromSimpleMoveArgs(KaiaSimpleMoveEventArgs moveArgs)
    {
        if (moveArgs.MoveMode == MovementMode.Custom)
        {
            return PlayCustomAnim(moveArgs.CustomAnim);
        }
        Vector3 dirToTarget = (moveArgs.End - moveArgs.Start).normalized;
        Vector3 playerDir = transform.TransformDirection(Vector3.forward);
        float angle = Vector3.Angle(dirToTarget, playerDir);

        AnimMoveModeConfig animMoveGroup = GetAnimGroup(moveArgs);

        if (angle < 45f)
        {
            return PlayActionAnim(animMoveGroup.Forward);
        } 
        else if (angle > 145f)
        {
            return PlayActionAnim(animMoveGroup.Backward);
        }
        else
        {
            Vector3 cross = Vector3.Cross(dirToTarget, playerDir);
            if (cross.y > 0f)
            {
                return PlayActionAnim(animMoveGroup.Left);
            }
            return PlayActionAnim(animMoveGroup.Right);
        }
    }

    protected CJAnimState PlayActionAnim(AnimConfig animConfig)
    {
        CJAnimState animState = AnimComponent.AddAnimationClip(animConfig.AnimClip);

        animState.speed = animConfig.Speed;

        if (animState.weight >= 1f && animState.time > animState.length)
        {
            // Fun fact: This is a known Unity bug. If the anim is already playing just 
            // Rewinding time to 0 will cause an extreme jerk when blending into the animation again
            // therefore we need to get a number within the length of the anim
            // http://forum.unity3d.com/threads/animation-time-set-to-0-on-replay.217222/
            animState.time = animState.time % animState.length;
        }
        else
        {
            animState.time = 0f;
        }
        
        animState.layer = (int)LocoAnimLayer.Move;
        animState.wrapMode = WrapMode.ClampForever;

        animState.Blend(1f, animConfig.BlendTime, true);

        return animState;
    }
}
