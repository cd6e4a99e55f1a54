using System.IO;
using UnityEngine;
using Xunit;

// The CPU player (OnlineEnemyArtificialIntelligence) on a desk of boxes built in this process: the desk's pieces are
// boxes whose top is at y = 0, the erasers stand on them.
public class EnemyTests
{
	public EnemyTests()
	{
		EngineHost.Reset();
		EngineHost.DataPath = Directory.CreateTempSubdirectory("enemy").FullName;
	}

	// A desk piece from (x1, z1) to (x2, z2), 0.2 thick.
	static GameObject Desk(float x1, float z1, float x2, float z2)
	{
		GameObject go = new GameObject("Desk");
		go.transform.position = new Vector3((x1 + x2) * 0.5f, -0.1f, (z1 + z2) * 0.5f);
		go.AddComponent<BoxCollider>().size = new Vector3(x2 - x1, 0.2f, z2 - z1);
		return go;
	}

	// An eraser (or, by its name, another object on the desk) of that size standing at (x, z).
	static GameObject Piece(string name, float x, float z, float width = 0.2f, float depth = 0.3f)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, 0.06f, z);
		go.AddComponent<BoxCollider>().size = new Vector3(width, 0.1f, depth);
		if (name.StartsWith("Eraser")) go.AddComponent<Rigidbody>();
		return go;
	}

	static OnlineEnemyArtificialIntelligence Ai()
	{
		return new GameObject("EnemyAI").AddComponent<OnlineEnemyArtificialIntelligence>();
	}

	// The look along the way (to the player, or to a point) for something in the way: it answers that a pencil is there,
	// and leaves the CPU's eraser as it found it, active on its own layer.
	[Fact]
	public void LookingForSomethingInTheWayLeavesTheErasersLayerAndItActive()
	{
		OnlineEnemyArtificialIntelligence ai = null;
		GameObject enemy = null, player = null;
		EngineHost.Build(() =>
		{
			Desk(-2f, -1f, 2f, 5f);
			enemy = Piece("Eraser1", 0f, 0f);
			enemy.layer = 9;
			player = Piece("Eraser0", 0f, 3f);
			Piece("Pencil", 0f, 1.6f, 1f, 0.2f);
			ai = Ai();
		});
		Assert.True(ai.CheckTravelingDirObj(enemy.transform, player.transform));
		Assert.True(enemy.activeSelf);
		Assert.Equal(9, enemy.layer);
		Assert.True(ai.CheckTravelingDirObj(enemy.transform, player.transform.position));
		Assert.True(enemy.activeSelf);
		Assert.Equal(9, enemy.layer);
	}

	// A pencil lies between the CPU and the player; going round it on the right would leave the desk, on the left there is
	// desk. The CPU tries the right, then the left, and goes round on the left: it never shoots back, away from the player.
	[Fact]
	public void ACpuBlockedByAPencilTriesTheOtherSideOfIt()
	{
		OnlineEnemyArtificialIntelligence ai = null;
		GameObject enemy = null, player = null;
		EngineHost.Build(() =>
		{
			Desk(-0.8f, -1f, 3f, 0.8f);
			Desk(-3f, 0.8f, 0.8f, 5f);
			enemy = Piece("Eraser1", 0f, 0f);
			player = Piece("Eraser0", 0f, 3f);
			Piece("Pencil", 0f, 1.6f, 1f, 0.2f);
			ai = Ai();
		});
		for (int i = 0; i < 10; i++)
		{
			ai.EnemyAction(enemy, player, 170f, 10f, false, OnlineEnemyArtificialIntelligence.AI_TYPE.NORMAL);
			Assert.True(ai.GetMoveDir().z > 0f, "shot " + ai.GetMoveDir());
		}
	}

	// The CPU stands 0.3 from the edge of a gap that has no bridge, the player across it: it draws back to the middle of
	// its own desk (away from the gap), and does not shoot over the gap at the player.
	[Fact]
	public void ACpuAtTheEdgeOfAGapWithNoBridgeDrawsBackToTheMiddleOfItsDesk()
	{
		OnlineEnemyArtificialIntelligence ai = null;
		GameObject enemy = null, player = null;
		EngineHost.Build(() =>
		{
			Desk(-2f, -3f, 2f, 0f);
			Desk(-2f, 0.6f, 2f, 4f);
			enemy = Piece("Eraser1", 0f, -0.3f);
			player = Piece("Eraser0", 0f, 2f);
			ai = Ai();
		});
		ai.EnemyAction(enemy, player, 170f, 10f, false, OnlineEnemyArtificialIntelligence.AI_TYPE.OBJECT_USE);
		Assert.True(ai.GetMoveDir().z < 0f, "shot " + ai.GetMoveDir());
	}
}
