// Stand-in for the capture engine's text capture (IOcr): no text is recognised.
using SnagitCommonDotNet.OCR;

namespace CaptureEngine
{
	public class Ocr : IOcr
	{
		public void DoOcr(bool previewInEditor, bool detectColors, bool copyToClipboard, bool showProgress) { }
	}
}
