/*
 * Sets Brush as the foreground on the first match of the section's Text in the rendered text.
 * Nothing changes when Text is null or not found.
 */
using System.Windows;
using System.Windows.Media;

namespace CaptureDotNet.Controls.FormattedTextControls
{
	public class ForegroundBrushFormatting : FormattedTextSection
	{
		public static readonly DependencyProperty BrushProperty = DependencyProperty.Register("Brush", typeof(Brush), typeof(ForegroundBrushFormatting));
		public Brush Brush
		{
			get
			{
				return (Brush)GetValue(BrushProperty);
			}
			set
			{
				SetValue(BrushProperty, value);
			}
		}

		public override void Apply(FormattedText textToFormat)
		{
			int beginIndex = this.GetBeginIndex(textToFormat);
			int endIndex = this.GetEndIndex(textToFormat);
			if (beginIndex != -1)
			{
				// For "Hello world" and Text "world", the brush covers 5 characters starting at
				// index 6.
				textToFormat.SetForegroundBrush(this.Brush, beginIndex, endIndex - beginIndex);
			}
		}
	}
}
