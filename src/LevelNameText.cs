using UnityEngine;
using System.Collections;

//LevelNameText requires a guiText
//Simply attach this to your GameObject to get level name

[RequireComponent(typeof(GUIText))]
public class LevelNameText : MonoBehaviour
{
private void Start()
{
    if( !guiText )
    {
        print ("FramesPerSecond needs a GUIText component!");
        enabled = false;
        return;
    }
    
    guiText.text = Application.loadedLevelName;
    
    StartCoroutine(updateSection());
}

private IEnumerator updateSection(){
    while(true){
        if (SectionManager.CurrentSection()){
            guiText.text = Application.loadedLevelName + " : " + SectionManager.CurrentSection().sectionNumber;
        }
        yield return new WaitForSeconds(1);
    }
}

}
