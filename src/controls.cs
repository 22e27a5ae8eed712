using UnityEngine;
using System;
using System.Diagnostics;

/// <summary>
/// The gameplay HUD: times the level from its start and shows the time on dispTime.
/// </summary>
public class controls : MonoBehaviour {

	/// <summary>
	/// Set by gameplay's Levels buttons so the next menu load opens on level selection.
	/// </summary>
	public static bool showLevelSelection = false;

	public Stopwatch stopWatch = new Stopwatch();
	public TimeSpan tsTotalTime;
	public TextMesh dispTime;// Set in inspector
	public AudioSource[] sounds;// Set in inspector

	void Start () {
		stopWatch.Start();
	}

	void Update () {
		tsTotalTime = stopWatch.Elapsed;
		dispTime.text = string.Format("{0:00}:{1:00}", (int)tsTotalTime.TotalMinutes, tsTotalTime.Seconds);
	}

	public void AllSoundOFF() {
		foreach(AudioSource sound in sounds)
		{
			if(sound.isPlaying)
				sound.Stop();
		}
	}
}
