// Stand-in for Installer.WindowsAPI's MsiApi (unpublished installer library over msi.dll): reads an MSI package's
// ProductVersion with msiinfo (Debian package msitools).
using System.Diagnostics;

namespace Installer.WindowsAPI.APIs.MsiApi;

public interface IMsiApi
{
    string? GetVersionInfo(string msiFilePath);
}

public class MsiApi : IMsiApi
{
    public string? GetVersionInfo(string msiFilePath)
    {
        var startInfo = new ProcessStartInfo("msiinfo") { RedirectStandardOutput = true, UseShellExecute = false };
        startInfo.ArgumentList.Add("export");
        startInfo.ArgumentList.Add(msiFilePath);
        startInfo.ArgumentList.Add("Property");

        using Process process = Process.Start(startInfo)!;
        string propertyTable = process.StandardOutput.ReadToEnd();
        process.WaitForExit();

        return propertyTable
            .Split('\n')
            .Select(row => row.TrimEnd('\r').Split('\t'))
            .FirstOrDefault(columns => columns.Length == 2 && columns[0] == "ProductVersion")?[1];
    }
}
