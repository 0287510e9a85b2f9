using System;

namespace Lorvalor.Platform.Modules.IO.Keyboard.Properties
{
    /// <summary>
    /// Specify the details of implicitly used symbol.
    /// </summary>
    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Default combines Access, Assign and InstantiatedWithFixedConstructorSignature, giving 1
        /// | 2 | 4 = 7; InstantiatedNoFixedConstructorSignature (8) is left out.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
        /// <summary>
        /// Referencing type by name, e.g. va r= typeof(MyType), Type.GetType("Foo")
        /// </summary>
        Access = 1,
        /// <summary>
        /// Write value to fields/properties. also SetValue and InitializeComponent methods
        /// </summary>
        Assign = 2,
        /// <summary>
        /// Created without explicit constructor call. Constructor signature is known and fixed.
        /// E.g. by MEF, DataContractJsonSerializer
        /// </summary>
        InstantiatedWithFixedConstructorSignature = 4,
        /// <summary>
        /// Created without explicit constructor call. Signature is not known or may vary,
        /// e.g., for Nullable&lt;T&gt;
        /// </summary>
        InstantiatedNoFixedConstructorSignature = 8,
    }

    /// <summary>
    /// Specify what is considered to be used implicitly.
    /// </summary>
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>
        /// Default equals Itself (1), so only the marked entity counts as used, not its members.
        /// </summary>
        Default = Itself,
        Itself = 1,
        /// <summary>
        /// Members of entity marked with attribute
        /// </summary>
        Members = 2,
        /// <summary>
        /// Entity marked with attribute and all its members
        /// </summary>
        WithMembers = Itself | Members
    }

    /// <summary>
    /// Specifies the condition that an assertion checks.
    /// </summary>
    public enum AssertionConditionType
    {
        /// <summary>
        /// IsTrue(condition) - Indicates that the marked parameter should be evaluated to true
        /// </summary>
        IS_TRUE = 0,

        /// <summary>
        /// IsFalse(condition) - Indicates that the marked parameter should be evaluated to false
        /// </summary>
        IS_FALSE = 1,

        /// <summary>
        /// IsNull(value) - Indicates that the marked parameter should be evaluated to null value
        /// </summary>
        IS_NULL = 2,

        /// <summary>
        /// IsNotNull(value) - Indicates that the marked parameter should be evaluated to not null value
        /// </summary>
        IS_NOT_NULL = 3
    }
}
