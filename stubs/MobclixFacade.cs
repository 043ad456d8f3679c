// Stand-in for the Mobclix ad service: only remembers whether an ad shows; never touches the network.
public class MobclixFacade {
	public static bool adShowing;

	public static void ShowAd() {
		adShowing = true;
	}

	public static void HideAd() {
		adShowing = false;
	}
}
