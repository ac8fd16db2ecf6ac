/*
 * The menu screen last shown; Undefined (0) means none.
 */
public enum ScreenType { Undefined, WorldMenuPaid, WorldMenuFree, Sample, Grasslands, Desert, Ice, Forest, Lava }
