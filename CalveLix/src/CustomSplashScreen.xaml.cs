using System.Reflection;
using System.Windows;

namespace CalveLix
{
  /// <summary>
  /// Interaction logic for CustomSplashScreen.xaml
  /// </summary>
  public partial class CustomSplashScreen : Window
  {
    /// <summary>
    /// Shows the program's name and the version of this assembly while the main window is made.
    /// </summary>
    public CustomSplashScreen()
    {
      InitializeComponent();
      LabelVersion.Content = "Version " + Assembly.GetAssembly(typeof(MainWindow)).GetName().Version.ToString();
    }
  }
}
