// ANA Programmers Documentation
// -----------------------------
//
// 1) Create a method that has no parameters and returns void. This will be the script the audio resumes to after it is stopped or completed
//	var successPlayScript = function() {  print("successPlayScript");  }
//
// 2) Load the audio file. The file must be in a Resources folder. This will return an
//    id that is used in any method that uses the audio file.
// 	To load an mp3 file: var mpThree = ANAMusic.load("DviolinSonataK306", true, false, successPlayScript);
// 	To load an ogg file: var mpThreeOgg = ANAMusic.load("beowolfOGG2", true, false, successPlayScript);
// 	To start loading an mp3 file in the background: var mpThree = AndroidNativeAudio.backgroundLoad("DviolinSonataK306", false, false, successPlayScript);
// 	To start loading an ogg file in the background: var mpThreeOgg = AndroidNativeAudio.backgroundLoad("beowolfOGG2", true, false, successPlayScript);
// 		1) The name of the file without the extension
// 		2) bool streamOnly - true if the file only gets loaded with the stream (mp3), false if it is loaded onto the Android SoundPool (ogg or wav)
// 		3) bool playInBackground - true if this file plays in the background even when the game is paused
// 		4) method to run when playing the music has completed <- see step 1) for an example
// 								  if the audio is set to loop then this method is ran every time the audio completes
// 								  if the audio is set to stream only (see #2) and only plays once this method will run
// 		5) bool onlyOnePlaying - true if this audio can only play one instance at once (this only applies to audio loaded onto the Android SoundPool (ogg or wav))
/*
IMPORTANT
You can only use the methods AndroidNativeAudio.load and AndroidNativeAudio.backgroundLoad one time each. This is because they reserve resources from the Android system.
To reuse a sound that was created with these methods use AndroidNativeAudio.play. When you are completely done with a file (maybe you go to a new scene) call
AndroidNativeAudio.unload(the_files_id) and it will release those shared resources. You only need to do this for soundPool files (percussive loop, sfx, Crumble, and beowolfOGG2). The other files (mp3) are unloaded whenever
a new stream is created (because there can only be 1 stream at once).
*/
// 3) Play your audio
//	ANAMusic.play(mpThreeOgg, null);
//  2 parameters: the audio id (given when it was loaded), the method to run after this audio file completes
//
//	To play the soundPool file: AndroidNativeAudio.play(soundPoolPlay, 0.5, 0.5, 1, null, 1);
//	1) The audio id given when the file was loaded
//	2) The volume for the left speaker (0 to 1, 1 is the default)
//	3) The volume for the right speaker (0 to 1, 1 is the default)
//	4) The priority to play this soundpool audio. If the limit is reached (16) then the lowest priority audio will stop (or a previous albeit this audio (index 4 is #1)).
//	5) How many times to loop this audio after it plays (-1 is forever. setting this value > -1 overrides isLooping from the load (I may change this at some point))
//	6) The speed to play this audio (0.5 is 1/2 speed, 2.0 is twice as fast as 1.0 is normal)

// -----------------------------

/*
Unity specific notes:
I have not tested output from devices/platforms(such as Android TV) that will effect audio.
I could not find any way to get this to work on the Unity editor.
*/

using System;
using UnityEngine;

internal class ANA : MonoBehaviour
{
}

namespace PelviNia.AndroidNativeAudio
{
	/// <summary>
	/// Bundles a Java MediaPlayer handle with the integer ID it is looked up by and whether it
	/// keeps playing while the app is paused. The constructor always starts it neither paused nor
	/// marked as playing.
	/// </summary>
	public class AndroidMediaPlayer
	{
		public AndroidJavaObject AndroidJavaObject;
		public int ID;
		public bool PlayInBackground;

		//Only used by non-background play
		public bool IsAllPaused;
		public bool WasPlaying;

		public AndroidMediaPlayer(AndroidJavaObject androidJavaObject, int id, bool playInBackground)
		{
			AndroidJavaObject = androidJavaObject;
			ID = id;
			PlayInBackground = playInBackground;
			IsAllPaused = false;
			WasPlaying = false;
		}
	}

	/// <summary>
	/// Implements the Java MediaPlayer.OnPreparedListener interface through AndroidJavaProxy. Java
	/// calls are matched to C# methods by name, so onPrepared must keep its exact lowercase Java
	/// spelling and signature or the event will not reach it.
	/// </summary>
	public class OnPreparedListener : AndroidJavaProxy
	{
		/// <summary>
		/// Receives the player's audio session id. It is invoked without a null check, so it must
		/// be set before the player can fire.
		/// </summary>
		public Action<int> Callback;

		public OnPreparedListener(Action <int> callback) : base("android.media.MediaPlayer$OnPreparedListener")
		{
			Callback = callback;
		}

		/// <summary>
		/// Forwards only the session id, not the player object, so the receiver identifies the
		/// player by that id alone.
		/// </summary>
		void onPrepared(AndroidJavaObject mediaPlayer)
		{
			Callback(mediaPlayer.Call<int>("getAudioSessionId"));
		}
	}

	/// <summary>
	/// Same pattern as the prepared listener, but for MediaPlayer.OnCompletionListener; the Java
	/// method name onCompletion must stay unchanged for the proxy to dispatch to it.
	/// </summary>
	public class OnCompletionListener : AndroidJavaProxy
	{
		public Action<int> Callback;

		public OnCompletionListener(Action<int> callback) : base("android.media.MediaPlayer$OnCompletionListener")
		{
			Callback = callback;
		}

		void onCompletion(AndroidJavaObject mediaPlayer)
		{
			Callback(mediaPlayer.Call<int>("getAudioSessionId"));
		}
	}

	/// <summary>
	/// Proxy for SoundPool.OnLoadCompleteListener, raised once for each sample the SoundPool
	/// finishes loading.
	/// </summary>
	public class OnLoadCompleteListener : AndroidJavaProxy
	{
		public Action<int> Callback;

		public OnLoadCompleteListener(Action<int> callback) : base("android.media.SoundPool$OnLoadCompleteListener")
		{
			Callback = callback;
		}

		/// <summary>
		/// Forwards the sample id that SoundPool returned from its load call. The status is
		/// dropped, so the callback fires the same way whether the load succeeded or not.
		/// </summary>
		void onLoadComplete(AndroidJavaObject soundPool, int sampleId, int status)
		{
			Callback(sampleId);
		}
	}

	//This script handles when we pause/unpause
	public class ANAMusicBackgroundPause : MonoBehaviour
	{
		/// <summary>
		/// Unity sends this to every enabled MonoBehaviour, with true when the app goes to the
		/// background and false when it returns. This component must therefore sit on an active
		/// GameObject for ANAMusic to hear about pauses.
		/// </summary>
		void OnApplicationPause(bool isPaused)
		{
			ANAMusic.OnApplicationPause(isPaused);
		}
	}
}
