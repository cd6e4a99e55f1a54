// Stand-in for UnityEngine's Animator: remembers the state it was told to play; animates nothing.
namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal string stateName;
		public bool IsName(string name) => stateName != null && name == stateName;
	}

	public class Animator : Behaviour
	{
		private string mState;

		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { mState = stateName; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { stateName = mState };
	}
}
