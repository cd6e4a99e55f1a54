// Stand-in for UnityEngine's ParticleSystem: counts the particles its emission would have alive on game time; draws nothing.
using System;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>
	/// Emits a particle every 1/emissionRate seconds from Play + startDelay, for duration seconds (for ever while loop
	/// is on); each lives startLifetime seconds. Stop ends the emission and the emitted particles die out; Clear removes them.
	/// It plays from its creation (or, if it was first seen inactive, from the first time it is asked
	/// anything while active).
	/// </summary>
	public class ParticleSystem : Component
	{
		public float duration = 5f;
		public bool loop = true;
		public float startDelay;
		public float startLifetime = 5f;
		public float startSize = 1f;
		public Color startColor = Color.white;
		public float emissionRate = 10f;

		// Creation times, outside the fields that Instantiate copies.
		private static readonly ConditionalWeakTable<ParticleSystem, object> sBornAt = new ConditionalWeakTable<ParticleSystem, object>();

		private int mStateOf;      // instance the state below belongs to (a fresh Instantiate copy starts over)
		private bool mAwoken, mSeenInactive;
		private bool mPlaying;     // Play was called and no Stop since
		private float mEmitStart;  // game time emission starts
		private float mEmitEnd = float.NegativeInfinity;    // emission end set by Stop
		private float mClearedAt = float.NegativeInfinity;  // particles emitted up to this time were cleared

		public ParticleSystem() { sBornAt.AddOrUpdate(this, Time.time); }

		private void Own()
		{
			if (mStateOf == GetInstanceID()) return;
			mStateOf = GetInstanceID();
			mAwoken = mSeenInactive = mPlaying = false;
			mEmitEnd = mClearedAt = float.NegativeInfinity;
		}

		private float Now()
		{
			Own();
			float now = Time.time;
			if (!mAwoken)
			{
				if (gameObject == null || !gameObject.activeInHierarchy) mSeenInactive = true;
				else
				{
					mAwoken = true;
					object born;
					if (!mPlaying) PlayFrom(mSeenInactive || !sBornAt.TryGetValue(this, out born) ? now : (float)born);
				}
			}
			return now;
		}

		private float EmitEnd() => mPlaying ? (loop ? float.PositiveInfinity : mEmitStart + duration) : mEmitEnd;

		private void PlayFrom(float t)
		{
			mPlaying = true;
			mEmitStart = t + startDelay;
		}

		/// <summary>Plays this system and, with withChildren, those below it. A system still playing goes on.</summary>
		public void Play(bool withChildren = true)
		{
			if (withChildren) { foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) p.Play(false); return; }
			float now = Now();
			mAwoken = true;
			if (mPlaying && now < EmitEnd() + startLifetime) return;
			PlayFrom(now);
		}

		public void Stop(bool withChildren = true)
		{
			if (withChildren) { foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) p.Stop(false); return; }
			float now = Now();
			if (!mPlaying) return;
			mEmitEnd = Math.Min(now, EmitEnd());
			mPlaying = false;
		}

		public void Clear(bool withChildren = true)
		{
			if (withChildren) { foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) p.Clear(false); return; }
			mClearedAt = Now();
		}

		/// <summary>Playing: waiting for its delay, emitting, or a finished non-looping run whose particles live on.</summary>
		public bool isPlaying
		{
			get
			{
				float now = Now();
				return mPlaying && now < EmitEnd() + startLifetime;
			}
		}

		/// <summary>Particles emitted (at start + k/emissionRate) before now, after now - startLifetime and after the last Clear.</summary>
		public int particleCount
		{
			get
			{
				float now = Now();
				if (emissionRate <= 0f || (!mPlaying && mEmitEnd == float.NegativeInfinity) || now < mEmitStart) return 0;
				double rate = emissionRate;
				double after = Math.Max(now - startLifetime, mClearedAt) - mEmitStart;
				long first = after < 0 ? 0 : (long)Math.Floor(after * rate) + 1;
				double end = EmitEnd();
				long last = now < end ? (long)Math.Floor((now - mEmitStart) * rate) : (long)Math.Ceiling((end - mEmitStart) * rate) - 1;
				return last < first ? 0 : (int)Math.Min(last - first + 1, int.MaxValue);
			}
		}
	}
}
