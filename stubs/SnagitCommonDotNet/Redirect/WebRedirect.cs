// Stand-in for SnagitCommonDotNet's redirect service: opens <base address><redirect name> in the default browser; the base address is a setting (REDIRECT_BASE_ADDRESS, this machine by default).
using System;
using System.Diagnostics;

namespace SnagitCommonDotNet.Redirect
{
	public class WebRedirect : IRedirect
	{
		private readonly Uri _baseAddress;

		public WebRedirect(string baseAddress) => _baseAddress = new Uri(baseAddress);

		public void LaunchRedirect(string redirect) =>
			Process.Start(new ProcessStartInfo(new Uri(_baseAddress, Uri.EscapeDataString(redirect)).AbsoluteUri) { UseShellExecute = true });
	}
}
