/*
 * Sets the attached sprite to the screen's pixel width and height, each scaled by its multiplier,
 * once at Start.
 */
using UnityEngine;

public class ResizeSpriteToScreen : MonoBehaviour {

private Sprite sprite;

public float multWidth = 1.0f;
public float multHeight = 1.0f;

// Use this for initialization
private void Start () {
sprite = (Sprite)gameObject.GetComponent("Sprite");
    sprite.SetSize(Screen.width * multWidth, Screen.height * multHeight);
}

}
