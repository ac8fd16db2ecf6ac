/*
 * Whether the store has received its product list; nothing requests one, so it stays false.
 */
public static class ProductRequester
{
	public static bool DidGetProducts = false;
}
