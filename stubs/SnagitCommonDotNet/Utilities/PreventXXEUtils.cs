// Stand-in for SnagitCommonDotNet.Utilities.PreventXXEUtils: keeps an XmlDocument from resolving external entities and DTDs.
using System.Xml;

namespace SnagitCommonDotNet.Utilities
{
	public static class PreventXXEUtils
	{
		/// <summary>With no resolver, LoadXml/Load fetch no external DTD or entity.</summary>
		public static void PreventXXE(XmlDocument doc)
		{
			doc.XmlResolver = null;
		}
	}
}
