/*
 * Empty view model that adds no members to ViewModelBase.
 */
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Security;
using WPFCommonViewModel.ViewModel;
namespace CaptureDotNet.CaptureWindow
{
	public class EditEffectsViewModel : ViewModelBase
	{
	}
}
