/*
 * Finds the ground under a point by raycasting straight down against layer 10 from 0.1 above it.
 * For example, a point at y = 5 over ground at 3 hits at distance 2.1, so SampleHeight gives 3 and
 * SampleHeightDiff gives 2. Both return -1 on a miss, which cannot be told apart from a real -1.
 */
using UnityEngine;

class LevelTerrain
{
  
	static float hitOffset = .1f;
	static RaycastHit hit;

	public static float SampleHeight(Vector3 worldPosition) 
	{
		Vector3 raycastHeigth = worldPosition;
		raycastHeigth.y += hitOffset;
		
		if (Physics.Raycast(raycastHeigth, - Vector3.up, out hit, Mathf.Infinity, 1<<10 ) ) // use layer mask
		{
			float temp = hit.distance - hitOffset;	// negative above terrain
			return worldPosition.y-temp;		
		}
		return -1;
	}	
	
	public static float SampleHeightDiff(Vector3 worldPosition) 
	{
		Vector3 raycastHeigth = worldPosition;
		raycastHeigth.y += hitOffset;
		
		if (Physics.Raycast(raycastHeigth, - Vector3.up, out hit, Mathf.Infinity, 1<<10 ) ) // use layer mask
		{
			// The result is the point's height above the hit surface. It is negative only when the
			// point is less than 0.1 below that surface.
			return  hit.distance - hitOffset;	// negative above terrain
		}
		return -1;
	}		
}
