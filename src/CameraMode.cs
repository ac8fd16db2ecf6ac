/*
 * The level camera modes; Centered is the fixed pan.
 */
public enum CameraMode { Panning, FixedPan, Centered = FixedPan }
