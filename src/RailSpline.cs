/*
 * Makes the spline a rail the ball rides at ten units per second. SetupRail samples the curve into
 * a cumulative distance table and rescales Duration to match. FindPositionInSpline uses that table
 * to turn the ball's position into a rail time.
 */
using UnityEngine;

public class RailSpline : SplineController {
	public RailEnter railEnter;
	
	private float railSpeed = 10;
	private float railDistance;
	
	float[] pointDist;
	Vector3[] pointPos;
	
	public Transform bumpOffDirection;
	
	/// <summary>
	/// SetupSpline must run first because SetupRail samples mSplineInterp, and SetupRail then
	/// rebuilds the interpolator with the new Duration.
	/// </summary>
	void Start() {
		ProtectedStart();
		SetupSpline();
		SetupRail();
	}
	
	public void SetupRail() {
		railDistance=0;
		Vector3 prevPos = new Vector3(0,0,0);
		
		pointDist = new float[mTransforms.Length+1];
		pointPos = new Vector3[mTransforms.Length+1];
		
		for (int i = 0; i <= mTransforms.Length; i++) {
			// With 4 transforms this samples t at 0, D/4, D/2, 3D/4 and D, which gives five table
			// entries.
			float t = i * Duration / mTransforms.Length;
			if ( i== 0) {
				prevPos = mSplineInterp.GetHermiteAtTime(t);
			}
			else {

				Vector3 currPos = mSplineInterp.GetHermiteAtTime(t);
				railDistance += Vector3.Distance(prevPos, currPos);
				prevPos = currPos;
			}
			
			pointDist[i] = railDistance;
			pointPos[i] = prevPos;	
		}
		
		// A 50-unit rail at speed 10 gets a Duration of 5 seconds.
		Duration = railDistance / railSpeed;
		SetupSpline();
	}
	
	void SetupSpline() {
		if (mTransforms.Length > 0) {
            SetupSplineInterpolator(mSplineInterp, mTransforms);
            mSplineInterp.StartInterpolation(null, true, WrapMode);
        }
    }
	
	public Vector3 GetPosition(float railTime) {
		return mSplineInterp.GetHermiteAtTime(railTime);
	}

	public bool RailEnded(float railTime) {
		// Reaching the end also blocks rail entry for 1.5 seconds through RailEnter.
		if(railTime >= Duration) {
			railEnter.ExitRail();
			return true;
		}
		
		return false;
	}
	
	public float FindPositionInSpline()
	{
        Transform[] the_transforms = GetTransforms();

        if (the_transforms == null)
        {
            return 0;
        }
        else if (the_transforms.Length < 2)
        {
            return 0;
        }
        
		float dist = 100000000;
		int closest = 0;
		float dist2 = 100000000;
		int next = 1;

		Vector3 ballPos = BowlingBall.instance.transform.position;
		// This finds the nearest and second-nearest samples by squared distance.
		for(int i = 0; i < pointPos.Length; i++) {
			float calcDist = (ballPos - pointPos[i]).sqrMagnitude;
			
			if(calcDist < dist) {
				dist2 = dist;
				next = closest;
				dist = calcDist;
				closest = i; 
			} else if(calcDist < dist2) {
				dist2 = calcDist;
				next = i;
			}
		}
		
		float computedDist = pointDist[closest];
		
		// The earlier sample along the rail is the base, and the straight-line gap from it to the
		// ball is added. For example, base 20 plus a gap of 4 on a 50-unit rail with Duration 5
		// gives 24/50*5 = 2.4.
		if( pointDist[closest] > pointDist[next] ) {
			float addDist = Vector3.Distance(ballPos, pointPos[next]);
			computedDist = pointDist[next] + addDist;
		} else {
			float addDist = Vector3.Distance(ballPos, pointPos[closest]);
			computedDist = pointDist[closest] + addDist;	
		}
		
		return computedDist/railDistance*Duration;
	}
}
