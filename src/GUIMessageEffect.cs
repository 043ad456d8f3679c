/*
 * Sprite message that starts hidden. PlayAnim shows it, grows its scale from zero to one, holds,
 * then fades its alpha to zero and hides it again.
 */
using UnityEngine;
using System.Collections;

public class GUIMessageEffect : MonoBehaviour {

private Vector3 startScale = Vector3.zero;
private Vector3 endScale = new Vector3(1,1,1);
private float scaleSpeedSec = 0.75f;
private float scaleSpeed;

private float waitTime = 0.50f;

private SpriteBase sprite;
Color startColor;

public bool playOnStart;

private void Start() {
sprite = (SpriteBase)gameObject.GetComponent("SpriteBase");

startColor = sprite.color;
sprite.Hide(true);
scaleSpeed = 1 / scaleSpeedSec;

if (playOnStart == true) {
    PlayAnim();
}
}

public void PlayAnim(){
    StartCoroutine(DoPlayAnim());
}

IEnumerator DoPlayAnim() {

sprite.Hide(false);
sprite.SetColor(startColor);


// scale it up
for (float t = 0.0f; t < 1.0f; t += Time.deltaTime * scaleSpeed) {
    transform.localScale = Vector3.Lerp(startScale, endScale, t);
    yield return 0;
}

// ensure it now is set to final value
transform.localScale = endScale;

Color endColor = startColor;
endColor.a = 0.0f;

yield return new WaitForSeconds(waitTime);

// now fade it out
for(float t = 0.0f; t < 1.0f; t += Time.deltaTime * scaleSpeed) {
    sprite.SetColor( Color.Lerp(startColor, endColor, t) );
    yield return 0;
}

sprite.SetColor( endColor );

sprite.Hide(true);

}

}
