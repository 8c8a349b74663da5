// Stand-in for the WPFResources.Controls spinners, converter and focus binding that TimeDelayPopupControl.xaml uses.
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace WPFResources.Controls
{
	/// <summary>True when every bound value is true.</summary>
	public class BooleanAndConverter : IMultiValueConverter
	{
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) => values.All(v => v is bool b && b);
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) => throw new NotSupportedException();
	}

	public class LabeledValueSpinner : Control
	{
		public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(int), typeof(LabeledValueSpinner),
			new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, null, (d, v) => Math.Max(((LabeledValueSpinner)d).MinValue, Math.Min(((LabeledValueSpinner)d).MaxValue, (int)v))));
		public int MinValue { get; set; }
		public int MaxValue { get; set; } = int.MaxValue;
		public int Value { get => (int)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
	}

	public class TimeSpinner : Control
	{
		public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(DateTime), typeof(TimeSpinner),
			new FrameworkPropertyMetadata(DateTime.Now, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
		public DateTime Value { get => (DateTime)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
		public Style ComboBoxStyle { get; set; }
	}

	/// <summary>Moves keyboard focus to the element when IsFocused becomes true.</summary>
	public static class FocusBinding
	{
		public static readonly DependencyProperty IsFocusedProperty = DependencyProperty.RegisterAttached("IsFocused", typeof(bool), typeof(FocusBinding),
			new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => { if ((bool)e.NewValue) (d as UIElement)?.Focus(); }));
		public static bool GetIsFocused(DependencyObject d) => (bool)d.GetValue(IsFocusedProperty);
		public static void SetIsFocused(DependencyObject d, bool value) => d.SetValue(IsFocusedProperty, value);
	}
}
