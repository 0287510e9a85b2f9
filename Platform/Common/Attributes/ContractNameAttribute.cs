using System;

namespace Lorvalor.Platform.Common.Attributes
{
    /// <summary>
    /// A settings parameter name under which a contract property is also read; a property may carry
    /// several.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public sealed class ContractNameAttribute : Attribute
    {
        public ContractNameAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
