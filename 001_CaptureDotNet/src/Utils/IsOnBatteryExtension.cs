/*
 * XAML markup extension that gives true only when the AC line status is Offline; Online or Unknown
 * gives false.
 */
using System;
using System.Windows.Forms;
using System.Windows.Markup;

namespace CaptureDotNet.Utils
{
	public class IsOnBatteryExtension : MarkupExtension
	{
		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			return SystemInformation.PowerStatus.PowerLineStatus == PowerLineStatus.Offline;
		}
	}
}
