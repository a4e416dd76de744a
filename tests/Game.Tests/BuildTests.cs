using System.IO;
using UnityEngine;
using Xunit;

public class BuildTests {
	[Fact]
	public void EngineRunsAFrame() {
		Loop.Reset(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
		Loop.Frame();
	}
}
