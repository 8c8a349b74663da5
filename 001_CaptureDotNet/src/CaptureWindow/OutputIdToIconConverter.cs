/*
 * One-way WPF converter that turns an output name into that output's icon bitmap by searching the
 * enabled outputs.
 */
using SnagitCommonDotNet.Outputs;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.Versioning;
using System.Security;
using System.Windows;
using System.Windows.Data;
namespace CaptureDotNet.CaptureWindow
{
	public class OutputIdToIconConverter : IValueConverter
	{
		/// <summary>
		/// Resolved once, when the type is first used, and shared by every converter instance.
		/// </summary>
		private static readonly IOutputManager _outputManager = ObsaDex.DependencyInjection.Dependency.DependencyContainer.Resolve<IOutputManager>();

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Titles are matched ignoring case; no match, including a null value, falls back to
			// the icon of OutputViewModel.None.
			string id = value?.ToString();
			return (_outputManager.ViewModel.EnabledOutputs.FirstOrDefault((OutputViewModel a) => a.Title.Equals(id, StringComparison.OrdinalIgnoreCase)) ?? OutputViewModel.None)?.IconBitmap;
		}

		/// <summary>
		/// Converting back is unsupported; two-way bindings throw here.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
