/*
 * Holds the coin icon, panel manager and coin counter that ball entries share.
 */
using UnityEngine;

public class BallCoinManager : MonoBehaviour {

	public GameObject coinImage;
	public UIPanelManager panelManager;
	public CoinCount coinCount;

}
