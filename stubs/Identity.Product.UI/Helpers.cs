// Stand-in for the sign-in UI library's Helpers and Logging: only what this project calls.
using System;
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Windows;

namespace Identity.Product.UI
{
    public static class Helpers
    {
        /// <summary>True when a network is up; otherwise tells the user when asked to.</summary>
        public static bool HaveInternetConnection(bool tellUser)
        {
            if (NetworkInterface.GetIsNetworkAvailable())
                return true;
            if (tellUser)
                MessageBox.Show("No internet connection.");
            return false;
        }
    }
}

namespace Identity.Product.Logging
{
    public static class Log
    {
        public static void Error(string message)
        {
            Trace.TraceError(message);
        }

        public static void Warning(string message)
        {
            Trace.TraceWarning(message);
        }

        public static void Exception(Exception ex)
        {
            Trace.TraceError(ex.ToString());
        }
    }
}
