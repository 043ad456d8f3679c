/*
 * Frame-by-frame animation done by switching which mesh object is active. Start shows only the
 * first mesh. PlayAnim steps forward through the meshes, pauses half a second, then steps back to
 * the first, and IsAnimPlaying stays true until it ends.
 */
using UnityEngine;
using System.Collections; 

public class PandaParty : GameOverSpecialObject {

public GameObject[] animationMesh;

private float frameTime = 0.035714287f;
private bool isAnimPlaying;

private void Start(){
    isAnimPlaying = false;

    for (int i = 0; i < animationMesh.Length; i++){
        animationMesh[i].gameObject.active = false;
    }

    // This index access, and the ones below, need at least two meshes in the array.
    animationMesh[0].gameObject.active = true;
}

public override void PlayAnim() {
    isAnimPlaying = true;
    StartCoroutine(DoStartAnimation());
}

public override bool IsAnimPlaying(){
    return isAnimPlaying;
}

private IEnumerator DoStartAnimation(){
isAnimPlaying = true;

yield return new WaitForSeconds(frameTime);

SoundManager.PlaySoundFX(gameObject);

for (int i = 1; i < animationMesh.Length; i++){
    animationMesh[i-1].gameObject.active = false;
	animationMesh[i].gameObject.active = true;
	yield return new WaitForSeconds(frameTime);
}

yield return new WaitForSeconds(0.5f);

// The reverse pass starts at the second-to-last mesh because the forward pass left the last one
// active.
for (int i = animationMesh.Length - 2; i >= 0; i--){
   animationMesh[i+1].gameObject.active = false;
   animationMesh[i].gameObject.active = true;
    yield return new WaitForSeconds(frameTime);
}

animationMesh[1].gameObject.active = false;
animationMesh[0].gameObject.active = true;

isAnimPlaying = false;
}

}
