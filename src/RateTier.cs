/*
 * Whether the player has rated the game.
 */
public enum RateTier { NotRated, HaveRated }
