using System.Runtime.CompilerServices;
using Installer.Core.Example;

namespace Installer.Core.Tests;

/// <summary>
/// The test data, and the sample machine of stubs/SystemRoot and installer folder of stubs/SampleInstaller, copied beside the tests.
/// </summary>
internal static class TestData
{
    internal static string SystemRoot => Path.Combine(AppContext.BaseDirectory, "SystemRoot");

    /// <summary>
    /// Built under SystemRoot, so code that reads the SystemRoot variable finds this folder.
    /// </summary>
    internal static string DriverStore => Path.Combine(SystemRoot, "System32", "DriverStore", "FileRepository");

    internal static string InstallerDirectory => Path.Combine(AppContext.BaseDirectory, "SampleInstaller");

    /// <summary>
    /// Files of the Data folder copied beside the tests.
    /// </summary>
    internal static string PathOf(string fileName) => Path.Combine(AppContext.BaseDirectory, "Data", fileName);

    /// <summary>Points the stand-ins at the sample machine, and PATH at the powershell.exe stand-in copied beside the tests.</summary>
    [ModuleInitializer]
    internal static void UseSampleMachine()
    {
        // Runs before any test, so every read of SystemRoot sees the sample machine.
        Environment.SetEnvironmentVariable("SystemRoot", SystemRoot);
        // The test folder goes first on PATH, so a powershell.exe there is found before any other.
        Environment.SetEnvironmentVariable("PATH", AppContext.BaseDirectory + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
    }

    /// <summary>The library composed as the example program composes it.</summary>
    internal static InstallerServices Services(params string[] switches) => new(InstallerDirectory, switches);
}
