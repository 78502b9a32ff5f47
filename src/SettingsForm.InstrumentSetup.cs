/*
 * Stores three instrument settings as text in the INI section "InstrumentSetup": LoadSettings
 * fills the controls when the dialog loads, and OK writes them back before closing, while Cancel
 * closes without writing. A button also opens a tank selection dialog modally.
 */
using System;
using System.Windows.Forms;
using Utility;


public sealed partial class SettingsForm : Form
{//这是一个对话框

    private void SaveSettings()
    {
        IniFiles.WriteInstrumentIni("InstrumentSetup", "ICP", icpComboBox.Text);
        // The checkbox is saved as the bool's string ("True" or "False"), which LoadSettings turns
        // back with Convert.ToBoolean.
        IniFiles.WriteInstrumentIni("InstrumentSetup", "CM", useCmButtonCheckBox.Checked.ToString());
        IniFiles.WriteInstrumentIni("InstrumentSetup", "TimerLength", timerLengthTextBox.Text.ToString());
        
    }

    private void LoadSettings()
    {

        // Each key is read twice, once to test for null and once to assign; a missing key gives
        // the defaults "A4", "100" and false.
        if(IniFiles.ReadInstrumentIni("InstrumentSetup", "ICP")!=null)
        { icpComboBox.Text = IniFiles.ReadInstrumentIni("InstrumentSetup", "ICP"); }
       else { icpComboBox.Text = "A4"; }
        if(IniFiles.ReadInstrumentIni("InstrumentSetup", "TimerLength")!=null)
        { timerLengthTextBox.Text = IniFiles.ReadInstrumentIni("InstrumentSetup", "TimerLength"); }
        else { timerLengthTextBox.Text = "100"; }
        if (IniFiles.ReadInstrumentIni("InstrumentSetup", "CM")!=null)
        { useCmButtonCheckBox.Checked =System.Convert.ToBoolean(IniFiles.ReadInstrumentIni("InstrumentSetup", "CM")); }
        else { useCmButtonCheckBox.Checked = false; }
    }

    private void OkButton_Click(object sender, EventArgs eventArgs)
    {
        // Saving comes before Close so the values reach the INI file before the form goes away.
        SaveSettings();
        Close();
    }

    private void CancelButton_Click(object sender, EventArgs eventArgs)
    {
        Close();
    }

    /// <summary>
    /// Runs once, when the dialog loads, so any unsaved edits stay when it regains focus, including
    /// when the details dialog closes.
    /// </summary>
    private void SetupForm_Load(object sender, EventArgs eventArgs)
    {
        LoadSettings();
    }

    private void IdAutoAssignedButton_Click(object sender, EventArgs eventArgs)
    {
        TankSelectionDialog details = new TankSelectionDialog();

        details.ShowDialog();

             
        // A form shown with ShowDialog is not disposed when it closes, so it is disposed here once
        // it returns.
        details.Dispose();

    }
}
