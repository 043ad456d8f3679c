using UnityEngine; 


//FrameRateCounter requires a guiText
//Simply attach this to your GameObject and it will show the current number of frames per second

public delegate void OnEndCallback();

public enum eOrientationMode {NODE, TANGENT}
public enum eWrapMode {ONCE, LOOP}
public enum eEndPointsMode {AUTO, AUTOCLOSED, EXPLICIT}

[RequireComponent(typeof(GUIText))]
public class FrameRateCounter : MonoBehaviour
{
private float updateInterval = 0.5f;

private float accum = 0;
private int frames = 0;
private float timeleft;

private void Start()
{
if( !guiText )
{
    print ("FramesPerSecond needs a GUIText component!");
    enabled = false;
    return;
}
timeleft = updateInterval;
}

private void Update()
{
timeleft -= Time.deltaTime;
accum += Time.timeScale/Time.deltaTime;
++frames;

// Interval ended - update GUI text and start new interval
if( timeleft <= 0.0 )
{
    // display two fractional digits (f2 format)
    guiText.text = string.Empty + (accum/frames).ToString("f2");
    timeleft = updateInterval;
    accum = 0;
    frames = 0;
}
}

}
