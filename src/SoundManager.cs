/*
 * Plays sound effects and records and replays microphone audio. Start collects the AudioSources
 * already on the object before adding two more, so audioArray indices refer only to those earlier
 * sources. The first added source plays recordings and arbitrary clips; the second plays entries
 * of soundClipArray.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	private AudioSource[] audioArray;
	private AudioSource recordAudioSource;
	private AudioSource audioSource;
	private AudioClip recordClip;
	public AudioClip[] soundClipArray;
	public static SoundManager Instance;
	private int preAudioSourceIndex = -1;
	// Use this for initialization
	void Start () {
		audioArray = GetComponents<AudioSource> ();
		recordAudioSource = gameObject.AddComponent<AudioSource> ();
        recordAudioSource.rolloffMode = AudioRolloffMode.Linear;

        audioSource = gameObject.AddComponent<AudioSource> ();
        audioSource.rolloffMode = AudioRolloffMode.Linear;
        Instance = this;
	}

	/// <summary>
	/// 播放几声点击音节
	/// </summary>
	public void PlayPickAudio(){
		// The integer Random.Range excludes 4, so one of sources 0–3 is drawn. It is redrawn until
		// it differs from the previous pick, so no sound repeats twice in a row.
		int index = Random.Range (0, 4);
		while (index == preAudioSourceIndex) {
			index = Random.Range (0, 4);
		}
		preAudioSourceIndex = index;
		audioArray[index].Play ();
	}

	public void PlayLionAudio(){
		audioArray[5].Play ();
	}

    /// <summary>
    /// 播放点亮图标的声音
    /// </summary>
    public void PlayAppearAudio()
    {
        audioArray[4].Play();
    }

	/// <summary>
	/// 开始录制声音
	/// </summary>
	public void BeginRecordAudioClip(){
		string[] devices = Microphone.devices;
		if (devices.Length == 0) {
			Debug.LogError ("Microphone.devices is null");
		}
		foreach (var device in Microphone.devices)
		{
			Debug.Log("device name = " + device);
		}
		if (devices.Length == 0) {
			Debug.LogError ("no mic device");
		}
		// A null device means the default microphone; it records a non-looping 10-second clip at
		// 8000 Hz. The call is made even when no device was listed.
		recordClip = Microphone.Start(null, false, 10, 8000);
	}

	/// <summary>
	/// 结束录制声音
	/// </summary>
	public void StopRecordAudioClip(){
		Microphone.End (null);
	}

	/// <summary>
	/// 播放录制的声音
	/// </summary>
	public void PlayRecordAudioClip(){
		// Plays whatever recordClip holds from the latest BeginRecordAudioClip call.
		recordAudioSource.clip = recordClip;
		recordAudioSource.Play ();
	}

	public void PlayAudioClip(AudioClip clip){
		// This shares recordAudioSource with recorded playback, so starting a clip here cuts off a
		// recording that is still playing.
		recordAudioSource.clip = clip;
		recordAudioSource.Play ();
	}

	public void PlaySoundWithID(int id){
		audioSource.clip = soundClipArray [id];
		audioSource.Play ();
	}

	// Update is called once per frame
	void Update () {
	
	}
}
