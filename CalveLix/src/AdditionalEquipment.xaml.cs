/*
 * Edits a copy of an Evaporators.AdditionalEquipment object in a window and writes it back only on
 * save. The constructor copies the passed object into formDataEquipment, and UpdateData fills each
 * yes/no combo box and the two text boxes from that copy. Each SelectionChanged handler finds its
 * item in ConstantEquipmentList by its EquipmentType identifier and sets its installed state. The
 * WaterMushroom and EquipmentRunningTime handlers parse the text, store it in the copy and record
 * whether it is valid. Save copies the working object back into the caller's object only when both
 * text fields are valid, while Cancel closes without touching it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Evaporators;
using Evaporators.Equipment;
using EquipmentType = Evaporators.AdditionalEquipment.Type;

namespace CalveLix
{
  /// <summary>
  /// Interaction logic for AdditionalEquipment.xaml
  /// </summary>
  public partial class AdditionalEquipment : Window
  {
    /// <summary>
    /// Combo box indices for the yes/no choice: index 0 means installed and index 1 means not
    /// installed.
    /// </summary>
    private const int yes = 0;
    private const int no = 1;
    /// <summary>
    /// The caller's object; only the Copy in the save handler changes it, so closing or cancelling
    /// leaves it as it was.
    /// </summary>
    private Evaporators.AdditionalEquipment existingEquipment;
    /// <summary>
    /// Working copy that the handlers edit; it stays null until the constructor assigns it, and the
    /// handlers' null checks rely on that.
    /// </summary>
    private Evaporators.AdditionalEquipment formDataEquipment;

    /// <summary>
    /// Any index other than 0 gives false, including -1 when nothing is selected; for example 1
    /// gives false and 0 gives true.
    /// </summary>
    private bool selectedIndexToBool(int index)
    {
      return index == yes;
    }

    private int boolToSelectedIndex(bool installed)
    {
      if (installed)
      {
        return yes;
      }
      else
      {
        return no;
      }
    }

    /// <summary>
    /// Validity of the two text fields, read by the save handler; they start true because the
    /// fields are filled from the equipment's current values.
    /// </summary>
    bool waterMushroomValid = true;
    bool equipmentRunningTimeValid = true;

    public AdditionalEquipment(Evaporators.AdditionalEquipment equipment)
    {
      // Building the controls can raise their change events before formDataEquipment is assigned,
      // and the null checks in the combo box and WaterMushroom handlers skip those events.
      InitializeComponent();
      Heading.Content = equipment.GetName();
      existingEquipment = equipment;
      // The copy must exist before UpdateData runs, since setting the controls there can raise the
      // change handlers, which write back into formDataEquipment.
      formDataEquipment = new Evaporators.AdditionalEquipment();
      formDataEquipment.Copy(equipment);
      UpdateData();
    }

    /// <summary>
    /// Every type but WaterMushroom must exist in ConstantEquipmentList and WaterMushroom in
    /// MultiplierEquipmentList; Find returns null for a missing entry and the call on it then
    /// throws.
    /// </summary>
    private void UpdateData()
    {
      // Setting SelectedIndex raises WildWaterChannel_SelectionChanged if the index changes, which
      // stores the same installed value back into the copy.
      WildWaterChannel.SelectedIndex = boolToSelectedIndex(formDataEquipment.ConstantEquipmentList.Find(x => x.Identifier == (int)EquipmentType.WildWaterChannel).GetInstalled());
      // The number is shown with ToString under the current culture, which is also the culture
      // Double.Parse uses when the text is read back.
      WaterMushroom.Text = formDataEquipment.MultiplierEquipmentList.Find(x => x.Identifier == (int)EquipmentType.WaterMushroom).GetValue().ToString();
      CounterCurrentSwimmingFacility.SelectedIndex = boolToSelectedIndex(formDataEquipment.ConstantEquipmentList.Find(x => x.Identifier == (int)EquipmentType.CounterCurrentSwimmingFacility).GetInstalled());
      NeckMassageShower.SelectedIndex = boolToSelectedIndex(formDataEquipment.ConstantEquipmentList.Find(x => x.Identifier == (int)EquipmentType.NeckMassageShower).GetInstalled());
      UnderwaterJets.SelectedIndex = boolToSelectedIndex(formDataEquipment.ConstantEquipmentList.Find(x => x.Identifier == (int)EquipmentType.UnderwaterJets).GetInstalled());
      BubbleFountain.SelectedIndex = boolToSelectedIndex(formDataEquipment.ConstantEquipmentList.Find(x => x.Identifier == (int)EquipmentType.BubbleFountain).GetInstalled());
      Geyser.SelectedIndex = boolToSelectedIndex(formDataEquipment.ConstantEquipmentList.Find(x => x.Identifier == (int)EquipmentType.Geyser).GetInstalled());
      ChildrenSlide.SelectedIndex = boolToSelectedIndex(formDataEquipment.ConstantEquipmentList.Find(x => x.Identifier == (int)EquipmentType.ChildrenSlide).GetInstalled());
      MassageArea.SelectedIndex = boolToSelectedIndex(formDataEquipment.ConstantEquipmentList.Find(x => x.Identifier == (int)EquipmentType.MassageArea).GetInstalled());
      Lounger.SelectedIndex = boolToSelectedIndex(formDataEquipment.ConstantEquipmentList.Find(x => x.Identifier == (int)EquipmentType.Lounger).GetInstalled());
      Seat.SelectedIndex = boolToSelectedIndex(formDataEquipment.ConstantEquipmentList.Find(x => x.Identifier == (int)EquipmentType.Seat).GetInstalled());
      EquipmentRunningTime.Text = formDataEquipment.GetRunningTime().ToString();
    }

    /// <summary>
    /// Each SelectionChanged handler follows this pattern: find the entry by its type identifier in
    /// the working copy, set installed from the selected index, and log the new state to the
    /// console.
    /// </summary>
    private void WildWaterChannel_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      if (formDataEquipment != null)
      {
        ConstantEquipment equipment = formDataEquipment.ConstantEquipmentList.Find(x => x.Identifier == (int)EquipmentType.WildWaterChannel);
        equipment.SetInstalled(selectedIndexToBool(WildWaterChannel.SelectedIndex));
        Console.WriteLine(equipment.GetName() + ": " + equipment.GetInstalled().ToString());
      }
    }

    /// <summary>
    /// Runs on every keystroke, so it only marks the field; a value rejected by SetValue sets the
    /// flag false without restyling or a dialog, which are left to WaterMushroom_LostFocus.
    /// </summary>
    private void WaterMushroom_TextChanged(object sender, TextChangedEventArgs e)
    {
      if (formDataEquipment != null)
      {
        try
        {
          // Double.Parse uses the current culture and throws FormatException for empty or
          // non-numeric text such as "" or "-".
          double value = Double.Parse(WaterMushroom.Text);
          MultiplierEquipment equipment = formDataEquipment.MultiplierEquipmentList.Find(x => x.Identifier == (int)EquipmentType.WaterMushroom);
          // Double.Parse does not throw ArgumentOutOfRangeException, so the first catch below
          // handles a value that SetValue rejects.
          equipment.SetValue(value);
          // Removing the local Style returns the box to its default look after an earlier invalid
          // mark.
          WaterMushroom.ClearValue(TextBox.StyleProperty);
          waterMushroomValid = true;
        }
        catch (ArgumentOutOfRangeException)
        {
          waterMushroomValid = false;
        }
        catch (FormatException)
        {
          // FindResource throws if no InvalidTextBox resource is reachable from this window.
          WaterMushroom.Style = FindResource("InvalidTextBox") as System.Windows.Style;
          waterMushroomValid = false;
        }
      }
    }

    /// <summary>
    /// Repeats the parse and store when the box loses focus; here an out-of-range value also gets
    /// the invalid style and an error dialog.
    /// </summary>
    private void WaterMushroom_LostFocus(object sender, RoutedEventArgs e)
    {
      if (formDataEquipment != null)
      {
        try
        {
          double value = Double.Parse(WaterMushroom.Text);
          MultiplierEquipment equipment = formDataEquipment.MultiplierEquipmentList.Find(x => x.Identifier == (int)EquipmentType.WaterMushroom);
          equipment.SetValue(value);
          WaterMushroom.ClearValue(TextBox.StyleProperty);
          waterMushroomValid = true;
        }
        catch (ArgumentOutOfRangeException error)
        {
          WaterMushroom.Style = FindResource("InvalidTextBox") as System.Windows.Style;
          waterMushroomValid = false;
          // The exception's ParamName, not its Message, is what gets passed to the dialog.
          ErrorDialog errorDialog = new ErrorDialog(error.ParamName);
          errorDialog.Owner = this;
          // ShowDialog blocks until the dialog is closed, and Owner keeps it above this window.
          errorDialog.ShowDialog();
        }
        catch (FormatException)
        {
          WaterMushroom.Style = FindResource("InvalidTextBox") as System.Windows.Style;
          waterMushroomValid = false;
        }
      }
    }

    private void CounterCurrentSwimmingFacility_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      if (formDataEquipment != null)
      {
        ConstantEquipment equipment = formDataEquipment.ConstantEquipmentList.Find(x => x.Identifier == (int)EquipmentType.CounterCurrentSwimmingFacility);
        equipment.SetInstalled(selectedIndexToBool(CounterCurrentSwimmingFacility.SelectedIndex));
        Console.WriteLine(equipment.GetName() + ": " + equipment.GetInstalled().ToString());
      }
    }

    private void NeckMassageShower_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      if (formDataEquipment != null)
      {
        ConstantEquipment equipment = formDataEquipment.ConstantEquipmentList.Find(x => x.Identifier == (int)EquipmentType.NeckMassageShower);
        equipment.SetInstalled(selectedIndexToBool(NeckMassageShower.SelectedIndex));
        Console.WriteLine(equipment.GetName() + ": " + equipment.GetInstalled().ToString());
      }
    }

    private void UnderwaterJets_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      if (formDataEquipment != null)
      {
        ConstantEquipment equipment = formDataEquipment.ConstantEquipmentList.Find(x => x.Identifier == (int)EquipmentType.UnderwaterJets);
        equipment.SetInstalled(selectedIndexToBool(UnderwaterJets.SelectedIndex));
        Console.WriteLine(equipment.GetName() + ": " + equipment.GetInstalled().ToString());
      }
    }

    private void BubbleFountain_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      if (formDataEquipment != null)
      {
        ConstantEquipment equipment = formDataEquipment.ConstantEquipmentList.Find(x => x.Identifier == (int)EquipmentType.BubbleFountain);
        equipment.SetInstalled(selectedIndexToBool(BubbleFountain.SelectedIndex));
        Console.WriteLine(equipment.GetName() + ": " + equipment.GetInstalled().ToString());
      }
    }

    private void Geyser_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      if (formDataEquipment != null)
      {
        ConstantEquipment equipment = formDataEquipment.ConstantEquipmentList.Find(x => x.Identifier == (int)EquipmentType.Geyser);
        equipment.SetInstalled(selectedIndexToBool(Geyser.SelectedIndex));
        Console.WriteLine(equipment.GetName() + ": " + equipment.GetInstalled().ToString());
      }
    }

    private void ChildrenSlide_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      if (formDataEquipment != null)
      {
        ConstantEquipment equipment = formDataEquipment.ConstantEquipmentList.Find(x => x.Identifier == (int)EquipmentType.ChildrenSlide);
        equipment.SetInstalled(selectedIndexToBool(ChildrenSlide.SelectedIndex));
        Console.WriteLine(equipment.GetName() + ": " + equipment.GetInstalled().ToString());
      }
    }

    private void MassageArea_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      if (formDataEquipment != null)
      {
        ConstantEquipment equipment = formDataEquipment.ConstantEquipmentList.Find(x => x.Identifier == (int)EquipmentType.MassageArea);
        equipment.SetInstalled(selectedIndexToBool(MassageArea.SelectedIndex));
        Console.WriteLine(equipment.GetName() + ": " + equipment.GetInstalled().ToString());
      }
    }

    private void Lounger_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      if (formDataEquipment != null)
      {
        ConstantEquipment equipment = formDataEquipment.ConstantEquipmentList.Find(x => x.Identifier == (int)EquipmentType.Lounger);
        equipment.SetInstalled(selectedIndexToBool(Lounger.SelectedIndex));
        Console.WriteLine(equipment.GetName() + ": " + equipment.GetInstalled().ToString());
      }
    }

    private void Seat_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      if (formDataEquipment != null)
      {
        ConstantEquipment equipment = formDataEquipment.ConstantEquipmentList.Find(x => x.Identifier == (int)EquipmentType.Seat);
        equipment.SetInstalled(selectedIndexToBool(Seat.SelectedIndex));
        Console.WriteLine(equipment.GetName() + ": " + equipment.GetInstalled().ToString());
      }
    }

    /// <summary>
    /// Follows the same marking rules as WaterMushroom_TextChanged; the value goes to
    /// SetRunningTime on the working copy itself rather than to a list entry.
    /// </summary>
    private void EquipmentRunningTime_TextChanged(object sender, TextChangedEventArgs e)
    {
      try
      {
        double value = Double.Parse(EquipmentRunningTime.Text);
        formDataEquipment.SetRunningTime(value);
        EquipmentRunningTime.ClearValue(TextBox.StyleProperty);
        equipmentRunningTimeValid = true;
      }
      catch (ArgumentOutOfRangeException)
      {
        equipmentRunningTimeValid = false;
      }
      catch (FormatException)
      {
        EquipmentRunningTime.Style = FindResource("InvalidTextBox") as System.Windows.Style;
        equipmentRunningTimeValid = false;
      }
    }

    /// <summary>
    /// Like WaterMushroom_LostFocus: an out-of-range time gets the invalid style and an error
    /// dialog naming the rejected parameter.
    /// </summary>
    private void EquipmentRunningTime_LostFocus(object sender, RoutedEventArgs e)
    {
      try
      {
        double value = Double.Parse(EquipmentRunningTime.Text);
        formDataEquipment.SetRunningTime(value);
        EquipmentRunningTime.ClearValue(TextBox.StyleProperty);
        equipmentRunningTimeValid = true;
      }
      catch (ArgumentOutOfRangeException error)
      {
        EquipmentRunningTime.Style = FindResource("InvalidTextBox") as System.Windows.Style;
        equipmentRunningTimeValid = false;
        ErrorDialog errorDialog = new ErrorDialog(error.ParamName);
        errorDialog.Owner = this;
        errorDialog.ShowDialog();
      }
      catch (FormatException)
      {
        EquipmentRunningTime.Style = FindResource("InvalidTextBox") as System.Windows.Style;
        equipmentRunningTimeValid = false;
      }
    }

    /// <summary>
    /// Both flags reflect the last parse of each text field, so a failed edit keeps the window open
    /// with an error dialog until it is corrected.
    /// </summary>
    private void ButtonAdditionalEquipmentSave_Click(object sender, RoutedEventArgs e)
    {
      Console.WriteLine("Save");
      if (equipmentRunningTimeValid && waterMushroomValid)
      {
        // Only here do the edits reach the caller's object; the window closes after the copy.
        existingEquipment.Copy(formDataEquipment);
        existingEquipment.Debug();
        Close();
      }
      else
      {
        ErrorDialog errorDialog = new ErrorDialog("One or more values are not valid");
        errorDialog.Owner = this;
        errorDialog.ShowDialog();
      }
    }

    /// <summary>
    /// Closes without copying, so every edit made in the working copy is discarded.
    /// </summary>
    private void ButtonAdditionalEquipmentCancel_Click(object sender, RoutedEventArgs e)
    {
      Console.WriteLine("Cancel");
      Close();
    }
  }
}
