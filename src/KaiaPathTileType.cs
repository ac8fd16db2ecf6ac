/*
 * The shape of one tile of a drawn path.
 */
public enum KaiaPathTileType { Straight, TurnCW, TurnCCW, TurnAround, Tail }
