namespace Installer.Core.Tests;

/// <summary>
/// Captures what the library logs (the Logger stand-in writes to standard error); its tests run one at a time.
/// </summary>
[CollectionDefinition(nameof(StandardErrorCapture), DisableParallelization = true)]
public class StandardErrorCapture
{
    internal static string Of(Action action)
    {
        // The previous writer is restored in finally, so a throwing action does not leave later
        // output going to a disposed writer.
        TextWriter original = Console.Error;
        using var capture = new StringWriter();
        Console.SetError(capture);
        try
        {
            action();
        }
        finally
        {
            Console.SetError(original);
        }

        // The writer is disposed only at method end, so its text can still be read here.
        return capture.ToString();
    }
}
