// Stand-ins for Installer.SharedLogic's services (unpublished installer library): the command-line switches, the log
// file locations, and a directory creator (on Windows it also sets the folder's access rules).
namespace Installer.SharedLogic.Services.ArgsParserService
{
    public class ParsedSwitches
    {
        public bool LegacyDriverOnly { get; set; }

        public bool OneCoreDriverOnly { get; set; }

        public bool UnifiedDriverOnly { get; set; }
    }

    public interface IArgsParserService
    {
        ParsedSwitches ParsedSwitches { get; }
    }

    /// <summary>Sets each switch named like a property of <see cref="ParsedSwitches"/> ("-UnifiedDriverOnly", "/LegacyDriverOnly").</summary>
    public class ArgsParserService : IArgsParserService
    {
        public ArgsParserService(IEnumerable<string> args)
        {
            foreach (string arg in args)
            {
                typeof(ParsedSwitches)
                    .GetProperty(arg.TrimStart('-', '/'), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase)?
                    .SetValue(ParsedSwitches, true);
            }
        }

        public ParsedSwitches ParsedSwitches { get; } = new();
    }
}

namespace Installer.SharedLogic.Services.Logging
{
    public interface ILoggerVariables
    {
        string? AdditionalLogFilePath { get; }

        string DefaultInstallerLogFileDirectory { get; }
    }

    public class LoggerVariables(string logDirectory, string? additionalLogFilePath = null) : ILoggerVariables
    {
        public string? AdditionalLogFilePath { get; } = additionalLogFilePath;

        public string DefaultInstallerLogFileDirectory { get; } = logDirectory;
    }
}

namespace Installer.SharedLogic.Security.FileSystemAccessSecurityServices
{
    public interface ISecuredDirectoryCreator
    {
        void CreateDirectory(string path, bool removeExisting);
    }

    public class SecuredDirectoryCreator : ISecuredDirectoryCreator
    {
        public void CreateDirectory(string path, bool removeExisting)
        {
            if (removeExisting && Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }

            Directory.CreateDirectory(path);
        }
    }
}
