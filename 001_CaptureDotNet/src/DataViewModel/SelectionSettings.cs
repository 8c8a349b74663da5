/*
 * Defines per-selection-mode capture settings objects and a factory that picks the right one. A
 * static table maps each (CaptureMode, SelectionMode) pair to a concrete SelectionSettings
 * subclass. FromMode looks the pair up and creates the mapped type, or returns null when the pair
 * is not listed. Each subclass holds bindable properties written through SetProperty. Clone gives
 * a member-wise copy, which subclasses holding reference-typed state extend. BindableRect is a
 * separate bindable rectangle with its own member-wise clone.
 */
using System;
using System.Collections.Generic;
using CodeGeneration;
using WPFCommonViewModel.ViewModel;

namespace CaptureDotNet.DataViewModel
{
	[GenerateInteropDataObject]
	public class SelectionSettings : ViewModelBase
	{
		/// <summary>
		/// Filled once in the static constructor and only read afterwards. Several keys share one
		/// type; for example, image OCR and all three region entries map to
		/// SelectionSettingsRegion.
		/// </summary>
		static private readonly Dictionary<Tuple<CaptureMode, SelectionMode>, Type> _selectionModeToSelectionSettingsMap;

        static SelectionSettings()
		{
			_selectionModeToSelectionSettingsMap = new Dictionary<Tuple<CaptureMode, SelectionMode>, Type>();
			_selectionModeToSelectionSettingsMap.Add(new Tuple<CaptureMode, SelectionMode>(CaptureMode.CaptureModeImage, SelectionMode.SelectionModeMenu), typeof(SelectionSettingsMenu));
			_selectionModeToSelectionSettingsMap.Add(new Tuple<CaptureMode, SelectionMode>(CaptureMode.CaptureModeImage, SelectionMode.SelectionModeScrollingWindow), typeof(SelectionSettingsScrollingWindow));
			_selectionModeToSelectionSettingsMap.Add(new Tuple<CaptureMode, SelectionMode>(CaptureMode.CaptureModeImage, SelectionMode.SelectionModeRegion), typeof(SelectionSettingsRegion));
			_selectionModeToSelectionSettingsMap.Add(new Tuple<CaptureMode, SelectionMode>(CaptureMode.CaptureModeImage, SelectionMode.SelectionModeWindow), typeof(SelectionSettingsWindow));
			_selectionModeToSelectionSettingsMap.Add(new Tuple<CaptureMode, SelectionMode>(CaptureMode.CaptureModeImage, SelectionMode.SelectionModeClipboard), typeof(SelectionSettingsClipboard));
			// OCR reuses the region settings type, so FromMode(CaptureModeImage, SelectionModeOcr)
			// yields a SelectionSettingsRegion.
			_selectionModeToSelectionSettingsMap.Add(new Tuple<CaptureMode, SelectionMode>(CaptureMode.CaptureModeImage, SelectionMode.SelectionModeOcr), typeof(SelectionSettingsRegion));
			_selectionModeToSelectionSettingsMap.Add(new Tuple<CaptureMode, SelectionMode>(CaptureMode.CaptureModeVideo, SelectionMode.SelectionModeRegion), typeof(SelectionSettingsRegion));
			_selectionModeToSelectionSettingsMap.Add(new Tuple<CaptureMode, SelectionMode>(CaptureMode.CaptureModeVideo, SelectionMode.SelectionModeWindow), typeof(SelectionSettingsForVideoWindowDM));
			_selectionModeToSelectionSettingsMap.Add(new Tuple<CaptureMode, SelectionMode>(CaptureMode.CaptureModeAllInOne, SelectionMode.SelectionModeRegion), typeof(SelectionSettingsRegion));
			_selectionModeToSelectionSettingsMap.Add(new Tuple<CaptureMode, SelectionMode>(CaptureMode.CaptureModeAllInOne, SelectionMode.SelectionModeWindow), typeof(SelectionSettingsForVideoWindowDM));
		}

		/// <summary>
		/// MemberwiseClone copies fields as they are, so reference-typed fields stay shared between
		/// the original and the copy unless an override replaces them, as
		/// SelectionSettingsForVideoWindowDM does.
		/// </summary>
		public virtual SelectionSettings Clone()
		{
			return (SelectionSettings) MemberwiseClone();
		}
					
