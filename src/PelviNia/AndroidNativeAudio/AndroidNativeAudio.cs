// Plays short samples through one android.media.SoundPool over Unity's Java bridge. Off Android the pool is never
// made, so every call does nothing. Parameters mean what the header of ANA.cs says.

using System;
using System.Collections.Generic;
using PelviNia.AndroidNativeAudio;
using UnityEngine;

public static class AndroidNativeAudio
{
	static AndroidJavaObject soundPool;
	static readonly Dictionary<int, bool> looping = new Dictionary<int, bool>();

	/// <summary>
	/// Makes the pool that plays up to maxStreams samples at once, on the music stream (AudioManager.STREAM_MUSIC is 3).
	/// </summary>
	public static void makePool(int maxStreams)
	{
		soundPool = new AndroidJavaObject("android.media.SoundPool", maxStreams, 3, 0);
	}

	/// <summary>
	/// Loads audioFile from the app's assets onto the pool and returns its sample id; callback, when given, gets
	/// the id once the sample is loaded.
	/// </summary>
	public static int load(string audioFile, bool isLooping, Action<int> callback)
	{
		if (soundPool == null)
			return 0;
		if (callback != null)
			soundPool.Call("setOnLoadCompleteListener", new OnLoadCompleteListener(callback));
		int id = soundPool.Call<int>("load", ANAMusic.OpenAsset(audioFile), 1);
		looping[id] = isLooping;
		return id;
	}

	/// <summary>
	/// A right volume of -1 takes the left one; a loop of -1 keeps isLooping from the load.
	/// </summary>
	public static void play(int id, float leftVolume, float rightVolume, int priority, int loop, float rate)
	{
		if (soundPool == null || !looping.ContainsKey(id))
			return;
		if (loop == -1 && !looping[id])
			loop = 0;
		soundPool.Call<int>("play", id, leftVolume, rightVolume == -1 ? leftVolume : rightVolume, priority, loop, rate);
	}

	public static void unload(int id)
	{
		if (soundPool != null && looping.Remove(id))
			soundPool.Call<bool>("unload", id);
	}

	public static void releasePool()
	{
		if (soundPool == null)
			return;
		soundPool.Call("release");
		soundPool = null;
		looping.Clear();
	}
}
