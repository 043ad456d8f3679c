/*
 * End-of-level character that plays its sound effect and the "Take 0" clip on the linked object,
 * and counts as playing while that animation runs.
 */
using UnityEngine;

public class WildWestEndLevelCharacter : GameOverSpecialObject {

public GameObject animatedObject;

private void Start(){

 }

public override void PlayAnim() {
    SoundManager.PlaySoundFX(gameObject);
    animatedObject.animation.Play("Take 0");
}

public override bool IsAnimPlaying(){
    return animatedObject.animation.isPlaying;
}

}
