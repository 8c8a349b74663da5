/*
 * Returns a QR code image in a requested colour, with the encoded data chosen by the
 * implementation.
 */
using System.Drawing;

namespace ObsaDex.MobileConnect
{
	public interface IQRCodeProvider
	{
		Image GetQRImage(Color expectedColor);
	}
}
