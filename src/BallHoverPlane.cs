/*
 * Keeps this object hovering over the bowling ball for hoverTime seconds, then destroys it. Start
 * launches the Rise coroutine, which eases currentYOffset from 0 up to offset.y over about one
 * second, and the destroy timer. Each LateUpdate moves the object to the ball position plus
 * offset. The height is replaced by the terrain height under the ball plus currentYOffset.
 */
using UnityEngine;
using System.Collections;

public class BallHoverPlane : MonoBehaviour
{
			public float hoverTime = 5.0f;
			private bool placeOnTerrain = true;
			public Vector3 offset;
			private float maxTerrainDistance = 20.0f;
			private bool rise = true;
			private Transform ball;
			private bool useMaxTerrainDistance = false;
			
			float currentYOffset;
			
			Transform thisTransform;
		
		void Start()
			{
				thisTransform = transform;
				
				if (rise)
					{
						StartCoroutine("Rise");
					}
				else
					{
						currentYOffset = offset.y;
					}
				
				StartCoroutine("StartTimer");
			}
		
		void LateUpdate ()
			{
				ball = BowlingBall.instance.transform;
				
				Vector3 targetPos = ball.position + offset;
				
				// do sample height for terrain 
				if (placeOnTerrain)
					{
						targetPos.y = LevelTerrain.SampleHeight(ball.position) + currentYOffset;
					}
				
				if (useMaxTerrainDistance)
					{
						float terrainPos = LevelTerrain.SampleHeight(ball.position) + currentYOffset;
						float dist = thisTransform.position.y - terrainPos;
						if (dist > maxTerrainDistance)
							{
								targetPos.y = terrainPos + maxTerrainDistance;
							}
					}
				
				thisTransform.position = targetPos;
			}
		
		IEnumerator Rise()
			{
				float mySpeed = 1.0f;
				float myTime = 0.0f;
				while (myTime <= 1.0f)
					{
						currentYOffset = Mathf.Lerp(0.0f,offset.y,myTime);
						yield return 0;
						// Time advances after the yield, so the first frame always uses an offset
						// of 0.
						myTime += (Time.deltaTime * mySpeed);
					}
				
				// The loop stops once myTime passes 1, after its last lerp was still below it, so
				// the exact target height is set here.
				currentYOffset = offset.y;
			}
	
		IEnumerator StartTimer()
			{
				yield return new WaitForSeconds(hoverTime);
				
				Destroy(gameObject);
			}
}
