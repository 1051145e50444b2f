// Test helpers: a fresh start of the engine.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
	/// <summary>As a first start: no objects, an empty save folder.</summary>
	public static void Fresh()
	{
		Engine.Reset();
		Engine.PersistentDataPath = Path.Combine(Path.GetTempPath(), "ce-test-" + Guid.NewGuid().ToString("N"));
	}
}
