/*
 * Starts an executable through the shell with the runas verb, which asks Windows for elevation,
 * and reports whether the process started.
 */
using System;
using System.Diagnostics;
using System.IO;
using Installer.Logging;

namespace Installer.Core.Services.AppRunner;

public class AppRunner : IAppRunner
{
    public bool Run(string path)
    {
        try
        {
            Logger.Message($"Launching app: \"{path ?? "NULL"}\"");

            // A missing file throws here so the catch below logs it and returns false like any
            // other failure.
            if (!File.Exists(path)) throw new FileNotFoundException(path);

            FileInfo fileInfo = new(path);

            string workingDir = fileInfo.DirectoryName ?? string.Empty;

            // The path is quoted so paths with spaces stay one file name, and the working
            // directory is the file's own folder.
            ProcessStartInfo procStartInfo = new()
            {
                UseShellExecute = true,
                FileName = $"\"{path}\"",
                Verb = "runas",
                WorkingDirectory = workingDir
            };

            using Process process = new();
            process.StartInfo = procStartInfo;
            bool appLaunchSuccess = process.Start();

            if (appLaunchSuccess)
                Logger.Message($"App \"{path ?? "NULL"}\" has been launched successfully");
            else
                Logger.Error($"App \"{path ?? "NULL"}\" launch failed");

            return appLaunchSuccess;
        }
        catch (Exception e)
        {
            Logger.Exception(e, $"Something went wrong while starting app. Path = \"{path ?? "NULL"}\"");
        }

        return false;
    }
}
