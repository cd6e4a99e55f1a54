// Stand-in for UnityEngine's Animator: remembers the state it was told to play; animates nothing.
namespace UnityEngine
{
	public class Animator : Behaviour
	{
		private string mState;

		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { mState = stateName; }
	}
}
