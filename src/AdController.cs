/*
 * Static wrappers that show or hide ads through a facade, and report SimpleAdsOnly as false.
 */
using UnityEngine;

public class AdController : MonoBehaviour
{
		public static void ShowAd()
			{
				MobclixFacade.ShowAd();
			}
		
		public static void HideAd()
			{
				MobclixFacade.HideAd();
			}
		
		public static bool SimpleAdsOnly()
			{
				return false;
			}
}
