// Stand-in for SnagitCommonDotNet's video-from-images model: the background colour behind the images.
using System.Windows.Media;

namespace SnagitCommonDotNet.VideoFromImages
{
	/// <summary>Registered in the container while a video is made from images.</summary>
	public class VideoFromImagesViewModel
	{
		public Color? BackgroundColor { get; set; }
	}

	public class VideoFromImagesPosition
	{
	}
}
