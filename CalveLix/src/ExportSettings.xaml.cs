/*
 * Lets the user choose which sections to include in an export, and keeps each choice in a static
 * field shared by every instance of this dialog. The constructor loads the fields into the check
 * boxes. Box changes and label clicks write back to the fields. Export or Cancel sets
 * DialogResult, which closes a modal dialog with true or false.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CalveLix
{
    /// <summary>
    /// Interaction logic for ExportSettings.xaml
    /// </summary>
    public partial class ExportSettings : Window
    {

		/// <summary>
		/// These are static, so the choices carry over to the next time the dialog opens and can be
		/// read after it closes; each starts as true.
		/// </summary>
		public static Boolean IncludeFrontAndBackPage = true;
		public static Boolean IncludeDescription = true;
		public static Boolean IncludeProjectInformation = true;

		public ExportSettings()
        {
            InitializeComponent();

			// Shows the last remembered choices in the boxes.
			CheckBoxFontBackPage.IsChecked  = IncludeFrontAndBackPage;
			CheckBoxDescription.IsChecked = IncludeDescription;
			CheckBoxProjectInformation.IsChecked = IncludeProjectInformation;
		}

		private void ButtonCancel_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
		}

		private void ButtonExport_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = true;
		}

		private void CheckBoxFontBackPage_Checked(object sender, RoutedEventArgs e)
		{
			IncludeFrontAndBackPage = true;
		}

		private void CheckBoxFontBackPage_Unchecked(object sender, RoutedEventArgs e)
		{
			IncludeFrontAndBackPage = false;
		}

		private void LabelFontBackPage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// A label click toggles the option, then sets IsChecked to match; any Checked or
			// Unchecked handler this raises writes the same value back, so field and box stay in
			// step.
			IncludeFrontAndBackPage = !IncludeFrontAndBackPage;
			CheckBoxFontBackPage.IsChecked = IncludeFrontAndBackPage;
		}

		private void CheckBoxDescription_Checked(object sender, RoutedEventArgs e)
		{
			IncludeDescription = true;
		}

		private void CheckBoxDescription_Unchecked(object sender, RoutedEventArgs e)
		{
			IncludeDescription = false;
		}

		private void LabelDescription_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			IncludeDescription = !IncludeDescription;
			CheckBoxDescription.IsChecked = IncludeDescription;
		}

		private void CheckBoxProjectInformation_Checked(object sender, RoutedEventArgs e)
		{
			IncludeProjectInformation = true;
		}

		private void CheckBoxProjectInformation_Unchecked(object sender, RoutedEventArgs e)
		{
			IncludeProjectInformation = false;
		}

		private void LabelProjectInformation_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			IncludeProjectInformation = !IncludeProjectInformation;
			CheckBoxProjectInformation.IsChecked = IncludeProjectInformation;
		}
	}
}
