// Stand-in for SnagitDotNetRes.Properties.Resources: typed access to the recorder's string table.
namespace SnagitDotNetRes.Properties
{
	public static class Resources
	{
		public static string IDS_RECORDER_UI_RESELECT_TIP => SnagitResources.Manager.GetString("IDS_RECORDER_UI_RESELECT_TIP");
	}
}
