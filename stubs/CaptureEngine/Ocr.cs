// Stand-in for the capture engine's text capture (IOcr): no text is recognised; it keeps the options of the last request.
using SnagitCommonDotNet.OCR;

namespace CaptureEngine
{
	public class Ocr : IOcr
	{
		public (bool PreviewInEditor, bool DetectColors, bool CopyToClipboard, bool ShowProgress)? LastRequest { get; private set; }

		public void DoOcr(bool previewInEditor, bool detectColors, bool copyToClipboard, bool showProgress) =>
			LastRequest = (previewInEditor, detectColors, copyToClipboard, showProgress);
	}
}
