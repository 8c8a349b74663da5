// Stand-in for the capture engine's IProgressWindowController: draws the emoji text into a bitmap of the asked size and hands back its HBITMAP.
using System;
using System.Drawing;
using System.Drawing.Text;
using CaptureDotNet.ProgressWindow;

namespace CaptureEngine
{
	public class ProgressWindowController : IProgressWindowController
	{
		public IntPtr GetEmoji(int size, string emoji)
		{
			if (size <= 0 || string.IsNullOrEmpty(emoji))
				return IntPtr.Zero;
			using (var bitmap = new Bitmap(size, size))
			using (var graphics = Graphics.FromImage(bitmap))
			using (var font = new Font(FontFamily.GenericSansSerif, size * 0.6f, GraphicsUnit.Pixel))
			{
				graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
				graphics.DrawString(emoji, font, Brushes.Black, new RectangleF(0, 0, size, size),
					new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center });
				return bitmap.GetHbitmap(Color.Transparent);
			}
		}
	}
}
