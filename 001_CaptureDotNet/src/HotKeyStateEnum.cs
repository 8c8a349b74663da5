using System.Diagnostics.CodeAnalysis;

namespace CaptureDotNet
{
	/// <summary>
	/// Dormant is the first member and therefore the default value, which the converter uses for
	/// unrecognised input. In DummyProfile, Assigning, Canceling and Deleting fall back to Dormant.
	/// </summary>
	public enum HotKeyStateEnum
	{
		/// <summary>
		/// no action
		/// </summary>
		Dormant,
		/// <summary>
		/// user is thinking about his new hot-key
		/// </summary>
		Waiting,
		/// <summary>
		/// user has pending hot-key, but the profile has a previously assigned one and wants to see, what will happen
		/// </summary>
		WaitAnother,
		/// <summary>
		/// user has seen the pending hot-key and we are clean and now we may assign it
		/// </summary>
		Pending,
		/// <summary>
		/// user has approved the new key to be assigned to the profile
		/// </summary>
		Assigning,
		/// <summary>
		/// user has cancelled the creation of new key
		/// </summary>
		Canceling,
		/// <summary>
		/// user wants the hotkey removed
		/// </summary>
		Deleting,
	}
}
