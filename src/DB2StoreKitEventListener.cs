/*
 * Holds scene references for a 1000-coin offer's price, title, buy button and coin counter.
 */
using UnityEngine;

public class DB2StoreKitEventListener : MonoBehaviour
{
	private bool coins1000Available;
	public SpriteText coins1000Price;
	public SpriteText coins1000Title;
	public CoinCount coinCount;
	public UIButton coins1000BuyButton;
}
