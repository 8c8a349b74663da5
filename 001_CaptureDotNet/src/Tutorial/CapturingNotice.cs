/*
 * Builds a notice window for the given type from its heading and body text, shows it modally, and
 * returns whether the window reports it was cancelled.
 */
namespace CaptureDotNet.Tutorial
{
	public class CapturingNotice : ICapturingNotice
	{
		public bool ShowNotice(CapturingNoticeType type)
		{
			var vm = new CapturingNoticeViewModel
			{
				MainMessage = CapturingNoticeMessageFactory.GetMessagePair(type).MainMessage,
				SubMessage = CapturingNoticeMessageFactory.GetMessagePair(type).SubMessage
			};
			var window = new CapturingNoticeWindow {DataContext = vm};

			window.ShowDialog();

			return window.Cancelled();
		}
	}
}
