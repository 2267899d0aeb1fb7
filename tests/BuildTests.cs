/*
 * Builds a full level with ship, tracker, music and one enemy, holds "w" for 60 frames, and
 * expects the enemy killed and scored.
 */
using UnityEngine;
using Xunit;

public class BuildTests
{
	[Fact]
	public void FireGunShotsKillAnEnemy()
	{
		Compose.NewGame();
		Compose.Ship();
		Compose.Tracker();
		Compose.Music();
		Enemy enemy = Compose.Enemy<Enemy>("Gnat", new Vector3(0, 0, 10), 3, 250);
		Host.Hold("w");
		Host.Step(60);
		Assert.False(enemy);
		Assert.Equal(250 + 3, ScoreTracker.score);
		Assert.Equal("Gnat", Assert.Single(ScoreTracker.enemiesKilled).name);
	}
}
