/*
 * Wraps Lazy<T> so the cached value can be discarded; after Reset, the next Value read runs the
 * same factory again with the same thread-safety setting.
 */
using System;

namespace Installer.Core.Models;

public class ResettableLazy<T>
{
    private readonly Func<T> _factory;
    private Lazy<T> _lazy;
    private readonly bool _isThreadSafe;

    public ResettableLazy(Func<T> factory, bool isThreadSafe)
    {
        _isThreadSafe = isThreadSafe;
        _factory = factory;
        _lazy = new Lazy<T>(_factory, _isThreadSafe);
    }

    public T Value => _lazy.Value;

    public void Reset()
    {
        _lazy = new Lazy<T>(_factory, _isThreadSafe);
    }
}
