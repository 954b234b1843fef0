/*
 * Checks that installation details reach only registered observers, formatted and typed, and that
 * the performance measurer writes each operation time to standard error. The capture collection
 * swaps standard error for the whole process, so these tests run serially.
 */
using Installer.Core.Services.InstallationHelpers.PerformanceMeasurer;
using Installer.Core.Services.LoggingServices;

namespace Installer.Core.Tests;

[Collection(nameof(StandardErrorCapture))]
public class LoggingServicesTests
{
    private sealed class Observer : ILoggerObserver
    {
        public List<LoggerMessage> Messages { get; } = [];

        public void ReactOnNewLogMessage(LoggerMessage message) => Messages.Add(message);
    }

    [Fact]
    public void InstallationDetailsReachTheRegisteredObserversOnly()
    {
        var logger = new InstallationDetailsLogger(new InstallationDetailsMessageConverter());
        var observer = new Observer();
        logger.RegisterObserver(observer);

        // The overload without a message type is expected to arrive as Info.
        logger.Log("Installing {0} of {1}", 1, 2);
        logger.Log("Driver {0} failed", LoggerMessage.MessageType.Error, "iigd_dch.inf");
        // A null format argument must not reach the observer, since the expected list holds just
        // two entries.
        logger.Log("Skipped {0}", new object[] { null! });
        logger.UnregisterObserver(observer);
        // After unregistering, nothing further may be delivered.
        logger.Log("Not seen");

        Assert.Equal(
            [("Installing 1 of 2", LoggerMessage.MessageType.Info), ("Driver iigd_dch.inf failed", LoggerMessage.MessageType.Error)],
            observer.Messages.Select(m => (m.Message, m.Type)));
    }

    [Fact]
    public void PerformanceMeasurerLogsEachOperationTime()
    {
        var measurer = new PerformanceMeasurer();
        measurer.OperationsTimes.Add(new OperationTime("Driver installation", TimeSpan.FromSeconds(12.5)));

        string log = StandardErrorCapture.Of(() => Assert.True(measurer.LogTimes()));

        Assert.Contains("Installation times:", log);
        Assert.Contains("\tDriver installation: 12.5", log);
    }
}
