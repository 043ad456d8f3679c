/*
 * Leaf effect that follows the bowling ball's position every LateUpdate and destroys its own
 * object 1.5 seconds after Start.
 */
using UnityEngine;
using System.Collections;

public class BambooLeaves : MonoBehaviour {

private Transform thisTransform;

private void Start(){
    thisTransform = transform;
    StartCoroutine(LifeTimer());
}

private IEnumerator LifeTimer(){
    yield return new WaitForSeconds(1.5f);
    Destroy(gameObject);
}

private void LateUpdate(){
    thisTransform.position = BowlingBall.instance.transform.position;
}

}
