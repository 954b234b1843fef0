// Reports what the installer would see on this machine (%SystemRoot%) for an installer folder:
//   Installer.Core.Example <installer folder> [-LegacyDriverOnly | -OneCoreDriverOnly | -UnifiedDriverOnly]
using System.Collections;
using Installer.Core.Example;
using Installer.Core.Managers.RegistryEditorOperation;
using Installer.Core.Models;
using Installer.Core.Services.Collectors.DeviceBundleCollector;
using Installer.Core.Services.Collectors.DeviceCollector;

// Without the installer folder argument, prints the usage text to standard error and exits with
// code 1.
if (args.Length == 0)
{
    Console.Error.WriteLine("Usage: Installer.Core.Example <installer folder> [-LegacyDriverOnly | -OneCoreDriverOnly | -UnifiedDriverOnly]");
    return 1;
}

// Every argument after the folder is passed on as an installer switch.
var services = new InstallerServices(args[0], args.Skip(1));

var devices = await services.DevicesCollector.GetIntelSupportedDevicesAsync(true);
Console.WriteLine(new DeviceDetailsPreparer().PrepareDetailedInfoAboutDevices(devices, "Intel devices, present and not present:"));

// IntelDevicesWithMatchingInfFiles is awaited as a property, and the same bundles feed the DG2
// check and the registry loop below.
var bundles = await services.DeviceBundleCollector.IntelDevicesWithMatchingInfFiles;
Console.WriteLine(new DeviceBundleDetailsPreparer(services.CompatibilityValidationManager).PrepareDetailedInfoAboutDeviceBundles(bundles, "Present Intel devices and their INF files:"));

Console.WriteLine($"Gen12 or newer platform: {await services.DeviceGenerationDeterminer.IsAnyPlatformGen12OrNewerAsync()}");
Console.WriteLine($"DG2 platform: {services.DeviceGenerationDeterminer.IsAnyPlatformDg2(bundles)}");

foreach (var bundle in bundles)
{
    // A bundle without a best installer INF has no AddReg keys to show, so it is skipped.
    if (bundle.BestMatchingInstallerInf is not { } bestInf)
    {
        continue;
    }

    Console.WriteLine();
    Console.WriteLine($"AddReg keys \"{bestInf.InfFilePath}\" writes for \"{bundle.Device.DisplayName}\":");
    // Each key is read for the pair of the device and its chosen INF.
    foreach (var key in services.InfFileRegistryKeyReader.ReadAddRegistryKeysForDevice(new DriverDataBundle(bundle.Device, bestInf)))
    {
        var value = RegistryKeysParser.ConvertToRegistryKeyObject(key.RegistryEntry);
        // A string is itself IEnumerable, so it is excluded and printed as is; other collection
        // values are joined with commas.
        var valueText = value is IEnumerable values and not string ? string.Join(", ", values.Cast<object>()) : value;
        Console.WriteLine($"  [{key.DdInstallSectionType}] {key.RegistryEntry.RegRoot}\\{key.RegistryEntry.SubKey} {key.RegistryEntry.ValueEntryName} = {valueText}");
    }
}

// Exit code 0 once every bundle has been printed.
return 0;
