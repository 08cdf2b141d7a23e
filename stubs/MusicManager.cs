// Stand-in for the music player: each channel's clip and volume are kept and printed.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class MusicManager
{
	public static Dictionary<int, AudioClip> clips = new Dictionary<int, AudioClip>();
	public static Dictionary<int, float> volumes = new Dictionary<int, float>();

	public static void play(AudioClip clip, float fadeTime, int channel)
	{
		clips[channel] = clip;
		Console.WriteLine("Music " + channel + ": " + clip?.name);
	}

	public static void setVolume(float volume, int channel)
	{
		volumes[channel] = volume;
		Console.WriteLine("Music " + channel + " volume " + volume);
	}
}
