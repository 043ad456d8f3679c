/*
 * Each LateUpdate places this object at the assigned ball's position plus offset.
 */
using UnityEngine;

public class BallTarget : MonoBehaviour
	{
	
		public Transform ball;
		public Vector3 offset;
		Transform thisTransform;

		void Start ()
			{
				thisTransform = transform;
			}

		void LateUpdate ()
			{
				if (ball)
					{
						thisTransform.position = ball.position + offset;	
					}
			}


	}
