/*
 * Data types for capture devices: a webcam entry with a display name and device path, plus
 * wrappers holding lists of webcams and of microphone names.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CaptureDotNet
{
	[Serializable]
	public class WebcamInfo
	{
		public WebcamInfo(WebcamInfo info)
		{
			DisplayName = info.DisplayName;
			DevicePath = info.DevicePath;
		}

		public WebcamInfo()
		{
		}

		public string DisplayName { get; set; }
		public string DevicePath { get; set; }

		/// <summary>
		/// Equality ignores DisplayName and compares lowercased device paths, so paths "CAM" and
		/// "cam" count as the same webcam.
		/// </summary>
		public override bool Equals(object obj)
		{
			WebcamInfo webcamInfo = obj as WebcamInfo;
			if (webcamInfo == null)
			{
				return false;
			}

			return DevicePath.ToLower() == webcamInfo.DevicePath.ToLower();
		}

		/// <summary>
		/// Hashes the same lowercased path as Equals, so equal entries hash alike in sets and
		/// dictionaries.
		/// </summary>
		public override int GetHashCode()
		{
			return DevicePath.ToLower().GetHashCode();
		}
	}

	public class WebcamInfoList
	{
		public List<WebcamInfo> Webcams
		{
			get; set;
		}
	}

	public class MicrophoneInfoList
	{
		public List<string> Microphones
		{
			get; set;
		}
	}
}
