/*
 * The game's events: level start and end, level (tutorial) events, item use, path drawing, reaching
 * the exit, moves, pause, input, sound, cheats, tutorials, inventory, HUD and global values. Each
 * On* method raises its event on the handlers subscribed when it is called.
 */
using System;
using UnityEngine;

/// <summary>
/// Holds only static events, so subscribers add handlers directly and every raiser below works
/// without an instance.
/// </summary>
public class EventPublisher
{
	public delegate void PlayerReachedEndHandler();
	public delegate void PauseEventHandler(bool isPaused);
	public delegate void InputEnableHandler(bool inputEnable);
	public delegate void SFXToggleHandler(bool sfx);
	public delegate void CheatEventHandler();

	/// <summary>
	/// These follow the standard EventHandler shape, a sender plus an args object built by the
	/// raiser; the events below pass plain values or nothing.
	/// </summary>
	public static event EventHandler<LevelStartEventArgs> LevelStart;
	public static event EventHandler<LevelEndEventArgs> LevelEnd;
	public static event EventHandler<LevelEventArgs> LevelEvent;
	public static event EventHandler<ItemUseEventArgs> ItemUse;
	public static event EventHandler<PathDrawEventArgs> PathDrawEvent;
	public static event PlayerReachedEndHandler PlayerReachedEnd;
	public static event Action PlayerMove;
	public static event PauseEventHandler PauseEvent;
	public static event InputEnableHandler InputEnable;
	public static event SFXToggleHandler SFXToggle;
	public static event CheatEventHandler CheatEvent;
	public static event Action TutorialStartEvent;
	public static event Action InventoryChanged;
	public static event Action HUDLoaded;
	public static event Action<GlobalVarType> GlobalVarChange;

	/// <summary>
	/// The event is copied to a local before the null check so a handler list emptied between check
	/// and call is never invoked as null, and the args object is built only when someone listens;
	/// every raiser below follows this pattern.
	/// </summary>
	public static void OnLevelStart(object sender, string levelName, LevelType levelType, int parPaths, float parTime)
	{
		EventHandler<LevelStartEventArgs> h = LevelStart;
		if (h != null) h(sender, new LevelStartEventArgs(levelName, levelType, parPaths, parTime));
	}

	public static void OnLevelEnd(object sender, int playerPaths, int parPaths, int playerTime, float parTime, bool gotAnimal)
	{
		EventHandler<LevelEndEventArgs> h = LevelEnd;
		// Path counts and player time go on as ints, par time as a float, unchanged.
		if (h != null) h(sender, new LevelEndEventArgs(playerPaths, parPaths, playerTime, parTime, gotAnimal));
	}

	public static void OnLevelEvent(object sender, EventTriggerType eventTrigger, int eventID)
	{
		EventHandler<LevelEventArgs> h = LevelEvent;
		if (h != null) h(sender, new LevelEventArgs(eventTrigger, eventID));
	}

	public static void OnLevelEvent(object sender, EventTriggerType eventTrigger, CameraMode mode)
	{
		// Sends the mode as its int value: Panning is 0, FixedPan and Centered are both 1, so
		// listeners cannot tell those two apart.
		OnLevelEvent(sender, eventTrigger, (int)mode);
	}

	public static void OnItemUse(object sender, ItemType itemType)
	{
		EventHandler<ItemUseEventArgs> h = ItemUse;
		if (h != null) h(sender, new ItemUseEventArgs(itemType));
	}

	public static void OnPathDraw(object sender, Vector3 newPos)
	{
		EventHandler<PathDrawEventArgs> h = PathDrawEvent;
		if (h != null) h(sender, new PathDrawEventArgs(newPos));
	}

	public static void OnPlayerReachedEnd()
	{
		PlayerReachedEndHandler h = PlayerReachedEnd;
		// Handlers run synchronously, in subscription order, on the caller's thread before this
		// returns.
		if (h != null) h();
	}

	public static void OnPlayerMove()
	{
		Action h = PlayerMove;
		if (h != null) h();
	}

	public static void OnPauseEvent(bool isPaused)
	{
		PauseEventHandler h = PauseEvent;
		if (h != null) h(isPaused);
	}

	public static void OnSFXToggle(bool sfx)
	{
		SFXToggleHandler h = SFXToggle;
		if (h != null) h(sfx);
	}

	public static void OnTutorialStartEvent()
	{
		Action h = TutorialStartEvent;
		if (h != null) h();
	}

	public static void OnInventoryChanged()
	{
		Action h = InventoryChanged;
		if (h != null) h();
	}

	public static void OnHUDLoaded()
	{
		Action h = HUDLoaded;
		if (h != null) h();
	}

	public static void OnGlobalVarChange(GlobalVarType globalVarType)
	{
		Action<GlobalVarType> h = GlobalVarChange;
		// Coins and PlayerCoins equal Gems, so changes raised under those names arrive as Gems.
		if (h != null) h(globalVarType);
	}
}
