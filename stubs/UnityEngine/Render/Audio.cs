// Stand-in for UnityEngine's AudioSource and AudioClip: play state follows the clip's length on game time without sound.
namespace UnityEngine
{
	/// <summary>A clip with a length and no samples. The host registers no sounds, so Resources.Load gives the game none.</summary>
	public class AudioClip : Object
	{
		private float mLength;
		public float length => mLength;
	}

	/// <summary>Playing lasts (clip length - time) / pitch seconds of unscaled time, or until Stop while loop is on.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		/// <summary>Where the next Play starts, in seconds.</summary>
		public float time;
		private float mEndAt = float.NegativeInfinity;
		private float mShotEndAt = float.NegativeInfinity;
		private bool mPlaying;

		public bool isPlaying
		{
			get
			{
				float now = Time.unscaledTime;
				bool main = mPlaying && clip != null && (loop ? clip.length > 0f : now < mEndAt);
				return main || now < mShotEndAt;
			}
		}

		public void Play()
		{
			mPlaying = true;
			float len = clip != null ? clip.length : 0f;
			float start = Mathf.Clamp(time, 0f, len);
			mEndAt = Time.unscaledTime + (len - start) / Mathf.Max(pitch, 0.0001f);
		}

		public void Stop()
		{
			mPlaying = false;
			mShotEndAt = float.NegativeInfinity;
		}

		/// <summary>Plays the clip once over whatever plays; Stop ends it too.</summary>
		public void PlayOneShot(AudioClip clip)
		{
			if (clip == null) return;
			float end = Time.unscaledTime + clip.length / Mathf.Max(pitch, 0.0001f);
			if (end > mShotEndAt) mShotEndAt = end;
		}
	}
}
