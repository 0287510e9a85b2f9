using System;

namespace Lorvalor.Platform.Modules.IO.Keyboard.Properties {
	/// <summary>
	/// Indicates that the value of the marked element could be null sometimes,
	/// so checking for null is required before its usage.
	/// </summary>
	/// <example><code>
	/// [CanBeNull] public object Test() { return null; }
	/// public void UseTest() {
	///   var p = Test();
	///   var s = p.ToString(); // Warning: Possible 'System.NullReferenceException'
	/// }
	/// </code></example>
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Delegate | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.GenericParameter | AttributeTargets.Class | AttributeTargets.Interface)]
	public sealed class CanBeNullAttribute : Attribute {
	}
}
