// Stand-in for SnagitCommonDotNet's IOcr: text capture, done by the capture engine.
namespace SnagitCommonDotNet.OCR
{
	public interface IOcr
	{
		void DoOcr(bool previewInEditor, bool detectColors, bool copyToClipboard, bool showProgress);
	}
}
