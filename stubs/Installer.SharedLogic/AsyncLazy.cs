// Stand-in for Installer.SharedLogic.Models.AsyncLazy (unpublished installer library): a lazily started, awaitable task that can be restarted.
using System.Runtime.CompilerServices;

namespace Installer.SharedLogic.Models;

public class AsyncLazy<T>
{
    private readonly Func<Task<T>> _factory;
    private Lazy<Task<T>> _lazy;

    public AsyncLazy(Func<Task<T>> factory)
    {
        _factory = factory;
        _lazy = new Lazy<Task<T>>(() => Task.Run(_factory));
    }

    public TaskAwaiter<T> GetAwaiter() => _lazy.Value.GetAwaiter();

    public void Restart() => _lazy = new Lazy<Task<T>>(() => Task.Run(_factory));
}
