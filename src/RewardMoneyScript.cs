/*
 * Credits coins to the player and shows the gain. The level-end bonus adds the round's earnings
 * again to two animated counters before crediting them.
 */
using UnityEngine;
using UnityEngine.UI;
public class RewardMoneyScript : MonoBehaviour {
	public Text showMoney;//显示现在要增加的金币
	public Text Extratext;//额外多获取
	public TextChangeAnimation Oextrat;//第一个大钥匙
	public TextChangeAnimation Oextrat2;
	public TextChangeAnimation Totaltext;//总共获得金币

	//增加金币
	public void RewardMoney(int num)
	{
		MasterAudio.PlaySound("Buy");
		Main.Sington().GetUserData().money+=num;
		if(showMoney)
		{
			showMoney.text="+"+num.ToString();
			showMoney.gameObject.SetActive(true);
			UITween[] tween=showMoney.GetComponents<UITween>();
			for(int i=0;i<tween.Length;i++)
			{
			// SetShow runs first and Show follows 0.1 seconds later, restarting each tween on the
			// text.
			tween[i].SetShow();
			DG.Tweening.DOVirtual.DelayedCall(0.1f,tween[i].Show);
			}
		}
	}

	//奖励倍数
	public void LevelRewardMultiply()
	{
		int num=CarParkGameRule.Instance.uiCtrl.nowGameGetMoney*1;
		// The bonus equals this round's earnings: if 50 were earned and Totaltext shows 120, it
		// animates to 170.
		int targetnum=Oextrat.GetNume()+num;
		Oextrat.ChangeNum(targetnum);
		Debug.Log("额外奖励1："+targetnum);
		
		targetnum=Totaltext.GetNume()+num;
		Totaltext.ChangeNum(targetnum);
		Debug.Log("额外奖励2："+targetnum);

		RewardMoney(num);
		// Scaling to zero hides this object once the bonus is paid.
		this.gameObject.transform.localScale=Vector3.zero;
	}
}
