/*
 * Checks that a pause level set on the shared static flag halts only state machines whose own
 * level matches it, that ALL halts every level and that NONE resumes them. Mover takes its level
 * in Init and translates right each step; Make builds one through the engine host and Run returns
 * the x distance covered over ten 0.1-second steps.
 */
using UnityEngine;
using Xunit;

// The shared pause flag of the game's state machines (StateBaseClass on StateBaseClassPhoton).
public class PauseTests
{
	class Mover : StateBaseClass
	{
		public PAUSE_LEVEL level;
		public override void Init() { mPauseLevel = level; SetState(Move); }
		void Move() { CalcTranslate(gameObject, Vector3.right); }
	}

	static Mover Make(StateBaseClass.PAUSE_LEVEL _level)
	{
		Mover mover = null;
		EngineHost.Build(() => { mover = new GameObject(_level.ToString()).AddComponent<Mover>(); mover.level = _level; });
		return mover;
	}

	static float Run(Mover _mover)
	{
		float x = _mover.transform.position.x;
		for (int i = 0; i < 10; i++) EngineHost.Step(0.1f);
		return _mover.transform.position.x - x;
	}

	[Fact]
	public void APauseLevelStopsOnlyTheStateMachinesOfThatLevelAndNoneClearsIt()
	{
		EngineHost.Reset();
		Mover game = Make(StateBaseClass.PAUSE_LEVEL.GAME), effect = Make(StateBaseClass.PAUSE_LEVEL.EFFECT);
		EngineHost.Step(0.1f);
		// The flag is static, so finally puts it back to NONE even when an assertion fails.
		try
		{
			StateBaseClass.SetPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME);
			Assert.True(StateBaseClassPhoton.CheckPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME));
			Assert.Equal(0f, Run(game));
			Assert.Equal(1f, Run(effect), 3);
			StateBaseClass.SetPauseFlg(StateBaseClass.PAUSE_LEVEL.ALL);
			Assert.Equal(0f, Run(effect));
			StateBaseClass.SetPauseFlg(StateBaseClass.PAUSE_LEVEL.NONE);
			Assert.False(StateBaseClass.CheckPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME));
			Assert.Equal(1f, Run(game), 3);
		}
		finally { StateBaseClass.SetPauseFlg(StateBaseClass.PAUSE_LEVEL.NONE); }
	}
}
