// Stand-in for SnagitCommonDotNet.Behaviors.FadeInOnLoadBehavior: 001 names only the type (as a dependency property owner).
using System.Windows;
using Microsoft.Xaml.Behaviors;

namespace SnagitCommonDotNet.Behaviors
{
	public class FadeInOnLoadBehavior : Behavior<FrameworkElement>
	{
	}
}
