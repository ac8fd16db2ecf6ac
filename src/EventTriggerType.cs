/*
 * What raised a level event (see LevelEventArgs).
 */
public enum EventTriggerType { Delay, OnInput, OnCursorMove, OnCancel, OnUndo, OnKaiaStop, OnKaiaEnter, OnBoxEnter, OnItemUse, OnLightReflect, OnCameraSwitch }
