/*
 * Asks the user to confirm removing a named item, putting the name into the heading and message.
 * Remove sets DialogResult to true and Cancel to false, which closes the modal window with that
 * result.
 */
using System.Windows;
using System.Windows.Controls;

namespace CalveLix
{
	/// <summary>
	/// Interaction logic for RemovalConfimation.xaml
	/// </summary>
	public partial class RemovalConfimation : Window
    {

		public RemovalConfimation(string name)
        {
            InitializeComponent();

			Heading.Content = "Remove \"" + name + "\"";
			Message.Text = "This will remove \"" + name + "\" and all input for \"" + name + "\".";

		}

		private void ButtonAdditionalEquipmentRemove_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = true;
		}

		private void ButtonAdditionalEquipmentCancel_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
		}
	}
}
