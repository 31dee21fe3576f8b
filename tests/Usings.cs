[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A save folder of its own for each test run.</summary>
static class fresh
{
	public static string save() { return System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-test-" + System.Guid.NewGuid().ToString("N")); }
}
