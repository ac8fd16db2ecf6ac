/*
 * Tests one controller's moves against the scene with a linecast from a raised start point to the
 * end point. Objects on three named layers are skipped. The layer of the first object hit decides
 * whether the move is rejected, turned into a fall, or allowed; a door gets a second, lower ray.
 * When nothing is hit, the wind volumes and the floor under the end point decide whether the move
 * falls, is allowed or is rejected. Each handler sees only its own sender and skips moves already
 * rejected.
 */
using System;
using UnityEngine;

public class KaiaSimpleMoveRejectByRayTrace : MonoBehaviour
{
	/// <summary>
	/// Typed as MonoBehaviour so it can hold either controller type, and compared with the sender
	/// by reference.
	/// </summary>
	public MonoBehaviour	_KaiaController;

	public Vector3			RaycastOffset = new Vector3( 0, 0.5f, 0 );
	public LayerMask		LayersToReject = -1 ;

	void OnEnable()
	{
		KaiaSimpleMoveController.MoveTestEvent += new EventHandler< KaiaMoveTestEventArgs >(HandleMoveTestEvent);
		KaiaSimpleMoveController.PostMoveEvent += new EventHandler< KaiaPostSimpleMoveEventArgs >(HandlePostMoveEvent);
	}

	void OnDisable()
	{
		KaiaSimpleMoveController.MoveTestEvent -= new EventHandler< KaiaMoveTestEventArgs >(HandleMoveTestEvent);
		KaiaSimpleMoveController.PostMoveEvent -= new EventHandler< KaiaPostSimpleMoveEventArgs >(HandlePostMoveEvent);
	}

	void Reset()
	{
		if( gameObject.tag == "Player" )
		{
			_KaiaController = GetComponentInChildren<KaiaSimpleMoveController>();
		}
		else if ( gameObject.tag == "Ghost" )
		{
			_KaiaController = GetComponentInChildren<GhostSimpleMoveController>();
		}
	}	
	
