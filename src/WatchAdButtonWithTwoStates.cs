/*
 * Toggles two objects by whether a reward ad is ready, polled every frame. A click either requests
 * the ad or raises onNoAvailable, and OnRewardAdCompleted raises OnReward.
 */
using System;
using UnityEngine;
using UnityEngine.Events;


public class WatchAdButtonWithTwoStates : SDKComponent
{
		[Serializable]
		public class WatchAdButton:UnityEvent{}

		public bool adStateFlag = false;

		/// <summary>
		/// Last state applied to the objects; Update compares against it so SetAdState runs only on
		/// a change.
		/// </summary>
		public bool preAdStateFalg = true; 

		public GameObject availableObject;

		public GameObject noAvailableObject;


		public WatchAdButton onNoAvailable = new WatchAdButton();
		public WatchAdButton OnReward = new WatchAdButton();

		private void Awake(){
				// Applies the serialized adStateFlag once before Update starts polling.
				SetAdState ();
		}

		private void Update(){
				adStateFlag = SDKManager.Instance ().IsRewardAdReady ();
				if (preAdStateFalg != adStateFlag) {
						SetAdState ();
				}
		}
		[ContextMenu("SetAdState")]
		public void SetAdState(){
				if (availableObject != null) {
						availableObject.gameObject.SetActive (adStateFlag);
				}

				if (noAvailableObject != null) {
						noAvailableObject.gameObject.SetActive (!adStateFlag);
				}

				this.preAdStateFalg = this.adStateFlag;
		}

		public void OnClickWatchVideo(){
				if (adStateFlag) {
						// Passes this component, whose OnRewardAdCompleted override raises
						// OnReward.
						SDKManager.Instance ().WatchRewardAd (this);
				} else {
					if (onNoAvailable != null) {
							onNoAvailable.Invoke ();
					}
				}
		}

		public void NoAdsAvailable(){
				// Shows the noAdsAvailable message in an info window on this object.
				InfoWindowsCtrl.AddInfo (this.gameObject, 
			WatchAdToUnlockItem.noAdsAvailable, string.Empty, true, string.Empty, string.Empty);
		}

		public override void OnRewardAdCompleted ()
		{
				if (OnReward != null) {
						OnReward.Invoke ();
				}
		}


}
