// Stand-in for the Windows version: Environment.OSVersion reports Linux here, so INF targets such as NTamd64.10.0 would
// never match. This validator reports Windows 11 (10.0.22631). It needs Installer.Core, so the example and the tests
// compile it, not the stubs project.
using Installer.Core.Services.DeviceInfFileMatcher.CompatibilityValidator.Validators;

namespace Installer.Stubs;

public class WindowsOsInfValidator : OperatingSystemInfValidator
{
    protected override OperatingSystem UserOsOperatingSystem { get; } = new(PlatformID.Win32NT, new Version(10, 0, 22631));
}
