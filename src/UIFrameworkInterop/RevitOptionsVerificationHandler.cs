using Autodesk.Internal.Windows;

#region Task Dialog Options Handler
/// <summary>
/// This class implements the handling for the Options checkbox in the Task dialog
/// </summary>
internal class RevitOptionsVerificationHandler : ITaskDialogVerificationHandler
{
    /// <summary>
    /// Static and writable, so one change affects every handler instance.
    /// </summary>
    protected static string ProfileSection = "DNSM";
    protected string m_optionName;

    /// <summary>
    /// Initializes a new instance of the RevitOptionsVerificationHandler class.
    /// </summary>
    /// <param name="optionName">The option name</param>
    public RevitOptionsVerificationHandler(string optionName)
    {
        m_optionName = optionName;
    }

    /// <summary>
    /// Does nothing here; subclasses override it to act on the dialog id, handler data and content.
    /// </summary>
    public virtual void SetData(string sDlgId, string sVerificationHandlerData, string sDlgContent)
    {
    }
}
#endregion
