/*
 * Checks whether AppX packages are installed and reads their details. It runs PowerShell's
 * Get-AppxPackage, filtered by the part of a package family name before the first underscore.
 * IsAppInstalled treats any non-empty output as a match. FindPackages parses the output as blocks
 * of "Key : Value" lines, separated by empty lines, into AppXPackageInfo objects. Both public
 * methods catch every exception, log it, and return false or an empty list instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using Installer.Core.Models;
using Installer.Logging;

namespace Installer.Core.Services.Collectors.AppsCollector.InstalledAppXPackageCollector
{
    public class AppXPackageCollector : IAppXPackageCollector
    {
        public bool IsAppInstalled(string packageFamilyName)
        {
            try
            {
                string packageName = ExtractName(packageFamilyName);
                // Any text at all on standard output counts as installed. The name may contain
                // '*', so a wildcard filter such as "Sample*" can match several packages.
                return !string.IsNullOrEmpty(GetOutputFromGetAppXPackageWithNameFilter(packageName));
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, $"Something went wrong while checking whether the application with package family name: \"{packageFamilyName ?? "NULL"}\" is installed");
            }

            return false;
        }

        public ICollection<AppXPackageInfo> FindPackages(string packageFamilyName)
        {
            try
            {
                string packageName = ExtractName(packageFamilyName);
                string output = GetOutputFromGetAppXPackageWithNameFilter(packageName);

                if (string.IsNullOrEmpty(output))
                    return new List<AppXPackageInfo>();

                List<AppXPackageInfo> info = new List<AppXPackageInfo>();
                AppXPackageInfo currentInfo = new AppXPackageInfo();

                // A block is added to the list only when an empty line follows it. Consecutive
                // empty lines add blank entries, which the final Name filter removes.
                foreach (string outputLine in output.Split(Environment.NewLine))
                {
                    // Assume that EOF is a new entry in the output so that we can save current info
                    if (string.IsNullOrEmpty(outputLine))
                    {
                        // Save current info
                        info.Add(currentInfo);

                        // Start a new one
                        currentInfo = new AppXPackageInfo();
                    }
                    else
                    {
                        // The key is the text before the first colon, trimmed. The value joins
                        // everything after it back together, so colons inside values survive:
                        // "InstallLocation : C:\Apps\X" gives key "InstallLocation" and value
                        // "C:\Apps\X".
                        string key = outputLine?.Split(':').FirstOrDefault()?.Trim() ?? string.Empty;
                        string value = string.Join(":", outputLine?.Split(':').Skip(1))?.Trim() ?? string.Empty;

                        currentInfo.SetValue(key, value);
                    }
                }

                // Need to return properly initialized values
                return info.Where(info => info.Name != null).ToList();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, $"Something went wrong while finding packages with package family name: \"{packageFamilyName ?? "NULL"}\"");
            }

            return new List<AppXPackageInfo>();
        }

        private string? ExtractName(string packageFamilyName)
        {
            // Returns the text before the first underscore, so "Sample.App_abc123" becomes
            // "Sample.App". A name without an underscore is returned whole, and null input gives
            // null, which the caller rejects with an exception.
            return packageFamilyName?.Split("_")?.FirstOrDefault();
        }

        private string GetOutputFromGetAppXPackageWithNameFilter(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new InvalidOperationException("Cannot determine whether package is installed. Problem with extracting name.");
            }

            // The name is placed unquoted into the PowerShell command line, so only letters,
            // digits, '.', '-' and '*' are accepted. Anything else throws before a process is
            // started.
            if (!Regex.IsMatch(name, @"^[A-Za-z0-9.\-*]+$"))
            {
                throw new InvalidOperationException("Cannot determine whether package is installed. Package name contains invalid characters.");
            }

            string powershellCommand = $"Get-AppxPackage -Name {name}";

            // Starts PowerShell without a profile or window, and redirects only standard output so
            // the method can read the command's result.
            using (var theProcess = Process.Start(new ProcessStartInfo
            {
                FileName = "powershell.exe",
                Arguments = $"-NoProfile -ExecutionPolicy Bypass -Command \"{powershellCommand}\"",
                RedirectStandardOutput = true,
                UseShellExecute = false,
                Verb = "runas",
                CreateNoWindow = true
            }))
            {
                // All of standard output is read before WaitForExit, so the child process cannot
                // stall on a full output pipe while this thread waits for it to exit.
                string output = theProcess.StandardOutput.ReadToEnd();

                theProcess.WaitForExit();

                return output;
            }
        }
    }
}
