/*
 * Edits one ProjectData in the main window. The pool hall and outside values sit in fixed boxes,
 * and each pool, jacuzzi and slide gets a bordered block of controls that is rebuilt whenever
 * projectData or its lists change. Every control writes straight into the model through a setter
 * delegate, and each accepted edit recomputes the evaporation labels and looks up a unit for the
 * solution picked in SolutionSelection. Menus create a project, open and save it as a binary file,
 * and export a PDF report. A background Updater may offer an update, and that question is answered
 * on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using CalveLix.Report;
using Evaporators;
using Products.Dehumidification;
using Products.Ventilation;

namespace CalveLix
{
  /// <summary>
  /// Interaction logic for MainWindow.xaml
  /// </summary>
  public partial class MainWindow : Window
  {
    /// <summary>
    /// Index of each solution in SolutionSelection, matching the order of the ComboBoxItems in the
    /// XAML.
    /// </summary>
    private const int dehumidifier = 0;
    private const int dehumidifierWithOutdoorAir = 1;
    private const int ventilationUnit = 2;
    private const int ventilationUnitWithHeatPump = 3;

    /// <summary>
    /// A filter string pairs a description with a pattern, split by '|'. Open and save both use
    /// this one, so only .clx files are offered.
    /// </summary>
    private const string projectFileFilter = "CalveLix project (*.clx)|*.clx";
    /// <summary>
    /// Relative paths, handed to the report unchanged when the export settings ask for front and
    /// back pages.
    /// </summary>
    private const string frontPagePath = @"pages/FrontPage.pdf";
    private const string backPagePath = @"pages/BackPage.pdf";

    /// <summary>
    /// Stays null until the constructor has filled the catalogues, so the SelectionChanged raised
    /// by InitializeComponent is ignored.
    /// </summary>
    private ProjectData projectData;
    /// <summary>
    /// Unit catalogues, filled once in the constructor and kept across new and opened projects.
    /// GetSelectedUnit searches them.
    /// </summary>
    private Dehymidifiers dehymidifiers = new Dehymidifiers();
    private Ventilators ventilators = new Ventilators();
    /// <summary>
    /// Kept so the update handler can read Available and Window_Closed can call Abort.
    /// </summary>
    private Updater updater;

    /// <summary>
    /// Order matters here. InitializeComponent raises SelectionChanged while projectData is still
    /// null. The catalogues must be filled before NewProject, because its UpdateResults looks a
    /// unit up in them.
    /// </summary>
    public MainWindow()
    {
      InitializeComponent();
      dehymidifiers.PupulateWithDefaultData();
      ventilators.PupulateWithDefaultData();

      // These lambdas read the projectData field at call time, not the object present now. After
      // New or Open, the four boxes therefore write into the new project without being hooked
      // again.
      HookNumberBox(PoolHallTemperature, value => projectData.PoolHall.SetTemperature(value));
      HookNumberBox(PoolHallHymidity, value => projectData.PoolHall.SetHymidity(value));
      HookNumberBox(PoolHallVolume, value => projectData.PoolHall.SetVolume(value));
      HookNumberBox(OutsideMoistureContent, value => projectData.Outside.SetMoistureContent(value));

      NewProject();

      // The field is set before CheckForUpdate, so the handler can read updater.Available whenever
      // the event comes.
      updater = new Updater();
      updater.UpdateAvailable += Updater_UpdateAvailable;
      updater.CheckForUpdate();
    }

    /// <summary>
    /// Replaces the whole project with defaults. UpdateData then rebuilds every control, since the
    /// old pool, jacuzzi and slide blocks are bound to the old objects.
    /// </summary>
    private void NewProject()
    {
      projectData = new ProjectData();
      projectData.PupulateWithDefaultData();
      UpdateData();
    }

    /// <summary>
    /// Fills every input from the project and works out the results again.
    /// </summary>
    private void UpdateData()
    {
      // Each assignment that changes the text raises TextChanged. That runs NumberBoxChanged,
      // which feeds the value back through the model's setter.
      PoolHallTemperature.Text = projectData.PoolHall.GetTemperature().GetCelcius().ToString();
      PoolHallHymidity.Text = projectData.PoolHall.GetHymidity().ToString();
      PoolHallVolume.Text = projectData.PoolHall.GetVolume().ToString();
      OutsideMoistureContent.Text = projectData.Outside.GetMoistureContent().ToString();
      // The list blocks are rebuilt from the model. UpdateResults runs last, so the labels are
      // current even when no box text changed.
      UpdatePools();
      UpdateJacuzzis();
      UpdateSlides();
      UpdateResults();
    }

    /// <summary>
    /// Parses the box and hands the value to the model's setter. A value that does not parse or
    /// that the setter rejects marks the box invalid; on leaving the box a rejected value also
    /// shows its error. Each accepted value works out the results again.
    /// </summary>
    private void NumberBoxChanged(TextBox box, Action<double> setter, bool showError)
    {
      try
      {
        // Only FormatException from Parse and ArgumentOutOfRangeException from the setter are
        // handled here; any other exception propagates to the event's caller. Double.Parse uses
        // the current culture, and an empty box is only marked.
        setter(Double.Parse(box.Text));
        // Clearing the local value drops the InvalidTextBox style so the default style applies
        // again.
        box.ClearValue(TextBox.StyleProperty);
        // Results are recomputed only after the setter accepted the value. A rejected value leaves
        // the labels as they were.
        UpdateResults();
      }
      catch (ArgumentOutOfRangeException error)
      {
        box.Style = FindResource("InvalidTextBox") as System.Windows.Style;
        if (showError)
        {
          // The dialog text is the exception's ParamName, not its Message.
          ErrorDialog errorDialog = new ErrorDialog(error.ParamName);
          errorDialog.Owner = this;
          errorDialog.ShowDialog();
        }
      }
      catch (FormatException)
      {
        box.Style = FindResource("InvalidTextBox") as System.Windows.Style;
      }
    }

    private void HookNumberBox(TextBox box, Action<double> setter)
    {
      // Each box gets two handlers, so a value is parsed and set twice: once on every keystroke
      // and again on leaving the box.
      box.TextChanged += (sender, e) => NumberBoxChanged(box, setter, false);
      box.LostFocus += (sender, e) => NumberBoxChanged(box, setter, true);
    }

    /// <summary>
    /// The setter is a delegate bound to one model object, so the box stays tied to that object
    /// until its list is rebuilt.
    /// </summary>
    private TextBox CreateNumberBox(double value, Action<double> setter)
    {
      TextBox box = new TextBox();
      box.Margin = new Thickness(2);
      box.Text = value.ToString();
      HookNumberBox(box, setter);
      return box;
    }

    /// <summary>
    /// Name edits go straight to the evaporator on every keystroke, with no check and no
    /// recomputation of results.
    /// </summary>
    private TextBox CreateNameBox(CommonProperties evaporator)
    {
      TextBox box = new TextBox();
      box.Margin = new Thickness(2);
      box.Text = evaporator.GetName();
      box.TextChanged += (sender, e) => evaporator.SetName(box.Text);
      return box;
    }

    /// <summary>
    /// A ComboBox of the names in the dictionary; choosing one hands its key to the setter.
    /// </summary>
    private ComboBox CreateComboBox<T>(Dictionary<T, string> names, T selected, Action<T> setter)
    {
      ComboBox comboBox = new ComboBox();
      comboBox.Margin = new Thickness(2);
      foreach (var name in names)
      {
        ComboBoxItem item = new ComboBoxItem();
        item.Content = name.Value;
        item.Tag = name.Key;
        comboBox.Items.Add(item);
        // Key.Equals picks the initial item. If no key matches, nothing is selected.
        if (name.Key.Equals(selected))
        {
          comboBox.SelectedItem = item;
        }
      }
      // This handler is hooked after the initial selection, so building the box does not call the
      // setter. Casting the Tag back to T recovers the dictionary key.
      comboBox.SelectionChanged += (sender, e) =>
      {
        setter((T)((ComboBoxItem)comboBox.SelectedItem).Tag);
        UpdateResults();
      };
      return comboBox;
    }

    private Button CreateButton(string content, RoutedEventHandler click)
    {
      Button button = new Button();
      button.Content = content;
      button.Margin = new Thickness(2);
      button.Padding = new Thickness(6, 0, 6, 0);
      button.Click += click;
      return button;
    }

    /// <summary>
    /// A block of labelled rows, laid out as the grids in the XAML, with the buttons below.
    /// </summary>
    private UIElement CreateBlock(List<KeyValuePair<string, UIElement>> rows, params Button[] buttons)
    {
      Grid grid = new Grid();
      // Fixed widths of 220 and 120 units keep labels and inputs aligned across all blocks.
      grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(220) });
      grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(120) });
      foreach (var row in rows)
      {
        grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        Label label = new Label();
        label.Content = row.Key;
        // The new row's index is Count - 1, for example 2 for the third row. The label stays in
        // column 0 by default, and the control goes to column 1.
        Grid.SetRow(label, grid.RowDefinitions.Count - 1);
        Grid.SetRow(row.Value, grid.RowDefinitions.Count - 1);
        Grid.SetColumn(row.Value, 1);
        grid.Children.Add(label);
        grid.Children.Add(row.Value);
      }
      StackPanel buttonPanel = new StackPanel();
      buttonPanel.Orientation = Orientation.Horizontal;
      foreach (Button button in buttons)
      {
        buttonPanel.Children.Add(button);
      }
      StackPanel block = new StackPanel();
      block.Children.Add(grid);
      block.Children.Add(buttonPanel);
      Border border = new Border();
      border.BorderBrush = System.Windows.Media.Brushes.Gray;
      border.BorderThickness = new Thickness(1);
      border.Margin = new Thickness(0, 2, 0, 2);
      border.Padding = new Thickness(5);
      border.Child = block;
      return border;
    }

    private void UpdatePools()
    {
      // Blocks are built fresh on each call. The Remove and equipment buttons capture this pool,
      // so each one acts on its own entry.
      PoolList.Children.Clear();
      foreach (Pool pool in projectData.Pools)
      {
        var rows = new List<KeyValuePair<string, UIElement>>
        {
          new KeyValuePair<string, UIElement>("Name", CreateNameBox(pool)),
          new KeyValuePair<string, UIElement>("Pool type", CreateComboBox(Pool.TypeName, pool.GetPoolType(), pool.SetPoolType)),
          new KeyValuePair<string, UIElement>("Manual coefficient (m/h)", CreateNumberBox(pool.GetManualCoefficient(), pool.SetManualCoefficient)),
          new KeyValuePair<string, UIElement>("Water temperature (°C)", CreateNumberBox(pool.GetWaterTemperature().GetCelcius(), pool.SetWaterTemperature)),
          new KeyValuePair<string, UIElement>("Size (m²)", CreateNumberBox(pool.GetSize(), pool.SetSize)),
          new KeyValuePair<string, UIElement>("Covered when unoccupied", CreateComboBox(Pool.CoveredWhenUnoccupied, pool.GetCoveredWhenUnoccupied(), pool.SetCoveredWhenUnoccupied)),
        };
        PoolList.Children.Add(CreateBlock(rows,
          CreateButton("Additional equipment...", (sender, e) => EditAdditionalEquipment(pool)),
          CreateButton("Remove", (sender, e) => RemovePool(pool))));
      }
    }

    private void UpdateJacuzzis()
    {
      // The Remove button hands the list and this rebuild method to the generic RemoveEvaporator.
      JacuzziList.Children.Clear();
      foreach (Jacuzzi jacuzzi in projectData.Jacuzzis)
      {
        var rows = new List<KeyValuePair<string, UIElement>>
        {
          new KeyValuePair<string, UIElement>("Name", CreateNameBox(jacuzzi)),
          new KeyValuePair<string, UIElement>("Water temperature (°C)", CreateNumberBox(jacuzzi.GetWaterTemperature().GetCelcius(), jacuzzi.SetWaterTemperature)),
          new KeyValuePair<string, UIElement>("Size (m²)", CreateNumberBox(jacuzzi.GetSize(), jacuzzi.SetSize)),
          new KeyValuePair<string, UIElement>("Running time (min/h)", CreateNumberBox(jacuzzi.GetRunningTime(), jacuzzi.SetRunningTime)),
          new KeyValuePair<string, UIElement>("Covered when unoccupied", CreateComboBox(Jacuzzi.CoveredWhenUnoccupied, jacuzzi.GetCoveredWhenUnoccupied(), jacuzzi.SetCoveredWhenUnoccupied)),
        };
        JacuzziList.Children.Add(CreateBlock(rows,
          CreateButton("Remove", (sender, e) => RemoveEvaporator(jacuzzi, projectData.Jacuzzis, UpdateJacuzzis))));
      }
    }

    private void UpdateSlides()
    {
      // Slides have no running time or cover rows, unlike jacuzzis.
      SlideList.Children.Clear();
      foreach (Slide slide in projectData.Slides)
      {
        var rows = new List<KeyValuePair<string, UIElement>>
        {
          new KeyValuePair<string, UIElement>("Name", CreateNameBox(slide)),
          new KeyValuePair<string, UIElement>("Water temperature (°C)", CreateNumberBox(slide.GetWaterTemperature().GetCelcius(), slide.SetWaterTemperature)),
          new KeyValuePair<string, UIElement>("Size (m²)", CreateNumberBox(slide.GetSize(), slide.SetSize)),
        };
        SlideList.Children.Add(CreateBlock(rows,
          CreateButton("Remove", (sender, e) => RemoveEvaporator(slide, projectData.Slides, UpdateSlides))));
      }
    }

    private void EditAdditionalEquipment(Pool pool)
    {
      // The bare name AdditionalEquipment here means the dialog window in this namespace. The
      // pool's entry is found with ==, and List.Find returns null when none matches.
      AdditionalEquipment additionalEquipment = new AdditionalEquipment(projectData.AdditionalEquipments.Find(x => x.GetPool() == pool));
      additionalEquipment.Owner = this;
      additionalEquipment.ShowDialog();
      // Results are recomputed after the modal dialog closes, whether or not anything was changed.
      UpdateResults();
    }

    private bool ConfirmRemoval(string name)
    {
      RemovalConfimation removalConfimation = new RemovalConfimation(name);
      removalConfimation.Owner = this;
      // ShowDialog returns a nullable bool, so only an explicit true counts as confirmation.
      // Closing the dialog counts as no.
      return removalConfimation.ShowDialog() == true;
    }

    /// <summary>
    /// A pool is taken out together with its additional equipment.
    /// </summary>
    private void RemovePool(Pool pool)
    {
      if (ConfirmRemoval(pool.GetName()))
      {
        projectData.Pools.Remove(pool);
        // RemoveAll takes out every matching entry, not only the first.
        projectData.AdditionalEquipments.RemoveAll(x => x.GetPool() == pool);
        UpdatePools();
        UpdateResults();
      }
    }

    /// <summary>
    /// Shared by jacuzzis and slides. The caller passes the list to take the item from and the
    /// method that rebuilds its blocks.
    /// </summary>
    private void RemoveEvaporator<T>(T evaporator, List<T> list, Action updateList) where T : CommonProperties
    {
      if (ConfirmRemoval(evaporator.GetName()))
      {
        list.Remove(evaporator);
        updateList();
        UpdateResults();
      }
    }

    private void ButtonAddPool_Click(object sender, RoutedEventArgs e)
    {
      // The default name counts the current pools, so names can repeat. With Pool 1 and Pool 2,
      // removing Pool 1 and adding a pool gives a second Pool 2. Every pool shares
      // projectData.PoolHall as its ambient air.
      Pool pool = new Pool("Pool " + (projectData.Pools.Count + 1), projectData.PoolHall);
      projectData.Pools.Add(pool);
      // The name is fully qualified because the bare name means the dialog window. Each new pool
      // gets exactly one equipment entry, which EditAdditionalEquipment later finds.
      Evaporators.AdditionalEquipment extra = new Evaporators.AdditionalEquipment();
      projectData.AdditionalEquipments.Add(extra);
      extra.SetPool(pool);
      UpdatePools();
      UpdateResults();
    }

    private void ButtonAddJacuzzi_Click(object sender, RoutedEventArgs e)
    {
      // Same naming rule as pools. Jacuzzis and slides get no equipment entry.
      projectData.Jacuzzis.Add(new Jacuzzi("Jacuzzi " + (projectData.Jacuzzis.Count + 1), projectData.PoolHall));
      UpdateJacuzzis();
      UpdateResults();
    }

    private void ButtonAddSlide_Click(object sender, RoutedEventArgs e)
    {
      projectData.Slides.Add(new Slide("Slide " + (projectData.Slides.Count + 1), projectData.PoolHall));
      UpdateSlides();
      UpdateResults();
    }

    private void ShowHelp(string header, string body)
    {
      HelpDialog helpDialog = new HelpDialog(header, body);
      helpDialog.Owner = this;
      // Show, not ShowDialog, so help stays open beside the main window and several help windows
      // can be open at once.
      helpDialog.Show();
    }

    private void ButtonHelpPoolHall_Click(object sender, RoutedEventArgs e)
    {
      ShowHelp("Pool hall", "Air temperature in °C, from 18 to 34. Humidity in % RH, from 40 to 65. Air volume of the hall in m³, greater than 0.");
    }

    private void ButtonHelpOutside_Click(object sender, RoutedEventArgs e)
    {
      ShowHelp("Outside air", "Moisture content of the outside air in g/kg, from 9.0 to 12.0.");
    }

    private void ButtonHelpPools_Click(object sender, RoutedEventArgs e)
    {
      ShowHelp("Pools", "Pool type sets the water transfer coefficient; the manual coefficient in m/h, greater than 0, counts only for the type Manual coefficient. Water temperature in °C, from 20 to 36. Size in m², greater than 0. Covered when unoccupied: Yes or No. Additional equipment holds the pool's attractions.");
    }

    private void ButtonHelpJacuzzis_Click(object sender, RoutedEventArgs e)
    {
      ShowHelp("Jacuzzis", "Water temperature in °C, from 20 to 40. Size in m², greater than 0. Running time of the jets in minutes per hour, from 0 to 60. Covered when unoccupied: Yes or No.");
    }

    private void ButtonHelpSlides_Click(object sender, RoutedEventArgs e)
    {
      ShowHelp("Slides", "Water temperature of the collecting pool in °C, from 20 to 36. Size in m², greater than 0.");
    }

    private void SolutionSelection_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      if (projectData != null)
      {
        UpdateResults();
      }
    }

    private void UpdateResults()
    {
      // N2 formats with two decimals and group separators in the current culture. For example,
      // 5.2134 shows as 5.21 l/h.
      EvaporationOccupied.Content = projectData.GetOccupiedEvaporation().ToString("N2") + " l/h";
      EvaporationUnoccupied.Content = projectData.GetUnOccupiedEvaporation().ToString("N2") + " l/h";
      MoistureContentPoolHall.Content = projectData.PoolHall.GetMoistureContent().ToString("N2") + " g/kg";
      MoistureContentOutside.Content = projectData.Outside.GetMoistureContent().ToString("N2") + " g/kg";

      // The unit panel is rebuilt on each call. Every property row becomes one label, such as
      // "Capacity: 6.25 l/h".
      SelectedUnit unit = GetSelectedUnit();
      SelectedUnitName.Content = unit.Name;
      SelectedUnitRows.Children.Clear();
      foreach (SelectedUnitProperties row in unit.Properties)
      {
        Label label = new Label();
        label.Content = row.Description + ": " + row.Value + " " + row.Unit;
        SelectedUnitRows.Children.Add(label);
      }
    }

    /// <summary>
    /// Looks up the chosen solution for the occupied evaporation. When no unit is large enough the
    /// name says so and there are no rows.
    /// </summary>
    private SelectedUnit GetSelectedUnit()
    {
      double evaporation = projectData.GetOccupiedEvaporation();
      SelectedUnit selectedUnit = null;
      // SelectedIndex is compared with the constants. An index of -1, or any other index, matches
      // no case and ends in the not-large-enough result.
      switch (SolutionSelection.SelectedIndex)
      {
        case dehumidifier:
          {
            // Without outdoor air, only the hall is passed, and null means the catalogue returned
            // no unit. The capacity is then computed at the hall's temperature and humidity.
            Dehymidifier unit = dehymidifiers.getDehymidifier(evaporation, projectData.PoolHall);
            if (unit != null)
            {
              double capacity = unit.getCapacity(projectData.PoolHall.GetTemperature(), projectData.PoolHall.GetHymidity());
              selectedUnit = new SelectedUnit(unit.Name, "images/" + unit.ImageWithoutOutdoorAir, unit.DescriptionWithoutOutdoorAir);
              selectedUnit.Properties.Add(new SelectedUnitProperties("Capacity", capacity.ToString("N2"), "l/h"));
              selectedUnit.Properties.Add(new SelectedUnitProperties("Air volume", unit.TotalAirVolumen.ToString(), "m³/h"));
            }
            break;
          }
        case dehumidifierWithOutdoorAir:
          {
            Dehymidifier unit = dehymidifiers.getDehymidifier(evaporation, projectData.PoolHall, projectData.Outside);
            if (unit != null)
            {
              // The outdoor-air factor comes from the outside and hall conditions and is passed to
              // getCapacity. The unit's outdoor air share is shown as a third row.
              double factor = dehymidifiers.GetOutdoorAirDehumidificationFactor(projectData.Outside, projectData.PoolHall);
              double capacity = unit.getCapacity(projectData.PoolHall.GetTemperature(), projectData.PoolHall.GetHymidity(), factor);
              selectedUnit = new SelectedUnit(unit.Name, "images/" + unit.ImageWithOutdoorAir, unit.DescriptionWithOutdoorAir);
              selectedUnit.Properties.Add(new SelectedUnitProperties("Capacity", capacity.ToString("N2"), "l/h"));
              selectedUnit.Properties.Add(new SelectedUnitProperties("Air volume", unit.TotalAirVolumen.ToString(), "m³/h"));
              selectedUnit.Properties.Add(new SelectedUnitProperties("Outdoor air", unit.OutdoorAir.ToString(), "%"));
            }
            break;
          }
        case ventilationUnit:
          // Both ventilation choices share one row builder and differ only in the catalogue query.
          selectedUnit = GetSelectedVentilator(ventilators.getNoHeatPump(evaporation, projectData.PoolHall, projectData.Outside), evaporation);
          break;
        case ventilationUnitWithHeatPump:
          selectedUnit = GetSelectedVentilator(ventilators.getWithHeatPump(evaporation, projectData.PoolHall, projectData.Outside), evaporation);
          break;
      }
      if (selectedUnit == null)
      {
        // The result has a name only: no image, no description and no rows.
        selectedUnit = new SelectedUnit("No unit is large enough", null, null);
      }
      return selectedUnit;
    }

    private SelectedUnit GetSelectedVentilator(Ventilator unit, double evaporation)
    {
      if (unit == null)
      {
        return null;
      }
      // Outside air is shown with no decimals (N0) and dehumidification with two. Dehumidification
      // is computed for this unit's air volume.
      double outsideAir = ventilators.GetMaxOutsideAir(evaporation, projectData.PoolHall, projectData.Outside);
      double dehymidification = ventilators.GetMaxDehymidification(unit.TotalAirVolumen, projectData.PoolHall, projectData.Outside);
      SelectedUnit selectedUnit = new SelectedUnit(unit.Name, "images/" + unit.Image, unit.Description);
      selectedUnit.Properties.Add(new SelectedUnitProperties("Outside air needed", outsideAir.ToString("N0"), "m³/h"));
      selectedUnit.Properties.Add(new SelectedUnitProperties("Air volume", unit.TotalAirVolumen.ToString(), "m³/h"));
      selectedUnit.Properties.Add(new SelectedUnitProperties("Dehumidification", dehymidification.ToString("N2"), "l/h"));
      return selectedUnit;
    }

    private void MenuNew_Click(object sender, RoutedEventArgs e)
    {
      NewProject();
    }

    /// <summary>
    /// A file that cannot be read shows its error, and the open project stays.
    /// </summary>
    private void MenuOpen_Click(object sender, RoutedEventArgs e)
    {
      OpenFileDialog dialog = new OpenFileDialog();
      dialog.Filter = projectFileFilter;
      if (dialog.ShowDialog(this) == true)
      {
        try
        {
          projectData = Serializer.Serializer.ReadFromBinaryFile<ProjectData>(dialog.FileName);
        }
        catch (Exception error)
        {
          ErrorDialog errorDialog = new ErrorDialog(error.Message);
          errorDialog.Owner = this;
          errorDialog.ShowDialog();
          return;
        }
        // UpdateData must follow a successful read, since every box and block is still bound to
        // the previous project's objects.
        UpdateData();
      }
    }

    private void MenuSave_Click(object sender, RoutedEventArgs e)
    {
      SaveFileDialog dialog = new SaveFileDialog();
      dialog.Filter = projectFileFilter;
      // The project name is offered as the file name, and the dialog adds the .clx extension from
      // the filter.
      dialog.FileName = projectData.Properties.Name;
      if (dialog.ShowDialog(this) == true)
      {
        Serializer.Serializer.WriteToBinaryFile(dialog.FileName, projectData);
      }
    }

    private void MenuProjectProperties_Click(object sender, RoutedEventArgs e)
    {
      ProjectProperties projectProperties = new ProjectProperties(projectData.Properties);
      projectProperties.Owner = this;
      projectProperties.ShowDialog();
    }

    private void MenuExport_Click(object sender, RoutedEventArgs e)
    {
      ExportSettings exportSettings = new ExportSettings();
      exportSettings.Owner = this;
      // Only an explicit true continues. Cancelling either this dialog or the file dialog writes
      // nothing.
      if (exportSettings.ShowDialog() != true)
      {
        return;
      }
      SaveFileDialog dialog = new SaveFileDialog();
      dialog.Filter = "PDF (*.pdf)|*.pdf";
      dialog.FileName = projectData.Properties.Name;
      if (dialog.ShowDialog(this) == true)
      {
        ProjectReport report = new ProjectReport();
        report.ProjectData = projectData;
        // These choices are read from static members of ExportSettings, not from the dialog
        // instance above.
        report.ProjectInformation = ExportSettings.IncludeProjectInformation ? projectData.Properties : null;
        report.Version = Assembly.GetAssembly(typeof(MainWindow)).GetName().Version;
        // GetSelectedUnit builds a new SelectedUnit on each call, so clearing its Description
        // below does not touch what the window shows.
        report.Unit = GetSelectedUnit();
        if (!ExportSettings.IncludeDescription)
        {
          report.Unit.Description = null;
        }
        if (ExportSettings.IncludeFrontAndBackPage)
        {
          report.FrontPagePath = frontPagePath;
          report.BackPagePath = backPagePath;
        }
        report.Output = dialog.FileName;
        report.Generate();
      }
    }

    /// <summary>
    /// Raised on the updater's thread; the question is asked on the UI thread.
    /// </summary>
    private void Updater_UpdateAvailable(object sender)
    {
      // Invoke blocks the updater's thread until the question is answered and any download and
      // install has finished.
      Dispatcher.Invoke(() =>
      {
        MessageBoxResult result = MessageBox.Show(this, "CalveLix " + updater.Available.ToString() + " is available. Download and install it now?", "Update", MessageBoxButton.YesNo);
        if (result == MessageBoxResult.Yes)
        {
          try
          {
            // This runs on the UI thread inside Invoke. Any failure is shown as its message, and
            // the program carries on.
            updater.DownloadAndInstall();
          }
          catch (Exception error)
          {
            ErrorDialog errorDialog = new ErrorDialog(error.Message);
            errorDialog.Owner = this;
            errorDialog.ShowDialog();
          }
        }
      });
    }

    private void Window_Closed(object sender, EventArgs e)
    {
      // Counterpart of the CheckForUpdate started in the constructor.
      updater.Abort();
    }
  }
}
