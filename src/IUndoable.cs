/*
 * An object that can be undone: OnSaveUndoSnapshot returns the action that puts it back as it is now.
 */
public interface IUndoable
{
	System.Action OnSaveUndoSnapshot();
}
