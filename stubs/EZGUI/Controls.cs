// Stand-in for the EZ GUI kit: controls, whose tap (only with no collider or an active one) calls the input delegate and then methodToInvoke on scriptWithMethodToInvoke.
using System.Linq;
using UnityEngine;

public struct POINTER_INFO
{
	public enum INPUT_EVENT { NO_CHANGE, PRESS, RELEASE, TAP, MOVE, DRAG }
	public INPUT_EVENT evt;
}

public delegate void EZInputDelegate(ref POINTER_INFO ptr);

public interface IUIObject
{
	void SetInputDelegate(EZInputDelegate del);
}

public class AutoSpriteControlBase : SpriteBase, IUIObject
{
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
	public bool controlIsEnabled = true;
	EZInputDelegate inputDelegate;

	public void SetInputDelegate(EZInputDelegate del) { inputDelegate = del; }
	public virtual void OnInput(ref POINTER_INFO ptr)
	{
		if (!controlIsEnabled || !gameObject.activeInHierarchy || (collider && !collider.active)) return;
		if (inputDelegate != null) inputDelegate(ref ptr);
		if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP) return;
		Tapped();
		if (scriptWithMethodToInvoke) Engine.Call(scriptWithMethodToInvoke, methodToInvoke);
	}
	// Host: the player taps the control.
	public void Tap() { POINTER_INFO p = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.TAP }; OnInput(ref p); }
	protected virtual void Tapped() { }
}

public class UIButton : AutoSpriteControlBase { }

// Setting Value true clears the other buttons of its group: its siblings under one parent.
public class UIRadioBtn : AutoSpriteControlBase
{
	bool value;
	public bool Value
	{
		get { return value; }
		set
		{
			this.value = value;
			if (value && transform.parent)
				foreach (UIRadioBtn r in transform.parent.GetComponentsInChildren<UIRadioBtn>(true).Where(r => r != this && r.transform.parent == transform.parent)) r.value = false;
		}
	}
	protected override void Tapped() { Value = true; }
}

// A tap moves to the next state.
public class UIStateToggleBtn : AutoSpriteControlBase
{
	public string[] states = new string[0];
	int state;
	public string StateName { get { return states[state]; } }
	public void SetToggleState(string name) { state = System.Array.IndexOf(states, name); }
	protected override void Tapped() { state = (state + 1) % states.Length; }
}

public class UISlider : AutoSpriteControlBase
{
	public float Value;
}

public class UIPanel : MonoBehaviour { }

// Brings in one of its child panels by name, showing it and dismissing the one shown before.
public class UIPanelManager : MonoBehaviour
{
	public enum MENU_DIRECTION { Auto, Forwards, Backwards }
	public UIPanel defaultPanel;
	UIPanel current;

	void Start() { if (defaultPanel) Show(defaultPanel); }
	public void BringIn(string panelName) { Show(GetComponentsInChildren<UIPanel>(true).First(p => p.gameObject.name == panelName)); }
	public void Dismiss() { Dismiss(MENU_DIRECTION.Backwards); }
	public void Dismiss(MENU_DIRECTION direction)
	{
		if (current) current.gameObject.SetActiveRecursively(false);
		current = null;
	}
	void Show(UIPanel panel)
	{
		Dismiss();
		current = panel;
		panel.gameObject.SetActiveRecursively(true);
	}
}
