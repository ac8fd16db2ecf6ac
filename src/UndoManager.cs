/*
 * Keeps a stack of undo snapshots for every registered IUndoable. Saving asks each object for a
 * delegate that restores its current state, and undoing removes the newest snapshot and runs those
 * delegates. All state is static, and the static constructor creates a GameObject carrying this
 * component, so an instance exists before any scene object starts.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/* UndoManager is responsible for basic and simple undo functionality.
 * It saves a snapshot of all registered Undoable objects.
 * It is possible to disable Undo so the snapshots won't be modified.
 */
class UndoManager : MonoBehaviour
{
	protected const int NUM_UNDO_SNAPSHOTS = 99;

    public static bool UndoEnabled = true;
    protected static List<IUndoable> UndoObjects = new List<IUndoable>();
    /// <summary>
    /// Newest snapshot first; each entry holds one restore action per object that was registered
    /// when it was saved.
    /// </summary>
    public static LinkedList<List<Action>> UndoLists = new LinkedList<List<Action>>();
    
    private static UndoManager Instance;

    static UndoManager()
    {
        // Automatially create an undo manager instance, even if the gameobject hasn't been started yet.
        if (!Instance)
        {
            GameObject go = new GameObject("0. Undo Manager", typeof(UndoManager));
            Instance = go.GetComponent<UndoManager>();
        }
    }

    void Awake()
    {
        // We want there to be only one instance
        if (Instance != null) {
            Debug.LogError("There can be only one... UndoManager! It creates itself usually.", this);
            DestroyObject(this);
            return;
        }

        Instance = this;
    }

    public static void RegisterUndoObject(IUndoable inObj)
    {
        UndoObjects.Add(inObj);
    }

    public static void UnregisterUndoObject(IUndoable inObj)
    {
        UndoObjects.Remove(inObj);
    }

    public static void ClearAll()
    {
        UndoLists.Clear();
    }

    // Always saves to the first element in the array.
    public static void SaveUndoSnapshot()
    {
		// Trimming to 98 before adding means at most NUM_UNDO_SNAPSHOTS are ever held.
		while (UndoLists.Count >= NUM_UNDO_SNAPSHOTS)
		{
			UndoLists.RemoveLast();
		}
        
        // Make a list of delegates we can iterate through
        List<Action> mementos = new List<Action>(UndoObjects.Count);
        // Looping over a copy keeps the loop valid if a snapshot callback registers or unregisters
        // objects.
        IUndoable[] objArray = UndoObjects.ToArray();
        foreach (IUndoable obj in objArray) {
            // Add the unexecuted delegate to the list
            mementos.Add(obj.OnSaveUndoSnapshot());
        }
        
        // Save to the beginning of the array.
        UndoLists.AddFirst(mementos);
		
        Debug.Log("Undo Snapshot saved!");
    }
    
    public static bool CanUndo()
    {
        return UndoLists.Count > 0 && UndoEnabled;
    }
    
    public static void Undo()
    {
        if (!CanUndo()) {
            return;
        }
        
        // Iterate through the actions and revert to the old state
        List<Action> undoAction = UndoLists.First.Value;
        // The snapshot is removed before its actions run, so each one is applied only once;
        // playerPaths is lowered by one for each undo.
        UndoLists.RemoveFirst();
		GameManager.Instance.playerPaths--;
		foreach (var item in undoAction) {
            item();
        }
		
		// After restoring, the camera is set to follow the player again.
		Camera.main.GetComponent<ScrollCameraScript>().FollowPlayer();
	}
}
