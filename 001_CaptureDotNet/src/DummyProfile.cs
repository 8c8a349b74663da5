using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using CaptureDotNetRes;
using SnagitCommonDotNet.Utilities;

namespace CaptureDotNet
{
	/// <summary>
	/// The dummy profile. For exercising only, does not access Snagit infrastructure at all.
	/// </summary>
	public class DummyProfile : IProfile, INotifyPropertyChanged
	{
		#region Members
		private string _hotKeyError;
		private Key _hotKey;
		private ModifierKeys _hotKeyModifiers;
		private HotKeyStateEnum _hotKeyState;
		private bool _hotKeyValid = true;
		/// <summary>
		/// Shared by every instance. A key and modifier pair can belong to only one instance at a
		/// time. Struct keys compare Key and Modifiers field by field.
		/// </summary>
		private static readonly Dictionary<KeyStroke, DummyProfile> _cache = new Dictionary<KeyStroke, DummyProfile>();

		#region Key stroke struct
		private struct KeyStroke
		{
			public Key Key;
			public ModifierKeys Modifiers;
		}
		#endregion
		#endregion

		#region Construction
		public DummyProfile()
		{
			Outputs = new List<Guid>();
		}

		#region Overrides
		public void LoadProfileConfig()
		{
		}

		/// <summary>
		/// Returns false if any instance already holds the stroke, including this one. Key.None
		/// with no modifiers is registered like any other stroke.
		/// </summary>
		public bool SaveProfileConfig()
		{
			KeyStroke key = new KeyStroke { Key = this.HotKey, Modifiers = this.HotKeyModifiers };
			if (_cache.ContainsKey(key))
			{
				return false;
			}

			_cache[key] = this;
			return true;
		}
		#endregion
		#endregion

		#region Events
		public event PropertyChangedEventHandler PropertyChanged;

		private void OnPropertyChanged( string propertyName )
		{
			PropertyChangedEventHandler handler = this.PropertyChanged;
			if (handler != null)
			{
				handler( this, new PropertyChangedEventArgs( propertyName ) );
			}
		}
		#endregion

		#region Properties
		public string Name { get; set; }
		public string Tooltip { get; set; }
		public CaptureMode Mode { get; set; }
		public IList<Guid> Outputs { get; set; }
		public string ProfileId { get; set; }

		#region Observables
		/// <summary>
		/// The hot-key 
		/// </summary>
		public Key HotKey
		{
			get
			{
				return this._hotKey;
			}
			set
			{
				if (this._hotKey == value)
				{
					return;
				}
				this._hotKey = value;

				this.OnPropertyChanged( "HotKey" );

				// Clearing the key starts deletion, after the HotKey notification has gone out.
				if (this._hotKey == Key.None)
				{
					this.HotKeyState = HotKeyStateEnum.Deleting;
				}
			}
		}

		/// <summary>
		/// The global hot-key modifiers
		/// </summary>
		public ModifierKeys HotKeyModifiers
		{
			get
			{
				return this._hotKeyModifiers;
			}
			set
			{
				if (this._hotKeyModifiers == value)
				{
					return;
				}
				this._hotKeyModifiers = value;

				this.OnPropertyChanged( "HotKeyModifiers" );
			}
		}

		/// <summary>
		/// The hot-key to be defined, user has specified it but not assigned to any yet. Not needed for real work, used for the visual design...
		/// </summary>
		public Key? PendingKey
		{
			get
			{
				return this._pendingHotKey;
			}

			set
			{
				if (this._pendingHotKey == null && value == null)
				{
					return;
				}

				if (this._pendingHotKey != null && value != null
				 && this._pendingHotKey.Value == value.Value)
				{
					return;
				}

				this._pendingHotKey = value;

				this.OnPropertyChanged( "PendingKey" );

				// Setting a pending key moves the state to Pending. Clearing it leaves the state
				// unchanged.
				if (this._pendingHotKey != null)
				{
					this.HotKeyState = HotKeyStateEnum.Pending;
				}
			}
		}
		private Key? _pendingHotKey;

		/// <summary>
		/// The modifier keys for the hot-key to be defined, user has specified it but not assigned to any yet. Not needed for real work, used for the visual design...
		/// </summary>
		public ModifierKeys PendingModifiers
		{
			get
			{
				return this._pendingModifiers;
			}
			set
			{
				if (this._pendingModifiers == value)
				{
					return;
				}
				this._pendingModifiers = value;

				this.OnPropertyChanged( "PendingModifiers" );
			}
		}
		private ModifierKeys _pendingModifiers;

