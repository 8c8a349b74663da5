// Stand-in for WPFCommonControls.Utilities.ToolTipServiceEx: tracks the tooltips that are open and switches their closing fade.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace WPFCommonControls.Utilities
{
	public static class ToolTipServiceEx
	{
		private static readonly HashSet<ToolTip> OpenToolTips = new HashSet<ToolTip>();
		private static bool _isFadeOutEnabled = true;

		static ToolTipServiceEx()
		{
			EventManager.RegisterClassHandler(typeof(ToolTip), ToolTip.OpenedEvent, new RoutedEventHandler((s, e) => OpenToolTips.Add((ToolTip)s)));
			EventManager.RegisterClassHandler(typeof(ToolTip), ToolTip.ClosedEvent, new RoutedEventHandler((s, e) => OpenToolTips.Remove((ToolTip)s)));
		}

		public static bool IsToolTipOpen => OpenToolTips.Count > 0;

		/// <summary>While false, tooltips close at once instead of fading out: the open ones are closed when it is turned off.</summary>
		public static bool IsFadeOutEnabled
		{
			get => _isFadeOutEnabled;
			set
			{
				_isFadeOutEnabled = value;
				if (value)
					return;
				foreach (var toolTip in OpenToolTips.ToList())
				{
					if (toolTip.Parent is Popup popup)
						popup.PopupAnimation = PopupAnimation.None;
					toolTip.IsOpen = false;
				}
			}
		}
	}
}
