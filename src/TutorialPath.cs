/*
 * Replays a recorded move list with a ghost Kaia, split into segments by breakPointArray;
 * pathIndex picks the segment. Activate and ActivateVisibility show the ghost's body and face
 * meshes and restart the dots. Activate also restarts ExecuteMoves once the ghost has reached its
 * segment's breakpoint. Deactivate hides everything and clears meshEnabled, which ExecuteMoves
 * checks before restarting SpawnDots on each move. Coroutines are started and stopped by name,
 * because Unity's StopCoroutine(string) only stops coroutines started by that name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutorialPath : OptimumPath 
{
	private bool meshEnabled = true;
	/// <summary>
	/// Move index where each segment ends. When the entry for pathIndex is 0, ExecuteMoves may
	/// reposition the ghost but plays no moves.
	/// </summary>
	public int[] breakPointArray = new int[6];
	public int pathIndex	= 0;
	private static Dictionary<string, int> BreakPointsForLevel;
	
	public bool initialized = false;
	
	/// <summary>
	/// Start position of the ghost for each segment. Vector3.zero leaves the ghost where it is.
	/// </summary>
	public Vector3[] startPositionArray;
	
	
    /// <summary>
    /// Unity -> Mono Behaviour's Awake
    /// </summary>
	void Awake()
	{
		// Awake runs before the first OnEnable, so this value is already set when base.OnEnable
		// runs.
		activateAchievement = false;
	}

    /// <summary>
    /// Unity -> OnEnable
    /// </summary>
	protected override void OnEnable() 
	{
        // The base setup runs only on the first enable. Later enables only show the meshes again
        // and restart the dots.
        if (!initialized)
        {
            base.OnEnable();
            initialized = true;
        }
		if ( ghostKaia != null )
		{
			ghostKaia.transform.Find("Kaia/Main_Node/Kaia_Geo/KaiaBody").GetComponent<SkinnedMeshRenderer>().enabled = true;
			ghostKaia.transform.Find("Kaia/Main_Node/Kaia_Geo/KaiaFace").GetComponent<SkinnedMeshRenderer>().enabled = true;
		}
		
		if ( dotsParent != null )
		{
			foreach( Transform dot in dotsParent.transform )
			{
				dot.GetComponentInChildren<Renderer>().enabled = true;
			}
			StartCoroutine("SpawnDots");			
		}
		meshEnabled = true;
	}

    /// <summary>
    /// Unity -> OnDisable
    /// </summary>
	void OnDisable()
	{
	}

    /// <summary>
    /// Activates this path
    /// </summary>
	public void Activate()
	{
		if ( ghostKaia != null )
		{
			// Replay restarts only when the ghost has reached or passed this segment's breakpoint,
			// has made at least one move, and resumeMove is off. The pending queue is cleared so
			// moves from the previous run are not carried over.
			if ( pathIndex < breakPointArray.Length && currentMove >= breakPointArray[pathIndex] && currentMove != 0 && !resumeMove )
            {
                ghostKaia.transform.Find("Kaia/Main_Node/Kaia_Geo/KaiaBody").GetComponent<SkinnedMeshRenderer>().enabled = true;
                ghostKaia.transform.Find("Kaia/Main_Node/Kaia_Geo/KaiaFace").GetComponent<SkinnedMeshRenderer>().enabled = true;
                StopCoroutine("ExecuteMoves");
                moveScript.PendingMoveQueue.Clear();
                StartCoroutine("ExecuteMoves");
            }
		}
		
		if ( dotsParent != null )
		{
			foreach( Transform dot in dotsParent.transform )
			{
				dot.GetComponentInChildren<Renderer>().enabled = true;
			}
			StartCoroutine("SpawnDots");
		}
		meshEnabled = true;
	}

    /// <summary>
    /// Enables the visibility. This is only different from Activate, in that it won't start up ExecuteMoves again.
    /// </summary>
	public void ActivateVisibility()
	{
		if ( ghostKaia != null )
		{
			if ( pathIndex < breakPointArray.Length && currentMove >= breakPointArray[pathIndex] && currentMove != 0 && !resumeMove )
            {
                ghostKaia.transform.Find("Kaia/Main_Node/Kaia_Geo/KaiaBody").GetComponent<SkinnedMeshRenderer>().enabled = true;
                ghostKaia.transform.Find("Kaia/Main_Node/Kaia_Geo/KaiaFace").GetComponent<SkinnedMeshRenderer>().enabled = true;
            }
		}
		
		if ( dotsParent != null )
		{
			foreach( Transform dot in dotsParent.transform )
			{
				dot.GetComponentInChildren<Renderer>().enabled = true;
			}
			StartCoroutine("SpawnDots");			
		}
		meshEnabled = true;
	}
	
	/// <summary>
	/// Deactivates this path
	/// </summary>
	public void Deactivate()
	{
		// Every lookup is null-checked here, unlike in the enabling methods, so hiding still works
		// when the ghost lacks the expected child paths.
		if ( ghostKaia != null )
		{
			Transform kaiaBodyT = ghostKaia.transform.Find("Kaia/Main_Node/Kaia_Geo/KaiaBody");
			if ( kaiaBodyT != null )
			{
				SkinnedMeshRenderer kaiaBodyS = kaiaBodyT.GetComponent<SkinnedMeshRenderer>();
				if ( kaiaBodyS != null )
				{
					kaiaBodyS.enabled = false;
				}
			}
			Transform kaiaFaceT = ghostKaia.transform.Find("Kaia/Main_Node/Kaia_Geo/KaiaFace");
			if ( kaiaFaceT != null )
			{
				SkinnedMeshRenderer kaiaFaceS = kaiaFaceT.GetComponent<SkinnedMeshRenderer>();
				if ( kaiaFaceS != null )
				{
					kaiaFaceS.enabled = false;
				}
			}
		}
		
		if ( dotsParent != null )
		{
			StopCoroutine("SpawnDots");
			foreach( Transform dot in dotsParent.transform )
			{
				Renderer dotRenderer = dot.GetComponentInChildren<Renderer>();
				if ( dotRenderer != null )
				{
					dotRenderer.enabled = false;
				}
			}
		}
		meshEnabled = false;
	}
	
	/// <summary>
	/// The part that executes the moves, cannot restart the coroutine from the "actual" class.
	/// </summary>
	/// <returns>The moves.</returns>
	public IEnumerator ExecuteMoves()
	{
		int temporaryIteration = 0;
		
		// Puts the ghost back at its segment start and rewinds to the nearest earlier positive
		// breakpoint. With breakPointArray {0, 5, 12} and pathIndex 2, currentIteration is first
		// 12. The backward search then finds index 1 and sets both currentIteration and
		// currentMove to 5. If no earlier entry is positive, currentIteration keeps this segment's
		// own breakpoint.
		if ( ghostKaia != null && ghostKaia.transform.position != startPositionArray[pathIndex] && startPositionArray[pathIndex] != Vector3.zero )
        {
            ghostKaia.transform.position = startPositionArray[pathIndex];
            moveScript.PendingMoveQueue.Clear();
            currentIteration = breakPointArray[pathIndex];
            if (pathIndex != 0)
            {
                for (int i = pathIndex - 1; i >= 0; --i)
                {
                    if (breakPointArray[i] > 0)
                    {
                        currentIteration = breakPointArray[i];
                        currentMove = currentIteration;
                        Debug.Log("New iteration value is " + breakPointArray[i] + " at index " + i);
                        break;
                    }
                }
            }
        }

		if (dotsParent != null)
		{
			// Once the destroy takes effect, dotsParent compares equal to null, so later Activate
			// calls skip the dot steps.
			Destroy(dotsParent);
		}
		
		if ( moveListString.Length > 3 && breakPointArray[pathIndex] > 0 )
		{
			StopCoroutine("SpawnDots");
			foreach( string move in moveListString )
			{
				// Moves before currentIteration are skipped without any wait, so replay picks up
				// in the middle of the list.
				if ( temporaryIteration >= currentIteration )
				{
					if ( meshEnabled )
					{
						StartCoroutine("SpawnDots");
					}
					// Stops at the segment's breakpoint and records the index reached in
					// currentIteration.
					if ( pathIndex < breakPointArray.Length && currentMove >= breakPointArray[pathIndex] && currentMove != 0 && !resumeMove )
                    {
                        currentIteration = temporaryIteration;
                        moveScript.PendingMoveQueue.Clear();
                        break;
                    }
					
					KaiaSimpleMoveRequest moveReq;
					// Each move is matched against Vector3.ToString text. A string that matches no
					// case pushes no move but still waits.
					switch ( move )
					{
					case "(0.0, 0.0, 1.0)":
						SpawnMovementTiles( Vector3.forward );
						moveReq = new KaiaSimpleMoveRequest( Vector3.forward, MovementMode.Walk, string.Empty );
						CheckUpdate("(0.0, 0.0, 1.0)");
						moveScript.PushMove( moveReq );
						break;
					case "(0.0, 0.0, -1.0)":
						SpawnMovementTiles( -Vector3.forward );
						moveReq = new KaiaSimpleMoveRequest( -Vector3.forward, MovementMode.Walk, string.Empty );
						CheckUpdate("(0.0, 0.0, -1.0)");
						moveScript.PushMove( moveReq );
						break;
					case "(1.0, 0.0, 0.0)":
						SpawnMovementTiles( Vector3.right );
						moveReq = new KaiaSimpleMoveRequest( Vector3.right, MovementMode.Walk, string.Empty );
						CheckUpdate("(1.0, 0.0, 0.0)");
						moveScript.PushMove( moveReq );
						break;
					case "(-1.0, 0.0, 0.0)":
						SpawnMovementTiles( Vector3.left );
						moveReq = new KaiaSimpleMoveRequest( Vector3.left, MovementMode.Walk, string.Empty );
						CheckUpdate("(-1.0, 0.0, 0.0)");
						moveScript.PushMove( moveReq );
						break;
					}
	                // On ice levels each move takes 0.41 seconds instead of 0.5.
	                if (GameManager.Instance.levelType == LevelType.Ice)
	                {
	                    yield return new WaitForSeconds(0.4100f);
	                }
	                else 
					{
					    yield return new WaitForSeconds(0.5f); 
					}
				}
				
				temporaryIteration++;
			}
			// This line runs both when the list runs out and when the breakpoint break leaves the
			// loop.
			isMoving = false;
		}
	}
}
