// Stand-in for SnagitDotNetRes.Properties.Resources: typed access to the recorder's string table.
namespace SnagitDotNetRes.Properties
{
	public static class Resources
	{
		public static string IDS_RECORDER_UI_RESELECT_TIP => SnagitResources.Manager.GetString("IDS_RECORDER_UI_RESELECT_TIP");
		public static string IDS_RECORDER_UI_CANCEL => SnagitResources.Manager.GetString("IDS_RECORDER_UI_CANCEL");
		public static string IDS_RECORDER_UI_MUTE_TIP => SnagitResources.Manager.GetString("IDS_RECORDER_UI_MUTE_TIP");
		public static string IDS_RECORDER_UI_PAUSE_TIP => SnagitResources.Manager.GetString("IDS_RECORDER_UI_PAUSE_TIP");
		public static string IDS_RECORDER_UI_RECORD_TIP => SnagitResources.Manager.GetString("IDS_RECORDER_UI_RECORD_TIP");
		public static string IDS_RECORDER_UI_STOP_TIP => SnagitResources.Manager.GetString("IDS_RECORDER_UI_STOP_TIP");
	}
}
