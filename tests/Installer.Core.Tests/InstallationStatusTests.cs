/*
 * Checks that InstallationStatusInformer passes each status, as its enum name with its parameters,
 * only to the observers registered at that moment. It also checks that MemoryDumpCollector writes
 * a dump of the running process into a log directory it creates.
 */
using Installer.Core.Models.Enums;
using Installer.Core.Services.Collectors.MemoryDumpCollector;
using Installer.Core.Services.InstallationHelpers.InstallationStatusInformer;
using Installer.SharedLogic.Security.FileSystemAccessSecurityServices;
using Installer.SharedLogic.Services.Logging;
using Installer.WindowsAPI.APIs.DbghelpApi;

namespace Installer.Core.Tests;

[Collection(nameof(StandardErrorCapture))]
public class InstallationStatusTests
{
    /// <summary>
    /// Records each status and its parameters so the test can check what reached this observer.
    /// </summary>
    private sealed class Observer : IInstallationStatusObserver
    {
        public List<(string Status, string[] Parameters)> Statuses { get; } = [];

        public void ReactOnInstallationStatus(string status, params string[] messageParameters) => Statuses.Add((status, messageParameters));
    }

    [Fact]
    public void NotifiesTheRegisteredObserversOnly()
    {
        var informer = new InstallationStatusInformer();
        var observer = new Observer();
        informer.RegisterObserver(observer);
        // The event log observer is registered alongside it, and its failure reaches standard
        // error.
        informer.RegisterObserver(new EventLogObserver());

        string log = StandardErrorCapture.Of(() => informer.NotifyObservers(InstallationStatus.InstallingGraphicsInfs, "iigd_dch.inf"));
        // After unregistering, the FinalizingInstallation status must not reach the recorder, so
        // it holds a single status.
        informer.UnregisterObserver(observer);
        informer.NotifyObservers(InstallationStatus.FinalizingInstallation);

        var status = Assert.Single(observer.Statuses);
        // The status arrives as the name of the InstallationStatus value.
        Assert.Equal("InstallingGraphicsInfs", status.Status);
        Assert.Equal(["iigd_dch.inf"], status.Parameters);
        // The event log is Windows-only: the observer reports the failure.
        Assert.Contains("Something went wrong while reacting on installation status in EventLog", log);
    }

    [Fact]
    public void WritesAMemoryDumpOfTheProcessIntoTheLogDirectory()
    {
        // The Logs folder does not exist yet inside the new temporary folder, so the collector has
        // to create it.
        string logDirectory = Path.Combine(Directory.CreateTempSubdirectory().FullName, "Logs");
        var collector = new MemoryDumpCollector(new LoggerVariables(logDirectory), new DbghelpApi(), new SecuredDirectoryCreator());

        Assert.True(collector.CollectMemoryDumpForCurrentProcess(MINIDUMP_TYPE.MiniDumpNormal));

        // The new folder holds exactly one file, the dump, and it is not empty.
        var dump = Assert.Single(Directory.GetFiles(logDirectory));
        Assert.EndsWith(".dmp", dump);
        Assert.True(new FileInfo(dump).Length > 0);
    }
}
