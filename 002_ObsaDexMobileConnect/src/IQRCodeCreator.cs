/*
 * Builds a QR code image from given data in a requested colour.
 */
using System.Drawing;

namespace ObsaDex.MobileConnect
{
	public interface IQRCodeCreator
	{
		Image GetQRImage(string dataToEncode, Color expectedColor);
	}
}
