/*
 * Notice window; Cancelled returns the auto-close behavior's flag, or false when that behavior is
 * null.
 */
using System.Windows;
using CaptureDotNet.Utils;

namespace CaptureDotNet.Tutorial
{
	public partial class CapturingNoticeWindow : Window
	{
		public CapturingNoticeWindow()
		{
			InitializeComponent();
		}

		public bool Cancelled() => AutoCloseBehavior?.Cancelled ?? false;
	}
}
