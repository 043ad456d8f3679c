using UnityEngine;

public class SplineController : MonoBehaviour {
	public float Duration = 10;
	public eWrapMode WrapMode = eWrapMode.ONCE;
	public bool DrawGizmos = true;

	protected Transform[] mTransforms;
	protected SplineInterpolator mSplineInterp;

	protected void ProtectedStart() {
		mSplineInterp = (SplineInterpolator) gameObject.AddComponent(typeof(SplineInterpolator));
		mTransforms = GetTransforms();
	}

	/// <summary>
	/// The spline's nodes: the direct children, in order.
	/// </summary>
	public Transform[] GetTransforms() {
		Transform[] trans = new Transform[transform.childCount];
		for(int i = 0; i < trans.Length; i++)
			trans[i] = transform.GetChild(i);
		return trans;
	}

	/// <summary>
	/// Node i is reached at time i * Duration / (n-1).
	/// </summary>
	protected void SetupSplineInterpolator(SplineInterpolator interp, Transform[] trans) {
		Vector3[] points = new Vector3[trans.Length];
		float[] times = new float[trans.Length];
		for(int i = 0; i < trans.Length; i++) {
			points[i] = trans[i].position;
			times[i] = i * Duration / (trans.Length - 1);
		}
		interp.SetPoints(points, times);
	}
}
