using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Test helpers: the tests keep their saves and PlayerPrefs in their own folder, and drive the
/// one global engine one test at a time.
/// </summary>
static class Harness
{
	public static readonly string DataHome = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);

	[ModuleInitializer]
	internal static void Init ()
	{
		Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataHome);
	}
}
