/*
 * Toggles sound and music and slides a settings panel in or out. Each AudioControl pairs objects
 * shown while its channel is on with objects shown while it is off. Start derives each channel's
 * state from the saved volumes, and OnSound/OnMusic flip that state, write volume 1 or 0 back to
 * PersistentAudioSettings and refresh the objects.
 */
using UnityEngine;

public class EasySetting : MonoBehaviour {
	public bool isHide;

	[System.Serializable]
	public class AudioControl
	{
		public GameObject[] On;
		public GameObject[] Off;
		/// <summary>
		/// Start only ever clears this, so false set on the component stays false even when the
		/// saved volume is nonzero.
		/// </summary>
		public bool open=true;

		public void Check()
		{
			if(open)
			{
				Open();
			}
			else
			{
				Close();
			}
		}

		public void Open()
		{
			for(int i=0;i<On.Length;i++)
			{
				On[i].SetActive(true);
			}
			for(int i=0;i<Off.Length;i++)
			{
				Off[i].SetActive(false);
			}
		}
		public void Close()
		{
			for(int i=0;i<On.Length;i++)
			{
				On[i].SetActive(false);
			}
			for(int i=0;i<Off.Length;i++)
			{
				Off[i].SetActive(true);
			}
		}
	}

	public AudioControl sound;
	public AudioControl music;

	public RectTransform buttonShowState;
	public bool isActivate;
	public void OpenSetting()
	{
		// An x scale of -1 mirrors the indicator while the panel is hidden.
		isActivate=!isActivate;
		if(isActivate)
		{
			buttonShowState.localScale=new Vector3(1,1,1);
			UITween.ShowTween("Setting");
				}
		else
		{
			UITween.HideTween("Setting");
			buttonShowState.localScale=new Vector3(-1,1,1);
		}
	}
	void Start(){
		if(PersistentAudioSettings.MixerVolume==0f){
			sound.open=false;
		}

		if(PersistentAudioSettings.MusicVolume==0f){
			music.open=false;
		}
		sound.Check();
		music.Check();
			}
	//声音
		public void OnSound()
		{
		sound.open=!sound.open;
		if(sound.open)
		{
			PersistentAudioSettings.MixerVolume = 1f;
		}
		else
		{
			PersistentAudioSettings.MixerVolume = 0f;
		}
			sound.Check();
		}
	//音乐
		public void OnMusic()
		{
		music.open=!music.open;
		if(music.open)
		{
			PersistentAudioSettings.MusicVolume = 1f;
		}
		else
		{
			PersistentAudioSettings.MusicVolume = 0f;

		}
			music.Check();

		}
}
