// wrapper class for supporting TaskDialogs given native TaskDialog and callback (ATaskDialogObserver) pointers
internal class TaskDialogCallbackWrapper
{
#pragma warning disable 0169 // suppress "never read" warnings
  private unsafe ATaskDialogObserver* m_pObserver;        // for linking to the native callback implementation
  private unsafe AdWindowsTaskDialog* m_pTaskDialog;      // for referencing the primary native task dialog in the chain
#pragma warning restore

  /// <summary>
  /// Private, so only this class can create it. The raw pointers are stored unchecked and must
  /// outlive the wrapper.
  /// </summary>
  private unsafe TaskDialogCallbackWrapper(AdWindowsTaskDialog* taskDialog, ATaskDialogObserver* pObserver)
  {
    m_pObserver = pObserver;
    m_pTaskDialog = taskDialog;
  }
}
