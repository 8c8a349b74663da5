// Stand-in for the CodeGeneration attributes: markers that the interop code generator reads; they take their arguments and do nothing at run time.
using System;

namespace CodeGeneration
{
	[Flags]
	public enum GenerateWrappers { Cpp = 1, CSharp = 2, InterfaceComClass = 4 }

	public enum StringType { String, Ansi, HydeBSTR }

	[AttributeUsage(AttributeTargets.All)]
	public class GenerateInteropAttribute : Attribute
	{
		public GenerateInteropAttribute(GenerateWrappers wrappers, StringType stringType = StringType.String) { }
	}

	[AttributeUsage(AttributeTargets.All)]
	public class GenerateInteropDataObjectAttribute : Attribute
	{
		public GenerateInteropDataObjectAttribute(StringType stringType = StringType.String) { }
	}

	[AttributeUsage(AttributeTargets.All)]
	public class GenerateInteropControllerAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.All)]
	public class GenerateInteropInterfaceAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.All)]
	public class CodeGenerationIgnoreAttribute : Attribute { }
}
