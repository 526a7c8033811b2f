/*
 * Drives the in-game HUD for CarParkGameRule. Every frame it writes the rule's time as mm:ss, and
 * it opens or closes the pause, win and fail panels through UITween. FreashCtrl enables the single
 * control scheme picked by the "CtrlType" pref. The win figures arrive already computed from the
 * rule's ShowWinUI.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CarParkUICtrl : MonoBehaviour {
    public CarParkGameRule gameRule;
	public Text gameTimeText;
	public Text goodText;
	public Text infoText;
	public GameObject pause;
	public GameObject win;
	public GameObject fail;
	public Text starBonue;
	public Text timeBonus;
	public Text totalBonus;
	public Text starInfo;
	public Text timeInfo;
    public Text bestTime;

    public GameObject blackmask;


    public bool isShowFail;


    public GameObject[] ctrls;

    public int nowGameGetMoney;

    // Use this for initialization
    void Start()
    {
        // The black mask is destroyed half a second after the scene starts.
        Destroy(blackmask, 0.5f);

        FreashCtrl();
    }

    public void OpenPause() {
		pause.SetActive (true);
		UITween.ShowTween ("Pause");
	}

    public void SetPause()
    {
        CarParkGameRule.Instance.isPause = !CarParkGameRule.Instance.isPause;
    }

	public void ClosePause() {
        FreashCtrl();
        UITween.HideTween("Pause");
        // The hide tween starts first, and the panel is deactivated and isPause cleared 0.51 s
        // later.
        DOVirtual.DelayedCall(0.51f, () =>
        {
            pause.SetActive(false);
            CarParkGameRule.Instance.isPause = false;
        });
    }


	public void OpenFail() {
		// isShowFail lets repeated failure paths open the panel only once.
		if (!isShowFail) {
			fail.SetActive (true);
			UITween.ShowTween ("Fail");
			isShowFail = true;
		}
	}

    public void FreashCtrl()
    {
        for (int i = 0; i < ctrls.Length; i++)
        {
            ctrls[i].SetActive(false);
        }
        // The pref value must be a valid index into ctrls.
        ctrls[PlayerPrefs.GetInt("CtrlType", 0)].SetActive(true);
    }

	public void OpenWin() {
		win.SetActive (true);
		UITween.ShowTween ("win");
	}

	/// <summary>
	/// Truncates to whole minutes and seconds. For example, 125.7 gives min 2 and sot 5, so
	/// "02:05". A slightly negative value such as -0.3 truncates to "00:00".
	/// </summary>
	public string GetTimeString(float mtime) {
		int min = (int)(mtime / 60.0f);

		int sot = (int)(mtime - min * 60);

		return min.ToString ("00") + ":" + sot.ToString ("00");

	}


	public void SetWinInfo(int starB, int timeB, string starsinfoB , string timeinfoB) {
        starBonue.text = string.Empty + starB;
        timeBonus.text = string.Empty + timeB;
        // Only the time bonus is stored here. The total shown below adds the star bonus.
        nowGameGetMoney = timeB;
        totalBonus.text = string.Empty + (starB + timeB);
        starInfo.text = starsinfoB;
        timeInfo.text = timeinfoB;

	}


    void Update()
    {
        FreashTime();
    }


    public void ShowInfo(string info) {
		infoText.text = info;
        overInfo.text = info;
		UITween.ShowTween ("ShowInfo");
	}
    public Text overInfo;

	public void FreashGoodData (string info) {
		goodText.text = info;
	}

    private void FreashTime()
    {
        int min = (int)(gameRule.time / 60.0f);

        int sot = (int)(gameRule.time - min * 60);

        gameTimeText.text = min.ToString("00") + ":" + sot.ToString("00");
    }
}
