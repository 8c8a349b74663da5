// Stand-in for SnagitCommonDotNetRes.Resources: the strings of the converters, hotkey tooltips and the tray tip bubble.
namespace SnagitCommonDotNetRes
{
	public static partial class Resources
	{
		public static string PipShapeSquare => Get(nameof(PipShapeSquare));
		public static string PipShapeCircle => Get(nameof(PipShapeCircle));
		public static string PipShapeRectangle => Get(nameof(PipShapeRectangle));
		public static string PipShapeRoundedRectangle => Get(nameof(PipShapeRoundedRectangle));
		public static string PipShapeRoundedSquare => Get(nameof(PipShapeRoundedSquare));
		public static string HotkeyToolTip => Get(nameof(HotkeyToolTip));
		public static string HotkeyToolTipEmpty => Get(nameof(HotkeyToolTipEmpty));
		public static string SelectionModeFixedRegion => Get(nameof(SelectionModeFixedRegion));
		public static string SelectionModeRegion => Get(nameof(SelectionModeRegion));
		public static string SelectionModeWindow => Get(nameof(SelectionModeWindow));
		public static string SelectionModeFreehand => Get(nameof(SelectionModeFreehand));
		public static string SelectionModeScrollingWindow => Get(nameof(SelectionModeScrollingWindow));
		public static string SelectionModePanoramic => Get(nameof(SelectionModePanoramic));
		public static string SelectionModeOcr => Get(nameof(SelectionModeOcr));
		public static string SelectionModeStepCapture => Get(nameof(SelectionModeStepCapture));
		public static string SelectionModeMenu => Get(nameof(SelectionModeMenu));
		public static string SelectionModeMultipleArea => Get(nameof(SelectionModeMultipleArea));
		public static string SelectionModeFullscreen => Get(nameof(SelectionModeFullscreen));
		public static string SelectionModeFile => Get(nameof(SelectionModeFile));
		public static string SelectionModeListenToClipboard => Get(nameof(SelectionModeListenToClipboard));
		public static string SelectionModeClipboard => Get(nameof(SelectionModeClipboard));
		public static string SelectionModeObject => Get(nameof(SelectionModeObject));
		public static string Fullscreen => Get(nameof(Fullscreen));
		public static string BottomLeft => Get(nameof(BottomLeft));
		public static string BottomRight => Get(nameof(BottomRight));
		public static string TopLeft => Get(nameof(TopLeft));
		public static string TopRight => Get(nameof(TopRight));
		public static string SnagitHiddenTrayTip => Get(nameof(SnagitHiddenTrayTip));
		public static string HotkeyAdd => Get(nameof(HotkeyAdd));
		public static string HotkeyPressAKeyText => Get(nameof(HotkeyPressAKeyText));
	}
}
