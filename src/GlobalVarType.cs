/*
 * The global values whose change is announced; coins are the gems.
 */
public enum GlobalVarType { Gems, Stars, Coins = Gems, PlayerCoins = Gems }
