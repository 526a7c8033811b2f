/*
 * Drives one day slot of a daily bonus panel, switching its background sprite, check mark, day
 * marker and coin labels between unclaimed, claimed and fully claimed looks. Awake builds a
 * private AudioSource and fills the coin labels. ShowAnimate marks the slot as today, which
 * changes how GetALLHas draws it, so it must run first for today's slot. PlayGetCoins adds coins
 * to the shared user money, spawns an animated copy of the coin label, plays the sound, switches
 * to the NotADHas look and asks the DailyBonusCtrl to refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class DayItem : SDKComponent
{
		public Text day;
		public Image dayImage ;
		public Image image;
		public Image toDay;
		public Text money;
		public Image hasImage;
		public Text exterMoney;
		public int coins = 0;

		public string moneyHeadStr = "+ ";

		public bool hideMoney = false;

		public Animator showAnimator;

		public Color todayColor = Color.white;
		public Color todayMoneyColor = Color.white;
		public AudioClip sound;
		AudioSource getCoinsAudio;

		public Sprite notGetBgSprite;
		public Sprite hasGetBgSprite;

		public DailyBonusCtrl dailyManage;

		private bool isToDay = false;

		void Awake(){
				// The AudioSource exists only after Awake, so PlaySound before Awake would find
				// getCoinsAudio null.
				getCoinsAudio = this.gameObject.AddComponent<AudioSource> ();
				getCoinsAudio.clip = sound;
				getCoinsAudio.loop = false;
				getCoinsAudio.playOnAwake = false;
				showAnimator = this.GetComponent<Animator> ();
				// With moneyHeadStr "+ " and coins 50 this reads "+ 50"; hideMoney overrides it
				// with a placeholder, and exterMoney copies whichever text results.
				money.text = moneyHeadStr + coins;
				if (this.hideMoney)
						money.text = "+ ???";
				exterMoney.text = money.text;
		}

		public void NotHas(){
				image.sprite = notGetBgSprite;
				image.SetNativeSize ();
				hasImage.enabled = false;

				exterMoney.gameObject.SetActive (true);
		}

		public void NotADHas(){
				exterMoney.gameObject.SetActive (false);
				dayImage.enabled = false;
				image.sprite = hasGetBgSprite;
				image.SetNativeSize ();
				hasImage.enabled = false;
		}
	
		public void GetALLHas(){
				// isToDay is only set by ShowAnimate, so today's slot shows the today marker only
				// if ShowAnimate ran earlier.
				if (isToDay) {
						toDay.enabled = true;
						dayImage.enabled = false;
				} else {
						dayImage.enabled = true;
				}
				exterMoney.gameObject.SetActive (false);
				image.sprite = notGetBgSprite;
				image.SetNativeSize ();
				hasImage.enabled = true;	
				// The amount label is emptied, so a later PlayGetCoins must rewrite it.
				money.text = string.Empty;
		}

		public void ShowAnimate(){
				toDay.enabled = true;
				dayImage.enabled = false;
				isToDay = true;
				Debug.Log ("显示今天" + this.gameObject.name + "状态:" + toDay.enabled);
				toDay.enabled = true;
		}

		private GameObject copyMoneyText;

		public void PlayGetCoins(){
				dailyManage.CanWatchAD ();
				day.color = todayColor;
				money.color = todayMoneyColor;
				// Coins are added here, so each call credits them again.
				Main.Sington ().GetUserData ().money += coins;
				// Rewrites the label with the real amount, replacing any hidden placeholder.
				money.text = this.moneyHeadStr + coins;
				// The clone sits beside the original at the same anchored position and unit scale,
				// and its UITween components are started so the copy animates while the original
				// stays.
				copyMoneyText = GameObject.Instantiate (money.gameObject);
				copyMoneyText.transform.parent = money.transform.parent;
				copyMoneyText.GetComponent<RectTransform> ().anchoredPosition = money.GetComponent<RectTransform> ().anchoredPosition;
				copyMoneyText.transform.localScale = Vector3.one;
				UITween[] tws = copyMoneyText.GetComponents<UITween> ();
				for (int i = 0; i < tws.Length; i++) {
						tws [i].SetShow ();
						tws [i].Show ();
				}
				hasImage.enabled = true;
				PlaySound ();
				NotADHas ();
				dailyManage.FreashInfo ();
		}

		[ContextMenu("SetToHasGet")]
		public void SetToHasGet(){
				GetALLHas ();
		}

		[ContextMenu("SetToNoGet")]
		public void SetToNoGet(){
				NotHas ();
		}

		public void PlaySound(){
				getCoinsAudio.Play ();
		}
		
}
