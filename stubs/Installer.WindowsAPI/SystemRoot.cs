// Part of the Windows stand-in: the folders of %SystemRoot% (C:\Windows on Windows), taken from the SystemRoot variable.
namespace Installer.WindowsAPI;

internal static class SystemRoot
{
    internal static string Directory
        => Path.GetFullPath(Environment.GetEnvironmentVariable("SystemRoot") ?? throw new InvalidOperationException("SystemRoot is not set."));

    internal static string DriverStoreDirectory => Path.Combine(Directory, "System32", "DriverStore", "FileRepository");

    internal static string PublishedInfDirectory => Path.Combine(Directory, "INF");
}
