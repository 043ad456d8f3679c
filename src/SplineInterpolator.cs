using UnityEngine;

public class SplineInterpolator : MonoBehaviour {
	Vector3[] mPoints;
	float[] mTimes;

	eWrapMode mWrapMode = eWrapMode.ONCE;

	/// <summary>
	/// Replaces the nodes: positions and the time each is reached, rising.
	/// </summary>
	public void SetPoints(Vector3[] points, float[] times) {
		mPoints = points;
		mTimes = times;
	}

	public void StartInterpolation(OnEndCallback endCallback, bool bRotations, eWrapMode mode) {
		mWrapMode = mode;
	}

	/// <summary>
	/// Cubic Hermite curve through the nodes with Catmull-Rom tangents (one-sided at the ends),
	/// so equally spaced collinear nodes give an evenly parameterised straight line.
	/// </summary>
	public Vector3 GetHermiteAtTime(float t) {
		int n = mPoints.Length;
		float last = mTimes[n - 1];
		if(mWrapMode == eWrapMode.LOOP)
			t = t % last;
		else
			t = Mathf.Clamp(t, 0, last);

		int i = 0;
		while(i < n - 2 && t >= mTimes[i + 1])
			i++;

		float s = (t - mTimes[i]) / (mTimes[i + 1] - mTimes[i]);
		float s2 = s * s;
		float s3 = s2 * s;

		return mPoints[i] * (2 * s3 - 3 * s2 + 1) + Tangent(i) * (s3 - 2 * s2 + s)
			+ mPoints[i + 1] * (-2 * s3 + 3 * s2) + Tangent(i + 1) * (s3 - s2);
	}

	Vector3 Tangent(int i) {
		int n = mPoints.Length;
		if(i == 0)
			return mPoints[1] - mPoints[0];
		if(i == n - 1)
			return mPoints[n - 1] - mPoints[n - 2];
		return (mPoints[i + 1] - mPoints[i - 1]) / 2;
	}
}
