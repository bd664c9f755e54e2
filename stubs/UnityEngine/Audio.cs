// Stand-in for the Unity engine: AudioClip and AudioSource, a stand-in for the speaker. Nothing is heard:
// Play and Stop print `audio play <clip name>` / `audio stop <clip name>`; a non-looping clip stops after its length.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			// Channels and stream are ignored and no samples are held, unlike a Unity clip.
			return new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0 };
		}
	}

	public class AudioSource : Behaviour
	{
		float played;
		bool paused;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }

		public void Play()
		{
			paused = false;
			if (clip == null) return;
			Host.Print("audio play " + clip.name);
			isPlaying = true;
			played = 0;
		}

		public void Stop()
		{
			if (isPlaying || paused) Host.Print("audio stop " + (clip == null ? "" : clip.name));
			isPlaying = paused = false;
		}

		public void Pause() { if (isPlaying) { isPlaying = false; paused = true; } }
		public void UnPause() { if (paused) { isPlaying = true; paused = false; } }

		internal void Advance(float deltaTime)
		{
			if (!isPlaying) return;
			played += deltaTime;
			if (!loop && clip != null && played >= clip.length) isPlaying = false;
		}
	}
}
