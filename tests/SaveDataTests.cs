/*
 * Tests the encrypted save data, each in a fresh temporary data folder set by the constructor
 * after resetting the engine host; parallel runs are disabled since that host state is shared. An
 * unsaved stage reads as -1, and eraser points stay between 0 and 9999999.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The encrypted save (GameSaveData with EncDec) in a fresh data folder.
public class SaveDataTests
{
	public SaveDataTests()
	{
		EngineHost.Reset();
		EngineHost.DataPath = Directory.CreateTempSubdirectory("save").FullName;
	}

	[Fact]
	public void StageRankIsKeptEncryptedAndUnsavedStageReadsAsNotCleared()
	{
		Assert.Equal(-1, GameSaveData.LoadStageData(2, 5));
		GameSaveData.SaveMapData(2, 5, 3);
		Assert.Equal(3, GameSaveData.LoadStageData(2, 5));
		EngineHost.DataPath = EngineHost.DataPath;	// read back from the file, as after a restart
		Assert.Equal(3, GameSaveData.LoadStageData(2, 5));
	}

	[Fact]
	public void EraserPointsStartAtZeroAreCappedAndFloored()
	{
		Assert.Equal(0, GameSaveData.GetEraserPoint());
		GameSaveData.AddEraserPoint(150);
		GameSaveData.ReduceEraserPoint(100);
		Assert.Equal(50, GameSaveData.GetEraserPoint());
		GameSaveData.ReduceEraserPoint(100);
		Assert.Equal(0, GameSaveData.GetEraserPoint());
		// 99999999 is over the cap, so the total is clamped to 9999999.
		GameSaveData.AddEraserPoint(99999999);
		Assert.Equal(9999999, GameSaveData.GetEraserPoint());
		Assert.False(GameSaveData.IsEraserUnlock(3, 0));
	}
}
