/*
 * Spawns an optional highlight object that follows this ball through its MatchPosition component
 * and copies its scale. Callers can show or hide the ball and highlight renderers independently.
 */
using UnityEngine;

public class BallMesh : MonoBehaviour
	{

		public GameObject ballHighlightPrefab;
		[HideInInspector]
		public GameObject ballHighlight;
		// Use this for initialization
		void Start ()
			{

				if (ballHighlightPrefab)
					{
						ballHighlight = (GameObject) Instantiate(ballHighlightPrefab);
						// The highlight prefab is expected to carry a MatchPosition component.
						var mp = (MatchPosition) ballHighlight.GetComponent("MatchPosition");
						mp.targetTransform = transform;
						ballHighlight.transform.localScale = transform.localScale;
					}

			}
		
		public void BallHide(bool hide, bool hideHighlight)
			{		
				renderer.enabled = !hide;
				if(ballHighlight)
					{
						ballHighlight.renderer.enabled = !hideHighlight;
					}
			}
		
		public void SetHighlightScale(Vector3 scale)
			{
				if(ballHighlight)
					{
						ballHighlight.transform.localScale = scale;
					}
			}
	}