		/// <summary>
		/// We've got an assignment event coming up, we need to react to it...
		/// </summary>
		public HotKeyStateEnum HotKeyState
		{
			get
			{
				return this._hotKeyState;
			}
			set
			{
				if (this._hotKeyState == value)
				{
					return;
				}
				this._hotKeyState = value;

				this.OnPropertyChanged( "HotKeyState" );

				// OnNewHotKeyState may set the state again from inside this setter, so listeners
				// see the transient state followed by Dormant.
				this.OnNewHotKeyState();
			}
		}
		private void OnNewHotKeyState()
		{
			// Waiting and WaitAnother drop the pending key but stay in their state. Dormant and
			// Pending need no action.
			switch (this.HotKeyState)
			{
				case HotKeyStateEnum.Waiting:
				case HotKeyStateEnum.WaitAnother:
					this.Cancel();
					break;
				case HotKeyStateEnum.Assigning:
					this.Assign();
					this.HotKeyState = HotKeyStateEnum.Dormant;
					break;
				case HotKeyStateEnum.Canceling:
					this.Cancel();
					this.HotKeyState = HotKeyStateEnum.Dormant;
					break;
				case HotKeyStateEnum.Deleting:
					this.Delete();
					this.HotKeyState = HotKeyStateEnum.Dormant;
					break;
			}
		}
		
		/// <summary>
		/// The hot-key has a potential problem related to assigning it: may be used by another application, may clash with another shortcut/profile in S+ 
		/// </summary>
		public bool HotKeyValid
		{
			get
			{
				return this._hotKeyValid;
			}
			set
			{
				if (this._hotKeyValid == value)
				{
					return;
				}
				this._hotKeyValid = value;

				this.OnPropertyChanged( "HotKeyValid" );

				if (this._hotKeyValid)
				{
					this.HotKeyError = string.Empty;
				}
			}
		}

		/// <summary>
		/// The error message explaining why the hot-key could not be assigned.
		/// </summary>
		public string HotKeyError
		{
			get
			{
				return this._hotKeyError;
			}
			set
			{
				if (this._hotKeyError == value)
				{
					return;
				}
				this._hotKeyError = value;
				this.OnPropertyChanged( "HotKeyError" );
			}
		}

		/// <summary>
		/// PendingKey must have a value here. The new stroke is saved first, and the old one is
		/// released only if the save succeeds. On failure the original key is restored with the
		/// in-use error. The pending key is cleared either way.
		/// </summary>
		private void Assign()
		{
			Key origKey = this.HotKey;
			ModifierKeys origMods = this.HotKeyModifiers;

			this.HotKey = this.PendingKey.Value;
			this.HotKeyModifiers = this.PendingModifiers;

			// A true result also clears HotKeyError through the HotKeyValid setter.
			this.HotKeyValid = this.SaveProfileConfig();
			if (this.HotKeyValid)
			{
				this.Release(origKey, origMods);
			}
			else
			{
				this.HotKeyError = CaptureDotNetRes.OneClick.HotkeyInUse;
				this.HotKey = origKey;
				this.HotKeyModifiers = origMods;
			}

			this.Cancel();
		}

		/// <summary>
		/// Drops the stroke from the cache only while this instance holds it; another one may hold
		/// the same stroke, e.g. the empty one after deleting its key.
		/// </summary>
		private void Release(Key key, ModifierKeys modifiers)
		{
			KeyStroke stroke = new KeyStroke { Key = key, Modifiers = modifiers };
			if (_cache.TryGetValue(stroke, out DummyProfile owner) && owner == this)
			{
				_cache.Remove(stroke);
			}
		}

		private void Cancel()
		{
			this.PendingKey = null;
			this.PendingModifiers = ModifierKeys.None;
		}

		private void Delete()
		{
			if (this.PendingKey != null)
			{
				// just drop the pending key, the designated one is unaffected...
				this.Cancel();
			}
			else
			{
				// The old stroke is released before the key is cleared. Setting Key.None would
				// request Deleting again, but the state is already Deleting, so the equality check
				// stops re-entry.
				this.Release(this.HotKey, this.HotKeyModifiers);

				this.HotKey = Key.None;
				this.HotKeyModifiers = ModifierKeys.None;

				// Registers the empty stroke, and the result is ignored.
				this.SaveProfileConfig();
			}
		}
		#endregion
		#endregion
	}
}
