/*
 * The item script the HUD may hold.
 */
using UnityEngine;

public class Items : MonoBehaviour
{
}
