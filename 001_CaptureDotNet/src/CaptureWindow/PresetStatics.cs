using System.Reflection;

namespace CaptureDotNet.CaptureWindow
{
    /// <summary>
    /// Ids of the default presets; they carry the assembly's major version, so each major version
    /// gets its own ids.
    /// </summary>
    internal static class PresetStatics
    {
        /// <summary>
        /// The id for the group that user can create presets in.
        /// </summary>
        public const string MyPresetsGroupId = "{MyPresets}";

        /// <summary>
        /// The major version number of the executing assembly.
        /// </summary>
        private static readonly string CurrentVersion = Assembly.GetExecutingAssembly().GetName().Version.Major.ToString();

        /// <summary>
        /// The id for the panoramic variant of the default preset.
        /// </summary>
        public static string DefaultPresetPanoramic = $"{{v{CurrentVersion}_DefPanoramic}}";

        /// <summary>
        /// The id for the grab text variant of the default preset.
        /// </summary>
        public static string DefaultPresetGrabText = $"{{v{CurrentVersion}_DefGrabText}}";

        /// <summary>
        /// The id for the step capture variant of the default preset.
        /// </summary>
        public static string DefaultPresetStepCapture = $"{{v{CurrentVersion}_DefStepCapture}}";

        /// <summary>
        /// The id for the Camtasia Online variant of the default preset.
        /// </summary>
        public static string DefaultPresetCamtasiaOnline = $"{{v{CurrentVersion}_DefCamtasiaOnline}}";

        /// <summary>
        /// The id for the Camtasia editor variant of the default preset.
        /// </summary>
        public static string DefaultPresetCamtasiaEditor = $"{{v{CurrentVersion}_DefCamtasiaEditor}}";
    }
}
