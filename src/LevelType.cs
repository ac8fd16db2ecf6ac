/*
 * The type of a level, from the first part of its scene name; Box..PushableMirror are the five
 * worlds in order (0..4).
 */
public enum LevelType { Box, Light, Ice, Wind, PushableMirror, Bonus, Sample }