	void HandleMoveTestEvent(object sender, KaiaMoveTestEventArgs args)
	{
		if ( sender != _KaiaController )
		{
			return;
		}
		if ( args.RejectMove )
		{
			return;
		}

		// cast a ray
		Vector3 start = args.Start + RaycastOffset;
		Vector3 end = args.End;
		RaycastHit hitInfo;
		// The three layer bits are combined and then inverted, so the linecast sees every layer
		// except those three.
		int layerMask = ~( ( 1 << LayerMask.NameToLayer( "MovementTile" ) ) + ( 1 << LayerMask.NameToLayer( "Torch" ) ) + ( 1 << LayerMask.NameToLayer( "Ghost" ) ) );
		Physics.Linecast( start, end, out hitInfo, layerMask);	

		//if it hits;
		if ( hitInfo.transform ) 
		{
			switch ( LayerMask.LayerToName( hitInfo.transform.gameObject.layer ) )
			{
				// let's see who it hits
				case "Default":
				case "LightCrystal":
					args.RejectMove = true;

					break;

				// A bonus pit turns the move into a fall without rejecting it. CanMove copies this
				// mode back into the request.
				case "BonusPit":
					args.MoveMode = MovementMode.Fall;
					break;
					
                case "Door":
					// The second ray is cast at half the offset height. The move is rejected only
					// if that ray still meets a Door-layer object.
					Physics.Linecast( args.Start + RaycastOffset / 2, end + RaycastOffset / 2, out hitInfo, layerMask);	
					Debug.DrawLine(args.Start + RaycastOffset / 2, end + RaycastOffset / 2, Color.green, 100);
					if ( hitInfo.transform && LayerMask.LayerToName( hitInfo.transform.gameObject.layer ) == "Door" )
					{
						args.RejectMove = true;
						Debug.Log ("Door closed");
					}
					else
					{
						args.RejectMove = false;
						Debug.Log ("Door opened");
					}
					break;	
				
                // A box may not push into another pushable. For the player, a moving object with a
                // truncated dot product of 1 is read as moving in the player's way: a move of
                // (1,0,0) against its last offset (1,0,0) gives 1 and is rejected, while (0,0,1)
                // gives 0 and is allowed.
                case "Mirror":
				case "Pushable":
					if ( tag == "Box" )
					{
						args.RejectMove = true;
					}
					else if ( tag == "Player" )
					{
						if (hitInfo.transform.GetComponent<KaiaSimpleMoveController>().isMoving)
						{
							//check if moving into other box direction
							KaiaSimpleMoveRequest passMove = hitInfo.transform.GetComponent<KaiaSimpleMoveController>().LastMove;

							// if moving into other box direction and box is moving in your way - reject
							if ((int)Vector3.Dot(args.End - args.Start, passMove.DeltaMove) == 1 )
							{
								args.RejectMove = true;
							}
							else
							{
								args.RejectMove = false;
							}
						}
						else
						{
							bool moveLimit = false;
							bool fallLimit = false;

							// For an idle pushable, its own controller runs the full test chain
							// for the same offset from its own position, and the player is
							// rejected exactly when the pushed object would be.
							hitInfo.transform.GetComponent<KaiaSimpleMoveController>().CanMove(new KaiaSimpleMoveRequest(args.End - args.Start), ref moveLimit,  ref fallLimit);

							args.RejectMove = moveLimit;
						}
					}
                break;
				
				case "Kaia":
					// catches when ghost dies
					if ( layerMask != LayerMask.NameToLayer( "Kaia" ) )
					{
						args.RejectMove = true;
					}
				break;
				
				// Touching a bonus tile lights it and never rejects the move.
				case "BonusTile":
					BonusLevelTile bonusTile = hitInfo.transform.GetComponent<BonusLevelTile>();
					bonusTile.fadeIn = true;
					bonusTile.stayLit = true;
					bonusTile.enabled = true;	
					layerMask = 1 << LayerMask.NameToLayer( "BonusTile" );

					Physics.Linecast( 
						start,
						start + Vector3.down * 10, 
						out hitInfo, 
						layerMask
						);	
					if (hitInfo.transform && !Torch.IsHoldingTorch)
					{
						bonusTile = hitInfo.transform.GetComponent<BonusLevelTile>();
					}	
					args.RejectMove = false;	
				break;
				
				case "Dog":
					if ( tag == "Box" )
					{
						args.RejectMove = true;
					}
				break;
				
				case "TurnSwitch":
					if ( tag == "Box" )
					{
						args.RejectMove = true;
					}
				break;
					
				default:
					args.RejectMove = false;
					break;
			}
			
			// A rejected box move plays clip 3.
			if ( args.RejectMove && tag == "Box" )
			{
				int clip = 3;
				SendMessage("PlayAudioClip", clip, SendMessageOptions.DontRequireReceiver);
			}
			
		} 
		else
		{
			bool	WindIsPresent	= false;
			bool 	DesireToMove	= false;
			bool	WindBlowsToValidLocation = false;
			bool 	StableGround = false;
			
			GameObject[] winds = GameObject.FindGameObjectsWithTag("Wind");
			
			foreach ( GameObject wind in winds )
			{
				if ( wind.GetComponent<WindVolume>().ObjectInWind(gameObject) )
				{
					WindIsPresent = true;
					
				}
				if ( wind.GetComponent<WindVolume>().PointInWind(args.End) )
				{

					// The normalized dot product is truncated toward zero, so only a move straight
					// against the wind gives -1. A perpendicular move gives 0 and still counts as
					// wanting to move.
					if ((int)Vector3.Dot((args.End - args.Start).normalized, wind.transform.forward) != -1 )
					{
						DesireToMove = true;
						
						// See if you can stand on what you tried to walk on, then you can survive wind
						Debug.DrawRay(args.End, Vector3.down, Color.green, 10);
						// Ground counts as stable when the Floor layer lies within one unit below
						// the end point. The next ray checks for floor within one unit downwind.
						if(Physics.Raycast(args.End, Vector3.down, 1, 1 << LayerMask.NameToLayer("Floor")))
						{
							StableGround = true;
						}
						
						if(Physics.Raycast(args.End, wind.transform.forward, 1, 1 << LayerMask.NameToLayer("Floor")))
						{
							WindBlowsToValidLocation = true;
						}
					}
				}
			}

			// With this object in a wind, Wind moves fall. Other moves pass if their end point is
			// in a wind, and are rejected otherwise.
			if ( WindIsPresent )
			{
				if ( DesireToMove )
				{
					if(args.MoveMode == MovementMode.Wind)
					{
						args.IsFalling = true;
						if(tag == "Box")
						{
							gameObject.SendMessage("BoxFall");
						}
					}
					else
					{
						args.RejectMove = false;
					}
				}
				else
				{
					if(args.MoveMode == MovementMode.Wind)
					{
						args.IsFalling = true;
					}
					else
					{
						args.RejectMove = true;
					}
				}
			}
			else
			{
				// With no wind on this object but an end point in a wind, the move passes when the
				// wind blows onto floor. Otherwise it falls unless there is ground below.
				if ( DesireToMove )
				{
					Debug.Log("WindBlowsToValidLocation: "+WindBlowsToValidLocation);
					if(WindBlowsToValidLocation)
					{
						args.RejectMove = false;
					}
					else
					{
						args.IsFalling = !StableGround;
					}
				}
				else
				{
					// With no hit and no wind, Ice moves, Slide2Stop moves and all moves on bonus
					// levels fall, while any other move is rejected.
					if(args.MoveMode == MovementMode.Ice || args.CustomAnim == "Slide2Stop" || GameManager.Instance.levelType == LevelType.Bonus)
					{
						args.IsFalling = true;
						if(tag == "Box")
						{
							gameObject.SendMessage("BoxFall");
						}
					}
					else
					{
					 	args.RejectMove =  true;
					}
				}
			}
		}
	}
	
	void HandlePostMoveEvent( object sender, KaiaPostSimpleMoveEventArgs args )
	{
		if ( sender != _KaiaController )
		{
			return;
		}
		
		//cast a ray
		Vector3 start = args.End + RaycastOffset;
		Vector3 end = args.End;
		RaycastHit hitInfo;
		
		Physics.Linecast(start, end, out hitInfo);	
	}
}
