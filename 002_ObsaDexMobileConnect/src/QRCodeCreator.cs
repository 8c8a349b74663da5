using System.Drawing;
using System.IO;
using QRCoder;

namespace ObsaDex.MobileConnect
{
	/// <summary>
	/// Draws the QR code with QRCoder: modules in the given colour on white, with a quiet zone.
	/// QRCoder's PNG writer sets each module's pixels exactly (drawing with System.Drawing paths
	/// widens every dark module by a pixel under libgdiplus); the PNG is copied into a 32bpp bitmap.
	/// </summary>
	public class QRCodeCreator : IQRCodeCreator
	{
		private const int PixelsPerModule = 10;

		public Image GetQRImage(string dataToEncode, Color expectedColor)
		{
			using (var generator = new QRCodeGenerator())
			using (var data = generator.CreateQrCode(dataToEncode, QRCodeGenerator.ECCLevel.Q))
			using (var code = new PngByteQRCode(data))
			using (var stream = new MemoryStream(code.GetGraphic(PixelsPerModule, expectedColor, Color.White, true)))
			using (var png = Image.FromStream(stream))
				return new Bitmap(png);
		}
	}
}