		/// <summary>
		/// Tuple equality compares items, so a freshly built key finds an entry added in the static
		/// constructor. Pairs not in the table, such as (CaptureModeVideo, SelectionModeMenu),
		/// return null, and callers must handle that. Activator.CreateInstance needs the mapped
		/// type to have a public parameterless constructor.
		/// </summary>
		public static SelectionSettings FromMode(CaptureMode captureMode, SelectionMode mode)
		{
			Tuple<CaptureMode, SelectionMode> key = new Tuple<CaptureMode, SelectionMode>(captureMode, mode);
			if (_selectionModeToSelectionSettingsMap.ContainsKey(key))
			{
				return (SelectionSettings) Activator.CreateInstance(_selectionModeToSelectionSettingsMap[key]);
			}
			return null;
		}
	}

	[Serializable]
	[GenerateInteropDataObject]
	public class SelectionSettingsClipboard : SelectionSettings
	{
		private bool _listenToClipboard;

		public bool ListenToClipboard
		{
			get 
			{ 
				return _listenToClipboard;
			}
			set 
			{ 
				SetProperty(ref _listenToClipboard, value, "ListenToClipboard"); 
			}
		}
	}

	[Serializable]
	[GenerateInteropDataObject]
	public class SelectionSettingsForVideoWindowDM : SelectionSettings
	{
		/// <summary>
		/// New instances start at the prompt option until set otherwise.
		/// </summary>
		private WindowSelectionType _windowSelectionType = WindowSelectionType.WindowSelectionPrompt;

		WindowSizeSelectionType _windowSizeSelectionType;
		/// <summary>
		/// Excluded from binary serialization, so the field is null after deserialization; the
		/// WindowSize getter then supplies a fresh BindableSize.
		/// </summary>
		[NonSerialized]
		private BindableSize _windowSize;

		public WindowSelectionType WindowSelectionType
		{
			get
			{
				return _windowSelectionType;
			}
			set
			{
				// IsActiveWindow is announced only when SetProperty returns true, because it
				// depends on the selection type.
				if (SetProperty(ref _windowSelectionType, value, "WindowSelectionType"))
				{
					OnPropertyChanged("IsActiveWindow");
				}
			}
		}

		public WindowSizeSelectionType  WindowSizeSelectionType
		{
			get
			{
				return _windowSizeSelectionType;
			}
			set
			{
				SetProperty(ref _windowSizeSelectionType, value, "WindowSizeSelectionType");
			}
		}

		public BindableSize WindowSize
		{
			get
			{
				// Lazy creation means readers never get null, even right after deserialization or
				// after the property was set to null.
				if (_windowSize == null)
				{
					_windowSize = new BindableSize();
				}
				return _windowSize;
			}
			set
			{
				SetProperty(ref _windowSize, value, "WindowSize");
			}
		}

		/// <summary>
		/// The base clone shares _windowSize with the original, so the copy is given the result of
		/// WindowSize.Clone() instead. Reading WindowSize here first creates a size object if the
		/// field was null.
		/// </summary>
		public override SelectionSettings Clone()
		{
			var copy = (SelectionSettingsForVideoWindowDM) base.Clone();
			copy.WindowSize = WindowSize.Clone();
			return copy;
		}
	}

	[Serializable]
	[GenerateInteropDataObject]
	public class SelectionSettingsMenu : SelectionSettings
	{
		private bool _includeMenuBar;
		private bool _captureCascadedMenus;

		public bool IncludeMenuBar
		{
			get
			{
				return _includeMenuBar;
			}
			set
			{
				SetProperty(ref _includeMenuBar, value, "IncludeMenuBar");
			}
		}

		public bool CaptureCascadedMenus
		{
			get
			{
				return _captureCascadedMenus;
			}
			set
			{
				SetProperty(ref _captureCascadedMenus, value, "CaptureCascadedMenus");
			}
		}
	}

	[GenerateInteropDataObject]
	public class BindableRect : ViewModelBase
	{
		private int _left;
		private int _top;
		/// <summary>
		/// A new rect defaults to 800 by 600 at origin 0,0.
		/// </summary>
		private int _width = 800;
		private int _height = 600;

		public int Left
		{
			get { return _left; }
			set { SetProperty(ref _left, value, "Left");  }
		}
		public int Top
		{
			get { return _top; }
			set { SetProperty(ref _top, value, "Top");  }
		}
		public int Width
		{
			get { return _width; }
			set { SetProperty(ref _width, value, "Width");  }
		}
		public int Height
		{
			get { return _height; }
			set { SetProperty(ref _height, value, "Height");  }
		}

		/// <summary>
		/// All four fields are ints, so the member-wise copy is independent of the source.
		/// </summary>
		public BindableRect Clone()
		{
			return (BindableRect) MemberwiseClone();
		}
	}
}
