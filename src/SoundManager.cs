/*
 * Plays the game's audio as a singleton, using three outputs. Background music plays on Looper.
 * Short effects play through the AudioSource that RequireComponent guarantees on this object. One
 * toggleable looping effect plays on OneShotLooper. Clips are assigned in the inspector and passed
 * in by callers.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]

public class SoundManager : Singleton<SoundManager>

{
	[Header("Audio Sources"), Space(5)]
	public AudioSource Looper;
	public AudioSource OneShotLooper;

	[Header("BG Sounds"), Space(5), Space(5)]
	public AudioClip[] BGz;

	[Header("OneShot Sounds"), Space(5), Space(5)]
	public AudioClip bandageApply;
	public AudioClip bonePieceAttach;
	public AudioClip button1;
	public AudioClip button2;
	public AudioClip button3;
	public AudioClip characterAppear;
	public AudioClip cottonRub;
	public AudioClip cutter;
	public AudioClip drilling;
	public AudioClip explosive;
	public AudioClip gluGun;
	public AudioClip hairSampleMachine;
	public AudioClip hairTrimmer;
	public AudioClip injectionSound;
	public AudioClip iodineSound;
	public AudioClip itemAppear;
	public AudioClip itemMatchToBox;
	public AudioClip itemMatchToCharacterOrder;
	public AudioClip laserMachine;
	public AudioClip laserMachine2;
	public AudioClip levelComplete;
	public AudioClip levelFail;
	public AudioClip markerSound;
	public AudioClip popUpSound;
	public AudioClip skinClipper;
	public AudioClip skullDrilling;
	public AudioClip stitchingTool;
	public AudioClip towelRubbing;
	public AudioClip tubeCream;
	public AudioClip typeWriter;
	public AudioClip XrayLineSound;
	public AudioClip Particles;


	public void PlayBackGround ( int index)
	{
		// The index selects from BGz and must lie within its length. The new clip replaces
		// whatever was looping.
		Looper.clip = BGz[index];
		Looper.Play ();
	}

	public void StopBgSound()
	{
		Looper.Stop ();
	}

	public void PlayOneShots ( AudioClip toPlay )
	{
		// PlayOneShot lets effects overlap on the same source without changing its assigned clip.
		GetComponent<AudioSource> ().PlayOneShot (toPlay);
	}

	public void PlayToggleForOneShotSloop (AudioClip clips)
	{

		// Acts as a toggle. A call made while OneShotLooper is playing only stops it and ignores
		// the given clip: clip A starts, then a call with clip B stops A without starting B. A
		// null clip always stops playback.
		if (clips != null) {

			if (OneShotLooper.isPlaying) {
				OneShotLooper.Stop ();
			} else {
				OneShotLooper.clip = clips;
				OneShotLooper.Play ();
			}
		} 
		else {
			OneShotLooper.Stop ();
		}
	}






}
