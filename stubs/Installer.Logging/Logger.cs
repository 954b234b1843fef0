// Stand-in for Installer.Logging, the installer's unpublished logging library: each entry is written as a line to standard error.
namespace Installer.Logging;

public static class Logger
{
    public static void Message(string message) => Write("INFO", message);

    public static void Warning(string message) => Write("WARNING", message);

    public static void Error(string message) => Write("ERROR", message);

    public static void Exception(Exception exception, string? message = null)
        => Write("EXCEPTION", message is null ? exception.ToString() : $"{message} {exception}");

    private static void Write(string level, string message) => Console.Error.WriteLine($"[{level}] {message}");
}
