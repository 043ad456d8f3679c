/*
 * Spreads itemCount copies of prefab evenly by arc length along the spline built from this
 * controller's transforms, then removes itself. Arc length is found by summing chord lengths
 * between sampled Hermite points, and FindPosition converts a distance back into a point. In play,
 * items go under a new "Coin Parent" object and are turned to face back along the spline. In the
 * editor, the gizmo draws the curve and spheres at the placement points.
 */
using UnityEngine;

public class SplineDistribute : SplineController {
	public GameObject prefab;
	public float yFacingRotate;
	public int itemCount = 5;
	public bool placeOnTerrain = true;
	float terrainHeight = .5f;
	
	public Color gizmoColor = Color.yellow;
	/// <summary>
	/// Number of segments used to measure the curve, so 257 points are evaluated from time 0 to
	/// Duration.
	/// </summary>
	private int iterateCount = 256;
	
	void OnDrawGizmos() {
		if(!DrawGizmos)
			return;
		Transform[] transforms = GetTransforms();
		if (transforms == null) 
			return;
		if (transforms.Length < 2) 
			return;
		
		// A temporary object holds the interpolator for this draw and is destroyed at the end of
		// the method.
		GameObject go = new GameObject();
		SplineInterpolator interp = (SplineInterpolator) go.AddComponent(typeof(SplineInterpolator));
		SetupSplineInterpolator(interp, transforms);
		interp.StartInterpolation(null, false, WrapMode);
		
		Vector3 prevPoint = transforms[0].position;
		for(int ii = 1; ii <= 100; ii++) {
			float currTime = ii * Duration / 100;
			Vector3 currPoint = interp.GetHermiteAtTime(currTime);
			// Longer steps between samples draw redder lines; from 0.5 units the red channel
			// reaches 1 or more.
			float dist = (currPoint-prevPoint).magnitude * 2;
			Gizmos.color = new Color(dist, 0, 0, 1);
			Gizmos.DrawLine(prevPoint, currPoint);
			prevPoint = currPoint;
		}
		
		if(itemCount > 0) {
			float distanceTotal = 0;
			Vector3 currPos = new Vector3(0, 0, 0);
			for(int ii = 0; ii <= iterateCount; ii++) {
				float currTime = ii * Duration / iterateCount;
				
				if(ii == 0) {
					currPos = interp.GetHermiteAtTime(currTime);
				}
				else {
					Vector3 newPos = interp.GetHermiteAtTime(currTime);
					distanceTotal += Vector3.Distance(currPos, newPos);
					currPos = newPos;
				}
			}
			// now we have the total distance - so devide it
			float pieceDist = itemCount > 1 ? distanceTotal/(itemCount-1) : 0;
			
			for(int ii = 0; ii <= itemCount; ii++) {
				Gizmos.color = gizmoColor;
				Gizmos.DrawSphere(FindPosition(interp, Duration, ii*pieceDist), 0.25f);
			}
		}
		
		DestroyImmediate(go);
	}
	
	void Start () {
		//add item object to spline and fire it in
		Transform[] transforms = GetTransforms();
		
		GameObject spawnParent = new GameObject("Coin Parent");
		// The parent is a sibling of this object, so the spawned items survive when this object
		// destroys itself at the end of Start.
		spawnParent.transform.parent = transform.parent;
		
		if (transforms == null) 
			return;
		if (transforms.Length < 2) 
			return;
		
		GameObject go = new GameObject();
		SplineInterpolator interp = (SplineInterpolator) go.AddComponent(typeof(SplineInterpolator));
		SetupSplineInterpolator(interp, transforms);
		interp.StartInterpolation(null, false, WrapMode);
		
		if(itemCount > 0) {
			float distanceTotal = 0;
			Vector3 currPos = new Vector3(0, 0, 0);
			for(int ii = 0; ii <= iterateCount; ii++) {
				float currTime = ii * Duration / iterateCount;
				
				if(ii == 0) {
					currPos = interp.GetHermiteAtTime(currTime);
				}
				else {
					Vector3 newPos = interp.GetHermiteAtTime(currTime);
					distanceTotal += Vector3.Distance(currPos, newPos);
					currPos = newPos;
				}
			}
			// now we have the total distance - so devide it
			float pieceDist = itemCount > 1 ? distanceTotal/(itemCount-1) : 0;
			
			// The gaps are length divided by itemCount-1, so the first item sits at the start and
			// the last at the end: length 20 with 5 items gives spacing 5 at 0, 5, 10, 15, 20. A
			// single item gets spacing 0 and sits at the start.
			GameObject prevItem = null;
			for(int ii = 0; ii < itemCount; ii++) {
				GameObject item = (GameObject) Instantiate(prefab, FindPosition(interp, Duration, ii*pieceDist), Quaternion.identity);
				
				if(placeOnTerrain) {
					Vector3 pos = item.transform.position;
					// Items are lifted to half a unit above the sampled terrain height.
					pos.y = LevelTerrain.SampleHeight(item.transform.position) + terrainHeight;
					item.transform.position = pos;
				}
				
				//place spawned item as child of the spawn parent
				item.transform.parent = spawnParent.transform;
				
				if(prevItem) {
					// Each earlier item looks at the next one and turns 180 degrees plus
					// yFacingRotate, so it faces back toward the start.
					prevItem.transform.LookAt(item.transform);
					prevItem.transform.Rotate(0, 180 + yFacingRotate, 0);
				}
				
				// The last item has no successor, so it looks at its predecessor instead; a lone
				// item is only rotated by yFacingRotate.
				if(ii == itemCount - 1) {
					if(prevItem) {
						item.transform.LookAt(prevItem.transform);
					}
					item.transform.Rotate(0, yFacingRotate, 0);
				}
				prevItem = item;
			}
		}
		DestroyImmediate(go);
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Walks the same samples as the length pass and returns the start of the first segment whose
	/// running total exceeds dist. A dist at or beyond the total, as for the last item, never
	/// exceeds it and falls through to the final sample.
	/// </summary>
	Vector3 FindPosition(SplineInterpolator interp, float duration, float dist) {
		float distanceTotal = 0;
		Vector3 currPos = new Vector3(0, 0, 0);
		for(int ii = 0; ii <= iterateCount; ii++) {
			float currTime = ii * duration / iterateCount;
			
			if(ii == 0) {
				currPos = interp.GetHermiteAtTime(currTime);
			}
			else {
				Vector3 newPos = interp.GetHermiteAtTime(currTime);
				distanceTotal += Vector3.Distance(currPos, newPos);
				if(distanceTotal > dist) {
					return currPos;
				}
				currPos = newPos;
			}
		}
		
		return currPos;
	}
}
