// Stand-in for SnagitCommonDotNetRes.Resources: the strings of presets, preset files, output and file-format settings.
namespace SnagitCommonDotNetRes
{
	public static partial class Resources
	{
		public static string PresetPanoramicCapture => Get(nameof(PresetPanoramicCapture));
		public static string PresetGrabTextCapture => Get(nameof(PresetGrabTextCapture));
		public static string PresetStepCapture => Get(nameof(PresetStepCapture));
		public static string OpenInCamtasiaOnline => Get(nameof(OpenInCamtasiaOnline));
		public static string OpenInCamtasiaEditor => Get(nameof(OpenInCamtasiaEditor));
		public static string ExportPresetFilterLabel => Get(nameof(ExportPresetFilterLabel));
		public static string ModifiedPresetsMessage => Get(nameof(ModifiedPresetsMessage));
		public static string IgnoredPresetMessage => Get(nameof(IgnoredPresetMessage));
		public static string ModifiedPresetsTitle => Get(nameof(ModifiedPresetsTitle));
		public static string Ok => Get(nameof(Ok));
		public static string PdfAuthorDefault => Get(nameof(PdfAuthorDefault));
		public static string FileFormatLastUsedOptionsText => Get(nameof(FileFormatLastUsedOptionsText));
		public static string PresetImportErrorMessage => Get(nameof(PresetImportErrorMessage));
		public static string PresetImportErrorTitle => Get(nameof(PresetImportErrorTitle));
	}
}
