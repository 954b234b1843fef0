// Stand-in for Installer.WindowsAPI's DbghelpApi (unpublished installer library over MiniDumpWriteDump): writes the dump
// with the .NET runtime's own createdump tool.
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Installer.WindowsAPI.APIs.DbghelpApi;

[Flags]
public enum MINIDUMP_TYPE : uint
{
    MiniDumpNormal = 0x00000000,
    MiniDumpWithDataSegs = 0x00000001,
    MiniDumpWithFullMemory = 0x00000002,
    MiniDumpWithPrivateReadWriteMemory = 0x00000200,
    MiniDumpFilterTriage = 0x00100000,
}

public interface IDbhelpApi
{
    bool CollectMiniDump(Process process, string dumpFilePath, MINIDUMP_TYPE dumpType);
}

public class DbghelpApi : IDbhelpApi
{
    public bool CollectMiniDump(Process process, string dumpFilePath, MINIDUMP_TYPE dumpType)
    {
        var startInfo = new ProcessStartInfo(Path.Combine(RuntimeEnvironment.GetRuntimeDirectory(), "createdump"))
        {
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
        };
        startInfo.ArgumentList.Add("--name");
        startInfo.ArgumentList.Add(dumpFilePath);
        startInfo.ArgumentList.Add(DumpKind(dumpType));
        startInfo.ArgumentList.Add(process.Id.ToString(System.Globalization.CultureInfo.InvariantCulture));

        using Process createdump = Process.Start(startInfo)!;
        Task<string> errors = createdump.StandardError.ReadToEndAsync();
        createdump.StandardOutput.ReadToEnd();
        errors.Wait();
        createdump.WaitForExit();
        return createdump.ExitCode == 0 && File.Exists(dumpFilePath);
    }

    private static string DumpKind(MINIDUMP_TYPE dumpType)
    {
        if (dumpType.HasFlag(MINIDUMP_TYPE.MiniDumpWithFullMemory)) return "--full";
        if (dumpType.HasFlag(MINIDUMP_TYPE.MiniDumpFilterTriage)) return "--triage";
        if (dumpType.HasFlag(MINIDUMP_TYPE.MiniDumpWithPrivateReadWriteMemory) || dumpType.HasFlag(MINIDUMP_TYPE.MiniDumpWithDataSegs)) return "--withheap";
        return "--normal";
    }
}
