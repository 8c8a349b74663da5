/*
 * Base for a formatting rule tied to a substring. Subclasses implement Apply and find their range
 * with GetBeginIndex and GetEndIndex.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CaptureDotNet.Controls.FormattedTextControls
{
	public abstract class FormattedTextSection : UserControl
	{
		public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(FormattedTextSection));
		public string Text
		{
			get
			{
				return (string)GetValue(TextProperty);
			}
			set
			{
				SetValue(TextProperty, value);
			}
		}

		/// <summary>
		/// Returns the index of the first occurrence only, or -1 when Text is null or absent.
		/// </summary>
		protected int GetBeginIndex(FormattedText textToFormat)
		{
			int result;
			if (this.Text == null)
			{
				result = -1;
			}
			else
			{
				result = textToFormat.Text.IndexOf(this.Text);
			}
			return result;
		}

		/// <summary>
		/// The end is exclusive: begin plus the length of Text, otherwise -1. For example, "abc"
		/// found at 2 gives 5.
		/// </summary>
		protected int GetEndIndex(FormattedText textToFormat)
		{
			int result = -1;
			if (this.Text != null)
			{
				int beginIndex = this.GetBeginIndex(textToFormat);
				if (beginIndex != -1)
				{
					result = beginIndex + this.Text.Length;
				}
				else
				{
					result = beginIndex;
				}
			}
			return result;
		}

		public abstract void Apply(FormattedText textToFormat);
	}
}
