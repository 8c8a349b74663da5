/*
 * Maps each notice type to a heading and body resource string. GetMessagePair returns the pair
 * stored for a type, or two empty strings for any type with no entry, which is any type other than
 * StepCapture.
 */
using System.Collections.Generic;
using SnagitCommonDotNetRes;

namespace CaptureDotNet.Tutorial
{
	sealed class CapturingNoticeMessageFactory
	{
		static readonly Dictionary<CapturingNoticeType, MessagePair> _messageMap = new Dictionary<CapturingNoticeType, MessagePair>
		{
			[CapturingNoticeType.StepCapture] = new MessagePair
			{
				MainMessage = Resources.NowCapturingStepsHeading,
				SubMessage = Resources.NowCapturingStepsBody
			}
		};

		struct MessagePair
		{
			public string MainMessage;
			public string SubMessage;
		}

		public static (string MainMessage, string SubMessage) GetMessagePair(CapturingNoticeType type)
		{
			if (_messageMap.TryGetValue(type, out var val))
				return (val.MainMessage, val.SubMessage);
			return (string.Empty, string.Empty);
		}
	}
}
