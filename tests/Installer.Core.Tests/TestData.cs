namespace Installer.Core.Tests;

internal static class TestData
{
    internal static string PathOf(string fileName) => Path.Combine(AppContext.BaseDirectory, "Data", fileName);
}
