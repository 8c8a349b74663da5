using CaptureDotNet.RecorderUI.ScreenDraw;
using ObsaDex.DependencyInjection;
using SnagitCommonDotNet;
using Xunit;

namespace CaptureDotNet.Tests
{
	/// <summary>
	/// The screen-draw annotation history as the program joins it: one instance from the container,
	/// written by the drawing window and read by the engine.
	/// </summary>
	public class ScreenDrawTests
	{
		[Fact]
		public void History_FromTheContainer_HoldsCommittedAnnotationsUntilReset()
		{
			Utils.DependencyInjection.Initialize();
			var history = Dependency.DependencyContainer.Resolve<IScreenDrawAnnotationHistory>();
			Assert.Same(history, Dependency.DependencyContainer.Resolve<IScreenDrawAnnotationHistory>());

			history.CommitAnnotations();
			Assert.False(history.LastCaptureHasAnnotations()); // committed but empty

			history.Reset();
			history.LastCaptureAnnotations.Annotations.Add(new ScreenDrawAnnotationInfo
			{
				Tool = ScreenDrawTool.Arrow, X1 = 1, Y1 = 2, X2 = 30, Y2 = 40,
				Foreground = new InteropColor { Red = 255 }
			});
			Assert.False(history.LastCaptureHasAnnotations()); // drawn but not committed

			history.CommitAnnotations();
			Assert.True(history.LastCaptureHasAnnotations());
			Assert.Equal(ScreenDrawTool.Arrow, history.LastCaptureAnnotations.Annotations[0].Tool);

			history.Reset();
			Assert.False(history.LastCaptureHasAnnotations());
			Assert.Empty(history.LastCaptureAnnotations.Annotations);
		}
	}
}
