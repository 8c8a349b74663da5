// Stand-in for the CodeGeneration attributes: markers that the interop code generator reads; they carry their arguments and do nothing at run time.
using System;

namespace CodeGeneration
{
	[Flags]
	public enum GenerateWrappers { None = 0, Cpp = 1, CSharp = 2, InterfaceComClass = 4 }

	public enum StringType { String, Ansi, HydeBSTR }

	[AttributeUsage(AttributeTargets.All)]
	public class GenerateInteropAttribute : Attribute
	{
		public GenerateInteropAttribute() { }
		public GenerateInteropAttribute(GenerateWrappers wrappers, StringType stringType = StringType.String) { Wrappers = wrappers; StringType = stringType; }
		public GenerateWrappers Wrappers { get; }
		public StringType StringType { get; }
	}

	[AttributeUsage(AttributeTargets.All)]
	public class GenerateInteropDataObjectAttribute : Attribute
	{
		public GenerateInteropDataObjectAttribute(StringType stringType = StringType.String) { StringType = stringType; }
		public StringType StringType { get; }
	}

	[AttributeUsage(AttributeTargets.All)]
	public class GenerateInteropControllerAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.All)]
	public class GenerateInteropInterfaceAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.All)]
	public class CodeGenerationIgnoreAttribute : Attribute { }
}
