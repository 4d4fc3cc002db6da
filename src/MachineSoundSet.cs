/*
 * Asset holding free-spins music and a spinning-sound array that starts with seven empty slots.
 */
using UnityEngine;
using System;

[Serializable]
public class MachineSoundSet : ScriptableObject {
	public AudioClip freeSpinsMusic;

	public AudioClip[] spinningSounds = new AudioClip[7];
}
