using System;
using System.Windows;

namespace CaptureDotNet
{
    /// <summary>
    /// This is an application object that understands how to initialize the iconography resource dictionary.  It exists
    /// w/in the capture WPF project. It will new itself if no applicaton object exists at the time of construction.
    /// </summary>
    public class CaptureApplication : Application
    {
        /// <summary>
        /// Construct a CaptureApplicaton if one does not exist.
        /// </summary>
        public static void EnsureCreated()
        {
            // Only one Application may exist per AppDomain, so the check keeps a host's own
            // application object untouched and creates this one only when none is present.
            if(Application.Current == null)
            {
                // The new instance is not kept here because the Application constructor registers
                // it as Application.Current.
                new CaptureApplication();
            }
        }

        #region LifeCycle
        /// <summary>
        /// Construct a CaptureApplication instance.  This handles putting the iconography on top of the dictionaries.
        /// </summary>
        CaptureApplication()
        {
            // OnExplicitShutdown keeps this helper application from ending the process when its
            // windows close.
            this.ShutdownMode = ShutdownMode.OnExplicitShutdown;

            ResourceDictionary dictionary = new ResourceDictionary();
            // The pack URI must name the assembly and path exactly; a wrong path throws once the
            // dictionary loads.
            dictionary.Source = new Uri("pack://application:,,,/CaptureDotNet;component/OneClick/Resources/Iconography.xaml");
            // ensure the iconography of the CaptureApp is registered (for iconobar).
            Application.Current.Resources.MergedDictionaries.Add(dictionary);
        }
        #endregion
    }
}
