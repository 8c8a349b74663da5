using System.Drawing;
using QRCoder;

namespace ObsaDex.MobileConnect
{
	/// <summary>
	/// Draws the QR code with QRCoder: modules in the given colour on white, with a quiet zone.
	/// </summary>
	public class QRCodeCreator : IQRCodeCreator
	{
		private const int PixelsPerModule = 10;

		public Image GetQRImage(string dataToEncode, Color expectedColor)
		{
			using (var generator = new QRCodeGenerator())
			using (var data = generator.CreateQrCode(dataToEncode, QRCodeGenerator.ECCLevel.Q))
			using (var code = new QRCode(data))
				return code.GetGraphic(PixelsPerModule, expectedColor, Color.White, true);
		}
	}
}
