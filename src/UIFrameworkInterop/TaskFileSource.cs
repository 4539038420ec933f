using System;

/// <summary>
/// Provides the Uri of the XAML file that holds the task file definitions.
/// </summary>
internal class TaskFileSource
{
  /// <summary>
  /// Cached Uri of the XAML file.
  /// </summary>
  private static System.Uri source = null;

  /// <summary>
  /// Return the Uri to this XAML file.
  /// </summary>
  public static System.Uri Source
  {
    get
    {
      // Built on first read and reused. The relative URI names a component inside the UIFramework
      // assembly.
      if (source == null)
      {
        source = new Uri("/UIFramework;component/ExternalXAML/TaskFiles.xaml", UriKind.Relative);
      }
      return source;
    }
  }
}
