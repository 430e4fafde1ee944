/*
 * Shows a header and body text in a window that closes on Escape, on a mouse button press, or when
 * it loses activation to another window.
 */
using System.Windows;

namespace CalveLix
{
  /// <summary>
  /// Interaction logic for HelpDialog.xaml
  /// </summary>
  public partial class HelpDialog : Window
  {
    /// <summary>
    /// Set before each explicit Close so the Deactivated handler, which closing can raise, does not
    /// call Close again.
    /// </summary>
    bool closing = false;

    public HelpDialog(string header, string body)
    {
      InitializeComponent();
      PreviewKeyDown += new System.Windows.Input.KeyEventHandler(HandleEsc);
      LabelHeader.Content = header;
      TextBody.Text = body;
    }

    private void HandleEsc(object sender, System.Windows.Input.KeyEventArgs e)
    {
      if (e.Key == System.Windows.Input.Key.Escape)
      {
        closing = true;
        Close();
      }
    }

    private void Window_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
      closing = true;
      Close();
    }

    private void Window_Deactivated(object sender, System.EventArgs e)
    {
      if (!closing)
      {
        Close();
      }
    }
  }
}
