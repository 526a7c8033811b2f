/*
 * Handles main-menu buttons that open the shop, level select, daily bonus and settings windows
 * through GameWindowInterface. It passes callbacks that show or hide groups of menu objects, and
 * Awake stores the instance in the static field test.
 */
using UnityEngine;

public class TestWindow : MonoBehaviour {
	public ClickChangeSprite settingobj;//设置按钮
	public GameObject Mask;

	public  GameObject[] SettingHideOBJ;
	/// <summary>
	/// Despite the name, true activates every object in the group and false deactivates it.
	/// </summary>
	void HideSettingOBJ(bool bol)
	{
		for (var i = 0; i < SettingHideOBJ.Length; i++) {
			SettingHideOBJ[i].SetActive(bol);
		}
	}
	public GameObject[] LevelsHideOBJ;
	public void HideLevelOBJ(bool bol)
	{
		for (var i = 0; i < LevelsHideOBJ.Length; i++) {
			LevelsHideOBJ[i].SetActive(bol);
		}

	}

	public GameObject[] ShopHideOBJ;
	void HideShopOBJ(bool bol)
	{
		for (var i = 0; i < ShopHideOBJ.Length; i++) {
			ShopHideOBJ[i].SetActive(bol);
		}
	}
	public static TestWindow test;
	void Awake()
	{
		test=this;
	}
	public void OpenShop(GameObject but)
	{
		but.SetActive(false);
		
		GameWindowInterface.OpenWindow(GameWindow.Shop,false);
	}
	
	bool isOpen=false;
	public void OpenHelp()
	{
		UITween.ShowTween("SettingUI");
		// If settings is closed, this marks the settings button, hides unlockbg and opens the
		// window after 0.1 seconds; the two callbacks restore or hide the button, unlockbg and
		// SettingHideOBJ. Otherwise the window closes after the same delay.
		if(!GameWindowInterface.GetWindow(GameWindow.Setting).isActivate)
		{
			settingobj.ActivateState();
			UITween.SetTweenHide("unlockbg");
			DG.Tweening.DOVirtual.DelayedCall(0.1f,()=>{
				GameWindowInterface.OpenWindow(GameWindow.Setting,false,()=>{settingobj.NoActivateState();UITween.SetTweenTarget("unlockbg");HideSettingOBJ(true);},()=>{UITween.SetTweenHide("unlockbg");HideSettingOBJ(false);Debug.Log("关闭设置按钮");});
			});
				}
		else
		{
			DG.Tweening.DOVirtual.DelayedCall(0.1f,()=>{
				GameWindowInterface.CloseWindow(GameWindow.Setting);
			});
				}
	}
	public void OpenLevelWindow()
	{
		

		GameWindowInterface.OpenWindow(GameWindow.LevelSelect,false,()=>{HideLevelOBJ(true);},()=>{HideLevelOBJ(false);});
		// Stores the key of the garage's current car as the user's selected car.
		Main.Sington().GetUserData().nowcar=Garage.garage.GetNowCar().Key;
	}


	public void OpenDaily()
	{
		GameWindowInterface.OpenWindow(GameWindow.DailyBonus,true,()=>{Mask.SetActive(false);HideSettingOBJ(true);},()=>{Mask.SetActive(true);HideSettingOBJ(false);});
	}

	public void OpenGarage()
	{
		GameWindowInterface.CloseWindow(GameWindow.Shop);
		GameWindowInterface.CloseWindow(GameWindow.Help);

	}
}
