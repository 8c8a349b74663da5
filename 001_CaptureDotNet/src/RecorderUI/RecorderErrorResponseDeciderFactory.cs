namespace CaptureDotNet.RecorderUI
{

using SnagitCommonDotNet.Redirect;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.Wrappers;

/// <summary>
/// Handles creating instances of IRecorderErrorResponseDecider interface
/// </summary>
public class RecorderErrorResponseDeciderFactory : IRecorderErrorResponseDeciderFactory
    {
    /// <summary>
    /// Method to implement for initializing an IRecorderErrorResponseDecider instance
    /// </summary>
    /// <param name="redirect">the redirects that should be available as responses, if needed</param>
    /// <returns>an IRecorderErrorResponseDecider</returns>
    public IRecorderErrorResponseDecider CreateIRecorderErrorResponseDecider ( IRedirect redirect ) => new RecorderErrorResponseDecider ( redirect );

    /// <summary>
    /// Method to implement for initializing an IRecorderErrorResponseDecider instance
    /// </summary>
    /// <param name="redirect">the redirects that should be available as responses, if needed</param>
    /// <param name="uiThreadDispatcher">dispatcher object to handle UI logic</param>
    /// <param name="waitHandle">wait handle controller</param>
    /// <returns>an IRecorderErrorResponseDecider</returns>
    public IRecorderErrorResponseDecider CreateIRecorderErrorResposneDecider ( IRedirect redirect , IDispatcher uiThreadDispatcher , IEventWaitHandle waitHandle ) => new RecorderErrorResponseDecider( redirect , uiThreadDispatcher , waitHandle );
    }
}
