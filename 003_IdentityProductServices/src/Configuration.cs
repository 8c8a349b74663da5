/*
 * Holds the process-wide target server setting in one lazily created instance that callers reach
 * through Instance.
 */
using Identity.Product.Services;

namespace Identity.Product.Services
{
	public sealed class Configuration
	{
		public enum ServerEnum { Development, Stage, Live, Local };

		private static Configuration _instance;
		public static Configuration Instance
		{
			// Builds the instance on first read and returns that same one on every later read.
			get { return _instance ?? (_instance = new Configuration()); }
		}
		
		/// <summary>
		/// Starts as Development, the enum's zero value, until a caller sets it.
		/// </summary>
		public ServerEnum Server { get; set; }

		//Don't allow this to be created 
		private Configuration()
		{
		}
	}

}
