using UnityEngine;

/// <summary>
/// Holds what rides along with the ball (e.g. the copter's BallHoverPlane).
/// </summary>
public class AttachmentRoot : MonoBehaviour {
	public static AttachmentRoot instance;

	void Awake() {
		if(!instance) instance = this;
	}

	public void DeathStart() {
		for(int i = 0; i < transform.childCount; i++)
			transform.GetChild(i).gameObject.SetActiveRecursively(false);
	}

	public void DeathReset() {
		for(int i = 0; i < transform.childCount; i++)
			Destroy(transform.GetChild(i).gameObject);
	}
}
