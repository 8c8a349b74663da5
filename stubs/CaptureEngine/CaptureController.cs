// Stand-in for the capture engine's ICaptureController: answers from what it was given and from its own state; it has no windows of its own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using CaptureDotNet;
using CaptureDotNet.DataViewModel;
using SnagitCommonDotNet.Registry;

namespace CaptureEngine
{
	public class CaptureController : ICaptureController
	{
		private readonly bool _isRegistered;

		/// <param name="isRegistered">The registration state the program was given; nothing here changes it.</param>
		public CaptureController(bool isRegistered) => _isRegistered = isRegistered;

		/// <summary>Where the other capture program's window is; empty when it isn't running.</summary>
		public Rect JingPosition { get; set; } = Rect.Empty;

		public bool CaptureInProgress { get; set; }

		public bool HotkeysSuppressed { get; private set; }

		public FileType? LastUsedFileType { get; set; }

		public List<string> ImportedLegacyProfiles { get; } = new List<string>();

		public Rect GetJingPosition() => JingPosition;

		public void ForegroundWindows() { }

		public void OneClickAnimationCompleted() { }

		public string GetSettingsRegistryPath() => RegistryConfig.SettingsKeyPath;

		public bool CanRepositionCaptureWindow() => !CaptureInProgress;

		public bool IsRegistered() => _isRegistered;

		public void ImportLegacyProfile(string fileName) => ImportedLegacyProfiles.Add(fileName);

		public string GetAppDataLocalDir() =>
			Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ObsaDex", "Capture")).FullName;

		public void SelectFixedRegion() { }

		public string GetLastUsedFileType() => LastUsedFileType.HasValue ? GetFileTypeDisplayName(LastUsedFileType.Value) : string.Empty;

		public string GetFileTypeDisplayName(FileType fileType) => fileType.ToString();

		public void ShowAutoNamingDialog(string presetId, ShareAutoNameSettings autoNameSettings) { }

		public void SuppressHotkeys(bool suppress) => HotkeysSuppressed = suppress;
	}
}
