using System;
using Lorvalor.Platform.Common.Attributes.Enums;

namespace Lorvalor.Platform.Common.Attributes
{
    /// <summary>
    /// Documents how a member may be called with respect to threads.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class ThreadSafetyAttribute : Attribute
    {
        public ThreadSafetyAttribute(SafetyKind kind, string description = null)
        {
            Kind = kind;
            Description = description;
        }

        public SafetyKind Kind { get; }

        public string Description { get; }
    }
}
