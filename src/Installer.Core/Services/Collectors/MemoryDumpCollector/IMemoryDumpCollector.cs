/*
 * Collects a memory dump of the current process of the given MINIDUMP_TYPE and returns a success
 * flag.
 */
using Installer.WindowsAPI.APIs.DbghelpApi;

namespace Installer.Core.Services.Collectors.MemoryDumpCollector;

public interface IMemoryDumpCollector
{
    bool CollectMemoryDumpForCurrentProcess(MINIDUMP_TYPE dumpType);
}
