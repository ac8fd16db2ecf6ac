/*
 * The recorded solution paths of a level (file suffixes _Quickest, _Animal, _Perfect, _Tutorial).
 */
public enum PathType { Quickest, Animal, Perfect, Tutorial }
