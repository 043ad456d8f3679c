/*
 * Settings screen that links toggles and a slider to stored audio and input options. Start copies
 * the current values into the controls, and each Set method writes one control's state back.
 */
using UnityEngine;

public class SettingsPanel : MonoBehaviour {

public UIStateToggleBtn music;
public UIStateToggleBtn soundfx;
public UISlider calibration;
public UIStateToggleBtn jump;
public UIStateToggleBtn controls;

private void Start()
{
    if (SoundManager.GetMusic()){music.SetToggleState("MusicOn");}
        else {music.SetToggleState("MusicOff");}
    // The sound effects toggle uses the same MusicOn/MusicOff state names as the music toggle, and
    // SetSoundFX checks for those names too.
    if (SoundManager.SoundFX()){soundfx.SetToggleState("MusicOn");}
        else {soundfx.SetToggleState("MusicOff");}
    calibration.Value = InputControl.GetCalibration();
    if (InputControl.IsJumpOnRight()){jump.SetToggleState("right");}
        else {jump.SetToggleState("left");}
    if (InputControl.IsTilt()){controls.SetToggleState("tilt");}
        else {controls.SetToggleState("touch");}
}

public void SetMusic() {
    if (music.StateName == "MusicOn") { SoundManager.SetMusic(true); }
    else { SoundManager.SetMusic(false); }
}

public void SetSoundFX(){
    if (soundfx.StateName == "MusicOn") { SoundManager.SetSoundFX(true); }
    else { SoundManager.SetSoundFX(false); }
}

public void SetCalibration(){
    InputControl.SetCalibration(calibration.Value);
}

public void SetJump() {
    if (jump.StateName == "right") { InputControl.SetJumpOnRight(true); }
    else { InputControl.SetJumpOnRight(false); }
}

public void SetTilt() {
    if (controls.StateName == "tilt") { InputControl.SetTilt(true); }
    else { InputControl.SetTilt(false); }
    // Calibration is read back after the control mode switches, so the slider shows the value
    // InputControl reports afterwards.
    calibration.Value = InputControl.GetCalibration();
}

}
