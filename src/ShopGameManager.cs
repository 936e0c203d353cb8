/*
 * Holds no state and no behavior beyond a parameterless constructor.
 */
using UnityEngine;

public class ShopGameManager
{
	// constructor
	public ShopGameManager() {}
}
