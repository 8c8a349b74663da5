/*
 * Draws one string as WPF FormattedText, then lets each child section restyle part of it before
 * drawing. Every registered property change calls InvalidateVisual. OnRender then rebuilds the
 * FormattedText from Text, the font settings and the size limits, applies the sections in
 * collection order, and draws the result at Left/Top or at a centered offset. Sections come from
 * XAML children through the Sections collection, which the constructor creates with this control
 * as parent.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CaptureDotNet.Controls.FormattedTextControls
{
	/// <summary>
	/// Child elements written inside this control in XAML go into Sections.
	/// </summary>
	[System.Windows.Markup.ContentProperty("Sections")]
	public class FormattedTextControl : UserControl
	{
		/// <summary>
		/// Each property is marked as affecting render and also calls OnTextInvalidated, so any
		/// change redraws the text. MaxTextWidth and MaxTextHeight default to 240.
		/// </summary>
		public static readonly DependencyProperty TextAlignmentProperty = DependencyProperty.Register("TextAlignment", typeof(TextAlignment), typeof(FormattedTextControl), new FrameworkPropertyMetadata(TextAlignment.Left, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(FormattedTextControl.OnTextInvalidated)));
		public static readonly DependencyProperty LeftProperty = DependencyProperty.Register("Left", typeof(int), typeof(FormattedTextControl), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(FormattedTextControl.OnTextInvalidated)));
		public static readonly DependencyProperty MaxTextHeightProperty = DependencyProperty.Register("MaxTextHeight", typeof(int), typeof(FormattedTextControl), new FrameworkPropertyMetadata(240, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(FormattedTextControl.OnTextInvalidated)));
		public static readonly DependencyProperty MaxTextWidthProperty = DependencyProperty.Register("MaxTextWidth", typeof(int), typeof(FormattedTextControl), new FrameworkPropertyMetadata(240, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(FormattedTextControl.OnTextInvalidated)));
		public static readonly DependencyProperty SectionsProperty = DependencyProperty.Register("Sections", typeof(FormattedTextSectionCollection), typeof(FormattedTextControl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(FormattedTextControl.OnTextInvalidated)));
		public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(FormattedTextControl), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(FormattedTextControl.OnTextInvalidated)));
		public static readonly DependencyProperty TopProperty = DependencyProperty.Register("Top", typeof(int), typeof(FormattedTextControl), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(FormattedTextControl.OnTextInvalidated)));
		/// <summary>
		/// A plain property with no change callback, so setting it redraws nothing until the next
		/// render. When it is true, Left is ignored.
		/// </summary>
		public bool AutoAdjustLeft
		{
			get;
			set;
		}

		public TextAlignment TextAlignment
		{
			get
			{
				return (TextAlignment)base.GetValue(FormattedTextControl.TextAlignmentProperty);
			}
			set
			{
				base.SetValue(FormattedTextControl.TextAlignmentProperty, value);
			}
		}

		public int Left
		{
			get
			{
				return (int)base.GetValue(FormattedTextControl.LeftProperty);
			}
			set
			{
				base.SetValue(FormattedTextControl.LeftProperty, value);
			}
		}

		public int MaxTextHeight
		{
			get
			{
				return (int)base.GetValue(FormattedTextControl.MaxTextHeightProperty);
			}
			set
			{
				base.SetValue(FormattedTextControl.MaxTextHeightProperty, value);
			}
		}

		public int MaxTextWidth
		{
			get
			{
				return (int)base.GetValue(FormattedTextControl.MaxTextWidthProperty);
			}
			set
			{
				base.SetValue(FormattedTextControl.MaxTextWidthProperty, value);
			}
		}

		public FormattedTextSectionCollection Sections
		{
			get
			{
				return (FormattedTextSectionCollection)base.GetValue(FormattedTextControl.SectionsProperty);
			}
			set
			{
				base.SetValue(FormattedTextControl.SectionsProperty, value);
			}
		}

		public string Text
		{
			get
			{
				return (string)base.GetValue(FormattedTextControl.TextProperty);
			}
			set
			{
				base.SetValue(FormattedTextControl.TextProperty, value);
			}
		}

		public int Top
		{
			get
			{
				return (int)base.GetValue(FormattedTextControl.TopProperty);
			}
			set
			{
				base.SetValue(FormattedTextControl.TopProperty, value);
			}
		}

		public FormattedTextControl()
		{
			// Replaces the null default so OnRender can enumerate Sections straight away.
			// Assigning another collection later also triggers a redraw.
			this.Sections = new FormattedTextSectionCollection(this);
			this.AutoAdjustLeft = false;
		}

		/// <summary>
		/// Builds a fresh FormattedText on every call, so formatting applied by sections never
		/// carries over between renders.
		/// </summary>
		protected override void OnRender(DrawingContext drawingContext)
		{
			FormattedText defaultFormatting = this.GetDefaultFormatting();
			// Sections run in order, and a later section overrides an earlier one where their
			// ranges overlap. Children that are not FormattedTextSection are skipped.
			foreach (object current in this.Sections)
			{
				FormattedTextSection formattedTextSection = current as FormattedTextSection;
				if (formattedTextSection != null)
				{
					formattedTextSection.Apply(defaultFormatting);
				}
			}
			// With AutoAdjustLeft, the text starts half its maximum width left of the origin. For
			// example, MaxTextWidth 240 gives x = -120, which centers the 240-wide layout box on x
			// = 0.
			int x = this.AutoAdjustLeft ? (-this.MaxTextWidth / 2) : this.Left;
			drawingContext.DrawText(defaultFormatting, new Point(x, this.Top));
		}

		/// <summary>
		/// Shared change callback for every registered property; it forces OnRender to run again.
		/// </summary>
		protected static void OnTextInvalidated(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((FormattedTextControl)d).InvalidateVisual();
		}

		/// <summary>
		/// Font style and stretch are always Normal; only family, weight, size and foreground come
		/// from the control.
		/// </summary>
		protected FormattedText GetDefaultFormatting()
		{
			// Culture is fixed to en-us and flow to left-to-right regardless of the control's own
			// settings. A null Text draws as empty text.
			return new FormattedText(this.Text ?? string.Empty, CultureInfo.GetCultureInfo("en-us"), FlowDirection.LeftToRight, new Typeface(this.FontFamily, FontStyles.Normal, this.FontWeight, FontStretches.Normal), this.FontSize, this.Foreground)
			{
				MaxTextWidth = this.MaxTextWidth,
				MaxTextHeight = this.MaxTextHeight,
				TextAlignment = this.TextAlignment
			};
		}
	}
}
