using System;

namespace GarteNo.PlugIn
{
	/// <summary>
	/// Marks an assembly as a plug-in; the host binds its script functions and data sources.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly)]
	public sealed class ABPlugInAttribute : Attribute
	{
	}

	/// <summary>
	/// Marks a DataSourceBase subclass as a data source. Name is its id; without one the type's
	/// full name is used.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public sealed class ABDataSourceAttribute : Attribute
	{
		public string Name { get; set; }
	}

	/// <summary>
	/// Marks a public method as a script function. Name is the script name; without one the
	/// method's own name is used.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ABMethodAttribute : Attribute
	{
		public string Name { get; set; }
	}

	/// <summary>
	/// Describes one argument of a static ATVar F(int, ATVar*) or F(ATArgList) script function.
	/// Ordinals run 0, 1, 2, ...; Default applies to ABParameterType.Default arguments.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class ABParameterAttribute : Attribute
	{
		public ABParameterAttribute(int ordinal)
		{
			Ordinal = ordinal;
		}

		public int Ordinal { get; private set; }
		public ABParameterType Type { get; set; }
		public string Description { get; set; }
		public float Default { get; set; } = float.NegativeInfinity;
	}

	/// <summary>
	/// Argument kinds, in the order they must appear. StaticArray, ArrayOrFloat and OptionalFloat
	/// are second names of Array, FloatOrArray and Default.
	/// </summary>
	public enum ABParameterType
	{
		Array,
		String,
		Float,
		FloatOrArray,
		Default,
		StaticArray = Array,
		ArrayOrFloat = FloatOrArray,
		OptionalFloat = Default
	}
}
