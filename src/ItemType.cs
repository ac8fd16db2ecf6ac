/*
 * Items and what the store sells: Gem is 0, Shovel..PerfectPath are inventory slots 0..8 (value - 1).
 */
public enum ItemType { Gem, Shovel, GoldenShovel, Bomb, Torch, GemFinder, ExtraPath, QuickPath, AnimalRescue, PerfectPath, Costume, None }
