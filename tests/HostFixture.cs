using System;
using System.IO;
using Xunit;

// The world of objects is global: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A fresh world for one test, started as the host starts it, saving under its own temporary folder.
public class HostFixture : IDisposable
{
	public readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	public readonly HostSession Host;

	public HostFixture() { Host = new HostSession(DataPath); }

	// Runs typed commands and returns all they printed.
	public string Run(params string[] lines)
	{
		string printed = "";
		foreach (string line in lines) printed += Host.Execute(line);
		return printed;
	}

	public void Dispose()
	{
		if (Directory.Exists(DataPath)) Directory.Delete(DataPath, true);
	}
}
