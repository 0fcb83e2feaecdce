// Plays music tracks through one android.media.MediaPlayer each, over Unity's Java bridge. A track is loaded
// from the app's assets and known by the audio session id of its player. Off Android no track is ever loaded,
// so every call with an id does nothing. Parameters mean what the header of ANA.cs says.

using System;
using System.Collections.Generic;
using PelviNia.AndroidNativeAudio;
using UnityEngine;

public static class ANAMusic
{
	static readonly Dictionary<int, AndroidMediaPlayer> players = new Dictionary<int, AndroidMediaPlayer>();
	static AndroidJavaObject assets;
	static ANAMusicBackgroundPause backgroundPause;

	/// <summary>
	/// Loads audioFile from the app's assets into a new prepared MediaPlayer and returns its audio session id.
	/// streamOnly and onlyOnePlaying apply to SoundPool files only; a MediaPlayer always streams one instance.
	/// </summary>
	public static int load(string audioFile, bool streamOnly, bool playInBackground, Action<int> callback, bool onlyOnePlaying)
	{
		if (backgroundPause == null)
			backgroundPause = new GameObject("ANAMusicBackgroundPause").AddComponent<ANAMusicBackgroundPause>();

		AndroidJavaObject mediaPlayer = new AndroidJavaObject("android.media.MediaPlayer");
		AndroidJavaObject descriptor = OpenAsset(audioFile);
		mediaPlayer.Call("setDataSource", descriptor);
		descriptor.Call("close");
		if (callback != null)
			mediaPlayer.Call("setOnCompletionListener", new OnCompletionListener(callback));
		mediaPlayer.Call("prepare");

		int id = mediaPlayer.Call<int>("getAudioSessionId");
		players[id] = new AndroidMediaPlayer(mediaPlayer, id, playInBackground);
		return id;
	}

	/// <summary>
	/// Opens a file of the app's assets as an AssetFileDescriptor.
	/// </summary>
	internal static AndroidJavaObject OpenAsset(string audioFile)
	{
		if (assets == null)
			assets = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call<AndroidJavaObject>("getAssets");
		return assets.Call<AndroidJavaObject>("openFd", audioFile);
	}

	public static void setLooping(int id, bool looping)
	{
		if (players.TryGetValue(id, out AndroidMediaPlayer player))
			player.AndroidJavaObject.Call("setLooping", looping);
	}

	/// <summary>
	/// A right volume of -1 takes the left one.
	/// </summary>
	public static void setVolume(int id, float leftVolume, float rightVolume)
	{
		if (players.TryGetValue(id, out AndroidMediaPlayer player))
			player.AndroidJavaObject.Call("setVolume", leftVolume, rightVolume == -1 ? leftVolume : rightVolume);
	}

	public static void seekTo(int id, int milliseconds)
	{
		if (players.TryGetValue(id, out AndroidMediaPlayer player))
			player.AndroidJavaObject.Call("seekTo", milliseconds);
	}

	/// <summary>
	/// Starts the track; callback, when given, runs each time it completes.
	/// </summary>
	public static void play(int id, Action<int> callback)
	{
		if (players.TryGetValue(id, out AndroidMediaPlayer player))
		{
			if (callback != null)
				player.AndroidJavaObject.Call("setOnCompletionListener", new OnCompletionListener(callback));
			player.AndroidJavaObject.Call("start");
		}
	}

	public static void pauseAll()
	{
		foreach (AndroidMediaPlayer player in players.Values)
		{
			if (player.AndroidJavaObject.Call<bool>("isPlaying"))
				player.AndroidJavaObject.Call("pause");
		}
	}

	public static void release(int id)
	{
		if (players.TryGetValue(id, out AndroidMediaPlayer player))
		{
			player.AndroidJavaObject.Call("release");
			players.Remove(id);
		}
	}

	/// <summary>
	/// Pauses the tracks that don't play in the background when the app is paused, and resumes the ones that
	/// were playing then when it comes back.
	/// </summary>
	public static void OnApplicationPause(bool isPaused)
	{
		foreach (AndroidMediaPlayer player in players.Values)
		{
			if (player.PlayInBackground)
				continue;
			if (isPaused)
			{
				player.WasPlaying = player.AndroidJavaObject.Call<bool>("isPlaying");
				if (player.WasPlaying)
					player.AndroidJavaObject.Call("pause");
				player.IsAllPaused = true;
			}
			else if (player.IsAllPaused)
			{
				if (player.WasPlaying)
					player.AndroidJavaObject.Call("start");
				player.IsAllPaused = false;
			}
		}
	}
}
