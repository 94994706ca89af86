// Shared by the tests: a fresh engine for each test, one at a time.
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Host : IDisposable
{
	protected Host()
	{
		Engine.Reset();
		Scenes.Register();
	}

	public void Dispose() { Engine.Reset(); }
}
