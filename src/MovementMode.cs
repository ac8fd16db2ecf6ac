/*
 * How a mover goes from one tile to the next.
 */
public enum MovementMode { Walk, Run, Stop, Push, Ice, Fall, FallIce, Wind, WindJump, Torch, Custom }
