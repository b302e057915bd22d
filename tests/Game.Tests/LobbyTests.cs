using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class LobbyTests
{
	readonly ITestOutputHelper output;
	public LobbyTests(ITestOutputHelper output) { this.output = output; }

	[Fact]
	public void LobbyRunsClean()
	{
		using (var run = new GameRun())
		{
			run.ToLobby();
			run.Frames(300);
			foreach (var e in Engine.Exceptions.Select(e => e.ToString()).Distinct().Take(15)) output.WriteLine(e.Substring(0, Math.Min(900, e.Length)) + "\n---");
			Assert.Empty(Engine.Exceptions);
		}
	}
}
