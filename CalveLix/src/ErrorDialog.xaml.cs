/*
 * Shows the given text in Message, and the OK button closes the window. The main window opens it
 * modally.
 */
using System.Windows;

namespace CalveLix
{
  /// <summary>
  /// Interaction logic for ErrorDialog.xaml
  /// </summary>
  public partial class ErrorDialog : Window
  {
    public ErrorDialog(string message)
    {
      InitializeComponent();
      Message.Text = message;
    }

    private void ButtonOk_Click(object sender, RoutedEventArgs e)
    {
      Close();
    }
  }
}
