/*
 * Plays the show or hide animation first and runs the base window logic only when it finishes.
 */
using UnityEngine;

public class SettingWindow : GameWindowInterface {
	public UITween anim;
	public override void OpenWindow ()
	{
		anim.OnOver.RemoveAllListeners(); ;
		anim.OnOver.AddListener(base.OpenWindow);
		anim.Show();
	}

	public override void CloseWindow ()
	{
		if(!isActivate)return;
		// Cleared before the hide animation, so repeat calls while it plays return early.
		isActivate=false;
	anim.OnOver.RemoveAllListeners(); ;//移除事件
	anim.OnOver.AddListener(base.CloseWindow);
	anim.Hide();
	}

	void Start () {
	}

	void Update () {
	}
}
