/*
 * Shows the fields of a project properties object in text boxes for editing; Save copies the text
 * back into that object and closes, while Cancel closes without writing anything.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace CalveLix
{
	/// <summary>
	/// Interaction logic for ProjectProperties.xaml
	/// </summary>
	public partial class ProjectProperties : Window
	{
		private ProjectData.ProjectProperties data;

		public ProjectProperties(ProjectData.ProjectProperties projectProperties)
		{
			InitializeComponent();

			data = projectProperties;

			UpdateData();
		}

		private void UpdateData()
		{
			LabelPrjectName.Text = data.Name;
			LabelVersion.Text = data.Version;
			LabelCalculationMadeBy.Text = data.Auther;
			LabelDate.Text = data.Date;
			LabelCompany.Text = data.Company;
		}

		private void SaveData()
		{
			// Every property is overwritten with its box text, even if unchanged; a cleared box
			// stores an empty string.
			data.Name = LabelPrjectName.Text;
			data.Version = LabelVersion.Text;
			data.Auther = LabelCalculationMadeBy.Text;
			data.Date = LabelDate.Text;
			data.Company = LabelCompany.Text;
		}

		private void ButtonSave_Click(object sender, RoutedEventArgs e)
		{
			Console.WriteLine("Save");
			SaveData();
			this.Close();
		}

		private void ButtonCancel_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}
	}

}
