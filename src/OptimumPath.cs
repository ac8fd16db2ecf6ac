/*
 * The ghost-path items (QuickPath, AnimalRescue, PerfectPath): loads the level's solution
 * ("Level Solutions/" + level + pathType, moves joined by '+') and walks the ghost Kaia along it,
 * one move every half second, laying trail tiles. When the ghost gets more than maxDistance away
 * from Kaia it waits (isMoving false) until GhostSimpleMoveController resumes it at
 * currentIteration.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class OptimumPath : Item
{
	public string pathType = "_Quickest";
	public GameObject ghostKaia;
	public GameObject ghostKaiaPrefab; // placed on the Start tile when ghostKaia is not set
	public GhostSimpleMoveController moveScript;
	public KaiaPathSpawner pathSpawner;
	public GameObject dotsParent;
	public float maxDistance = 3.0f;

	public string[] moveListString = new string[0];
	public int currentMove = 0;
	public int currentIteration = 0;
	public bool isMoving = false;
	public bool resumeMove = false;
	public bool activateAchievement = true;

	Vector3 nextPos;

	protected override void OnEnable()
	{
		base.OnEnable();
		if (!enabled)
		{
			return;
		}
		TextAsset bindata = Resources.Load("Level Solutions/" + KQSceneManager.LoadedLevelName + pathType, typeof(TextAsset)) as TextAsset;
		if (bindata == null)
		{
			Debug.Log("Level Solutions/" + KQSceneManager.LoadedLevelName + pathType + " not found");
			enabled = false;
			return;
		}
		moveListString = new StringReader(bindata.text).ReadLine().Split('+');

		if (ghostKaia == null)
		{
			ghostKaia = Instantiate(ghostKaiaPrefab, GameObject.FindWithTag("Start").transform.position, Quaternion.identity) as GameObject;
		}
		moveScript = ghostKaia.GetComponent<GhostSimpleMoveController>();
		moveScript.pathScript = this;
		moveScript.pathType = pathType;
		nextPos = ghostKaia.transform.position;

		currentMove = 0;
		currentIteration = 0;
		resumeMove = false;
		isMoving = true;
		StartCoroutine("ExecuteMoves");
	}

	public override void Activate()
	{
		if (activateAchievement)
		{
			base.Activate();
		}
	}

	static Vector3 Direction(string move)
	{
		switch (move)
		{
		case "(0.0, 0.0, 1.0)": return Vector3.forward;
		case "(0.0, 0.0, -1.0)": return -Vector3.forward;
		case "(1.0, 0.0, 0.0)": return Vector3.right;
		case "(-1.0, 0.0, 0.0)": return Vector3.left;
		}
		return Vector3.zero;
	}

	IEnumerator ExecuteMoves()
	{
		for (; currentIteration < moveListString.Length; currentIteration++)
		{
			Vector3 dir = Direction(moveListString[currentIteration]);
			if (dir == Vector3.zero)
			{
				continue;
			}
			if (!resumeMove && Vector3.Distance(ghostKaia.transform.position, kaia.transform.position) > maxDistance)
			{
				isMoving = false;
				yield break;
			}
			resumeMove = false;
			SpawnMovementTiles(dir);
			CheckUpdate(moveListString[currentIteration]);
			moveScript.PushMove(new KaiaSimpleMoveRequest(dir, MovementMode.Walk, string.Empty));
			yield return new WaitForSeconds(GameManager.Instance.levelType == LevelType.Ice ? 0.41f : 0.5f);
		}
		isMoving = false;
	}

	protected void CheckUpdate(string move)
	{
		currentMove++;
	}

	protected void SpawnMovementTiles(Vector3 direction)
	{
		nextPos += direction;
		if (pathSpawner != null)
		{
			pathSpawner.PlaceTile(nextPos);
		}
	}

	// Lays the dots on the next tiles of the path ahead of the ghost.
	protected IEnumerator SpawnDots()
	{
		if (dotsParent == null || ghostKaia == null)
		{
			yield break;
		}
		Vector3 pos = ghostKaia.transform.position;
		int i = currentIteration;
		foreach (Transform dot in dotsParent.transform)
		{
			if (i < moveListString.Length)
			{
				pos += Direction(moveListString[i++]);
				dot.position = pos;
			}
		}
	}
}
