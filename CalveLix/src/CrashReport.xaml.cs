/*
 * Shows the given crash message in a text box and closes when the exit button is clicked.
 */
using System.Windows;

namespace CalveLix
{
  /// <summary>
  /// Interaction logic for CrashReport.xaml
  /// </summary>
  public partial class CrashReport : Window
  {
    public CrashReport(string message)
    {
      InitializeComponent();
      TextBoxCrashReport.Text = message;
    }

    private void ButtonExit_Click(object sender, RoutedEventArgs e)
    {
      Close();
    }
  }
}
