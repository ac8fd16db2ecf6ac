/*
 * Sends Big Fish analytics events through BigFishBinding.logEventWithParameters, each with one
 * key-value parameter. The world methods turn internal world names into the key: Box becomes
 * Grasslands, Light becomes Desert, Wind becomes Forest, PushableMirror becomes Lava, and Ice
 * stays Ice. The other methods use a fixed key. All methods share one static dictionary and clear
 * it first, so each event carries only its own entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class BFGAnalytics : MonoBehaviour
{
	private static Dictionary<string, string> d = new Dictionary<string, string>();
  
    void Start () {
    }
    
    void Update () {    
    }
    
    /// <summary>
    /// For example, TimeStar("Wind", "12") logs "Time Star" with Forest = 12. An unknown world
    /// still logs the event, with an empty dictionary.
    /// </summary>
    public static void TimeStar(string world, string parameters)
    {
		d.Clear();
			
		switch (world)
			{
			case "Box":
				d.Add("Grasslands", parameters);
				break;
			case "Ice":
				d.Add("Ice", parameters);
				break;
			case "Light":
				d.Add("Desert", parameters);
				break;
			case "Wind":
				d.Add("Forest", parameters);
				break;
			case "PushableMirror":
				d.Add("Lava", parameters);
				break;
			default:
				break;
			}
			BigFishBinding.logEventWithParameters("Time Star", d);
    }
    
    /// <summary>
    /// Uses the same world mapping as TimeStar, logged as "Path Star"; an unknown world also sends
    /// an empty dictionary.
    /// </summary>
    public static void PathStar(string world, string parameters)
    {
		d.Clear();
			
		switch (world)
			{
			case "Box":
				d.Add("Grasslands", parameters);
				break;
			case "Ice":
				d.Add("Ice", parameters);
				break;
			case "Light":
				d.Add("Desert", parameters);
				break;
			case "Wind":
				d.Add("Forest", parameters);
				break;
			case "PushableMirror":
				d.Add("Lava", parameters);
				break;
			default:
				break;
			}
			BigFishBinding.logEventWithParameters("Path Star", d);
    }
    
        /// <summary>
        /// Uses the same mapping, logged as "Animal Star".
        /// </summary>
        public static void AnimalStar(string world, string parameters)
    {
		d.Clear();
			
		switch (world)
			{
			case "Box":
				d.Add("Grasslands", parameters);
				break;
			case "Ice":
				d.Add("Ice", parameters);
				break;
			case "Light":
				d.Add("Desert", parameters);
				break;
			case "Wind":
				d.Add("Forest", parameters);
				break;
			case "PushableMirror":
				d.Add("Lava", parameters);
				break;
			default:
				break;
			}
			BigFishBinding.logEventWithParameters("Animal Star", d);
    }
    
    /// <summary>
    /// Uses the same mapping, logged as "Completed Level".
    /// </summary>
    public static void LevelCompleted(string world, string parameters)
    {
		d.Clear();
			
		switch (world)
			{
			case "Box":
				d.Add("Grasslands", parameters);
				break;
			case "Ice":
				d.Add("Ice", parameters);
				break;
			case "Light":
				d.Add("Desert", parameters);
				break;
			case "Wind":
				d.Add("Forest", parameters);
				break;
			case "PushableMirror":
				d.Add("Lava", parameters);
				break;
			default:
				break;
			}
			BigFishBinding.logEventWithParameters("Completed Level", d);
    }
    
    /// <summary>
    /// Uses the same mapping, logged as "Skipped Level".
    /// </summary>
    public static void SkippedLevel(string world, string parameters)
    {
		d.Clear();
			
		switch (world)
			{
			case "Box":
				d.Add("Grasslands", parameters);
				break;
			case "Ice":
				d.Add("Ice", parameters);
				break;
			case "Light":
				d.Add("Desert", parameters);
				break;
			case "Wind":
				d.Add("Forest", parameters);
				break;
			case "PushableMirror":
				d.Add("Lava", parameters);
				break;
			default:
				break;
			}
			BigFishBinding.logEventWithParameters("Skipped Level", d);
    }
    
    /// <summary>
    /// The event name comes from item, so an item "A" is logged as "A Item Use". Unlike the other
    /// world methods, an unknown world logs nothing.
    /// </summary>
    public static void UseItem(string item, string world, string parameters)
    {
		d.Clear();
		
		switch (world)
			{
			case "Box":
				d.Add("Grasslands", parameters);
				BigFishBinding.logEventWithParameters(item + " Item Use", d);
				break;
			case "Ice":
				d.Add("Ice", parameters);
				BigFishBinding.logEventWithParameters(item + " Item Use", d);
				break;
			case "Light":
				d.Add("Desert", parameters);
				BigFishBinding.logEventWithParameters(item + " Item Use", d);
				break;
			case "Wind":
				d.Add("Forest", parameters);
				BigFishBinding.logEventWithParameters(item + " Item Use", d);
				break;
			case "PushableMirror":
				d.Add("Lava", parameters);
				BigFishBinding.logEventWithParameters(item + " Item Use", d);
				break;
			default:
				break;
			}
    }
    
    
    /// <summary>
    /// These events use a fixed key: parameters is stored under "Bonus Level" here and under
    /// "Level" in the three methods below.
    /// </summary>
    public static void BonusLevel(string parameters)
    {
		d.Clear();
		d.Add("Bonus Level", parameters);
		BigFishBinding.logEventWithParameters("Found Bonus Level", d);
    }
    
        public static void RestartedLevel(string parameters)
    {
		d.Clear();
		d.Add("Level", parameters);
		BigFishBinding.logEventWithParameters("Player Restarted Level", d);
    }
    
        public static void UsedWishingWell(string parameters)
    {
		d.Clear();
		d.Add("Level", parameters);
		BigFishBinding.logEventWithParameters("Used Wishing Well", d);
    }
    
        public static void BoughtItem(string parameters)
    {
		d.Clear();
		d.Add("Level", parameters);
		BigFishBinding.logEventWithParameters("Player Bought Item", d);
    }
    
}
