namespace Lorvalor.Platform.Common.Attributes.Enums
{
    /// <summary>
    /// How a member may be called with respect to threads; see <see cref="ThreadSafetyAttribute"/>.
    /// </summary>
    public enum SafetyKind
    {
        Unknown,
        AnyThread,
        ThreadSafe,
        MultiThreadSafe,
        WeakThreadSafe,
        ReadSafe,
        WriteSafe,
        Synchronized,
        CrossThread,
        CriticalCodeSectionOnly,
        WeakStateChange,
        MainThreadOnly,
        MustBeCalledFromMainThread,
        DispatcherThread,
        CallableViaDispatcher,
        BackgroundThreadNotSupported,
        ThrowExceptOnBackgroundThread,
        WorksButNotTested
    }
}
