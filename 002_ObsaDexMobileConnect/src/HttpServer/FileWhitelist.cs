using System;
using System.Collections.Generic;
using System.IO;

namespace ObsaDex.MobileConnect.HttpServer
{
	/// <summary>
	/// Accepts a plain file name (no folder part) with a picture or video extension.
	/// </summary>
	public class FileWhitelist : IFileWhitelist
	{
		private static readonly HashSet<string> Extensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
		{
			".jpg", ".jpeg", ".png", ".gif", ".bmp", ".heic", ".heif", ".mp4", ".mov", ".m4v", ".3gp"
		};

		public bool IsValid(string fileName)
		{
			return !string.IsNullOrEmpty(fileName)
				&& fileName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0
				&& fileName.IndexOfAny(new[] { '/', '\\' }) < 0
				&& Extensions.Contains(Path.GetExtension(fileName));
		}
	}
}
