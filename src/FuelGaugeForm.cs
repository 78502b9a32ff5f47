/*
 * Shows a borderless, always-on-top round fuel gauge with two sliders, whose readings come from
 * shared memory-mapped data. At Load the form first fetches its sliders and light groups from the
 * instrument widget. It then reads bezel, tank and position settings from an INI file, opens the
 * memory maps and starts two timers. valueTimer reads the maps, turns each selected tank quantity
 * into a percentage of a configured total, and sets a step count and step size per slider;
 * animationTimer moves each slider by its step until the count runs out. The mouse wheel and the +
 * and - keys change a shared zoom scale, and zooming and deactivation write position, lock state
 * and scale back to the INI.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MemoryMap;
using Utility;
using PerpetuumSoft.Instrumentation.Model;
using PerpetuumSoft.Instrumentation.Windows.Forms;
using MiscData = MemoryMap.MiscData;

public sealed class FuelGaugeForm : Form
{
    /// <summary>
    /// Win32 imports used by IndicatorWidget_MouseDown to hand a left-button press to Windows, so
    /// the captionless form can be dragged.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "SendMessage")]
    public static extern int SendMessage(IntPtr hWind, int wMsg, int wParam, int lParam);
    [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
    public static extern bool ReleaseCapture();

    /// <summary>
    /// Element 0 is read as the executable path for locating the data folder; twelve or more
    /// entries switch the constructor to command-line mode.
    /// </summary>
    public string[] commandLineArgs = Environment.GetCommandLineArgs();
    /// <summary>
    /// Multiplier on the 230-pixel base size, shared by the wheel, the keys, reset, the INI load
    /// and the INI save.
    /// </summary>
    private double zoomScale = 1.0;
    /// <summary>
    /// Full-scale quantity that both sliders divide by; ReadTankOptionsFromIni replaces this
    /// initial value at Load.
    /// </summary>
    private double fuelTotal = 50.0;
    /// <summary>
    /// Selects which of FuelQty1 to FuelQty8 drives slider1; any other value leaves the slider's
    /// target at 0. The initializers here are overwritten at Load, with 4 and 5 as the defaults
    /// when the INI has no entry.
    /// </summary>
    private int tankIndicator1 = 2;
    private int tankIndicator2 = 3;
    /// <summary>
    /// Number of animation ticks used to reach each new reading; a larger count gives a slower,
    /// smoother slider.
    /// </summary>
    private int animationSteps = InstrumentSettings.defaultStepping;
    /// <summary>
    /// When true, zoom, drag and the reset menu item are blocked; it can be set from the INI, the
    /// lock menu item or the command-line lock setting.
    /// </summary>
    private bool instrumentLocked;

    private Slider slider1;
    private Slider slider2;
    /// <summary>
    /// Visual groups fetched by name at Load: backlight follows the bezel setting, and the two
    /// rings follow the lighting mode and darkness.
    /// </summary>
    private Group backlight;
    private Group nightRing;
    private Group litRing;
    /// <summary>
    /// Passed to PowerUtils.IsSwitchedOn with each reading; it is read from the TankOptions section
    /// and defaults to false.
    /// </summary>
    private bool onDemand;
    /// <summary>
    /// Per-tick increment and remaining tick count for slider1, written by ValueTimer_Tick and
    /// consumed by AnimationTimer_Tick; the pair for slider2 below works the same way.
    /// </summary>
    private double gaugePercentage1;
    private int numberOfTimesToChange1;
    private double gaugePercentage2;
    private int numberOfTimesToChange2;

    private System.ComponentModel.IContainer components;
    private IndicatorWidget indicatorWidget1;
    private System.Windows.Forms.Timer valueTimer;
    private System.Windows.Forms.Timer animationTimer;
    private ContextMenuStrip contextMenuStrip1;
    private ToolStripMenuItem settingsToolStripMenuItem;
    private ToolStripMenuItem lockToolStripMenuItem;
    private ToolStripMenuItem showBezelAlwaysToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripMenuItem resetScaleToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripMenuItem closeToolStripMenuItem;

    public FuelGaugeForm()
    {
        InitializeComponent();

        // Must run before either INI path is built, since both paths start with this data folder.
        ApplicationSettings.dataFilePath = IniFiles.GetInstrumentDataFilePath(commandLineArgs[0]);

        // In command-line mode the INI is named after the panel name and instrument number, so
        // several instruments can keep separate settings; otherwise one fixed file name is used.
        if (commandLineArgs.Length >= 12)
        {
            StartUp.parseCommandLine(commandLineArgs);
            ApplicationSettings.iniPathInstrument = $@"{ApplicationSettings.dataFilePath}\{InstrumentSettings.panelName}_{InstrumentSettings.instrumentNumber}.ini";
            // Close is hidden in command-line mode, leaving the context menu without its close
            // entry and the separator above it.
            closeToolStripMenuItem.Visible = false;
            toolStripSeparator2.Visible = false;

            if (InstrumentSettings.lockInstrument)
            {
                indicatorWidget1.ContextMenu = null;
            }
        }
        else
        {
            ApplicationSettings.iniPathInstrument = $@"{ApplicationSettings.dataFilePath}\fch.ini";
        }

        // When unlicensed, a timer hides the gauge widget after its interval; the form itself
        // stays open.
        if (!InstrumentSettings.instrumentLicensed)
        {
            var trialTimer = new System.Windows.Forms.Timer();
            trialTimer.Tick += TimeExpired;
            trialTimer.Interval = 600000; // 10 minutes
            trialTimer.Enabled = true;
        }

        // The wheel is hooked to the widget because the widget fills the whole form and receives
        // the mouse input.
        this.indicatorWidget1.MouseWheel += MouseWheelOnIndicatorWidget;
    }

    private void TimeExpired(object sender, EventArgs e)
    {
        // stop the instrument from displaying.
        this.indicatorWidget1.Visible = false;
    }

    private void SetInstrumentScale(double scaleValue)
    {
        // Form and widget stay square at 230 pixels times the scale; for example, a scale of 1.5
        // gives 345 by 345.
        this.Size = new Size((int)System.Math.Round(230.0 * scaleValue), (int)System.Math.Round(230.0 * scaleValue));
        this.indicatorWidget1.Size = this.Size;
        this.indicatorWidget1.ZoomScale = scaleValue;
    }

    private void MouseWheelOnIndicatorWidget(object sender, MouseEventArgs e)
    {
        if (!(instrumentLocked))
        {
            // A standard wheel notch reports a Delta of 120, so 120 / 1000 / 16 = 0.0075 per
            // notch, the same step as the + and - keys.
            zoomScale += e.Delta / 1000.0 / 16.0;
            SetInstrumentScale(zoomScale);
            // The scale is saved after every wheel step so that it survives a restart without
            // waiting for deactivation.
            SavePositionToIni();
        }
    }

    /// <summary>
    /// Keys other than + and - leave the scale unchanged, but the position is still written to the
    /// INI. A locked gauge ignores the keys, as it does the wheel.
    /// </summary>
    private void IndicatorWidget_KeyDown(object sender, KeyEventArgs e)
    {
        double num = 0.0;
        if (e.KeyCode == Keys.Add)
        {
            num = 0.0075;
        }
        else if (e.KeyCode == Keys.Subtract)
        {
            num = -0.0075;
        }

        if (!(instrumentLocked))
        {
            zoomScale += num;
            SetInstrumentScale(zoomScale);
            SavePositionToIni();
        }
    }

    private void SavePositionToIni()
    {
        // The location is stored relative to the top-left corner of the monitor the form is on,
        // together with that monitor's index. For example, with a form at X 2020 on a monitor
        // whose bounds start at 1920, 100 is saved.
        var screen = Screen.FromControl(this);
        var screenIndexInAllScreensArray = Array.IndexOf(Screen.AllScreens, screen);
        var locationXSavedToIni = this.Location.X - screen.Bounds.X;
        var locationYSavedToIni = this.Location.Y - screen.Bounds.Y;

        IniFiles.WriteInstrumentIni("Position", "ScreenIndex", screenIndexInAllScreensArray.ToString());
        IniFiles.WriteInstrumentIni("Position", "XLocation", locationXSavedToIni.ToString());
        IniFiles.WriteInstrumentIni("Position", "YLocation", locationYSavedToIni.ToString());
        IniFiles.WriteInstrumentIni("Position", "LockInstrument", lockToolStripMenuItem.Checked.ToString());
        IniFiles.WriteInstrumentIni("Scale&Transparency", "WidgetScale", zoomScale.ToString());
    }

    private void LoadPositionFromIni()
    {
        // Nothing is restored unless an XLocation entry exists, but the scale is still applied at
        // the end, so a first run gets 230 by 230 at scale 1.0.
        if (IniFiles.ReadInstrumentIni("Position", "XLocation") != null)
        {
            var screenIndexInAllScreensArray = 0;

            if (IniFiles.ReadInstrumentIni("Position", "ScreenIndex") != null)
            {
                screenIndexInAllScreensArray = Int32.Parse(IniFiles.ReadInstrumentIni("Position", "ScreenIndex"));
            }

            // If the saved monitor index is past the current monitor list, the offsets are applied
            // to monitor 0 instead. For example, a saved offset of 100 on a missing second monitor
            // puts the form at X 100.
            if (screenIndexInAllScreensArray > (Screen.AllScreens.Count() - 1))
            {
                screenIndexInAllScreensArray = 0;
            }

            var screenBoundsXFromIni = Screen.AllScreens[screenIndexInAllScreensArray].Bounds.X;
            var screenBoundsYFromIni = Screen.AllScreens[screenIndexInAllScreensArray].Bounds.Y;
            // A non-numeric or missing YLocation makes Int32.Parse throw here, since only
            // XLocation is checked for presence.
            var locationXFromIni = Int32.Parse(IniFiles.ReadInstrumentIni("Position", "XLocation")) + screenBoundsXFromIni;
            var locationYFromIni = Int32.Parse(IniFiles.ReadInstrumentIni("Position", "YLocation")) + screenBoundsYFromIni;

            Location = new Point(locationXFromIni, locationYFromIni);

            if (IniFiles.ReadInstrumentIni("Position", "LockInstrument") != null)
            {
                // A lock set on the command line overrides an unlocked INI value, but not the
                // other way round.
                instrumentLocked = bool.Parse(IniFiles.ReadInstrumentIni("Position", "LockInstrument")) || InstrumentSettings.lockInstrument;
            }
            else
            {
                instrumentLocked = false;
            }

            // Keeps the menu check mark in step with the flag, because LockToolStripMenuItem_Click
            // copies the check mark back into the flag.
            lockToolStripMenuItem.Checked = instrumentLocked;

            if (IniFiles.ReadInstrumentIni("Scale&Transparency", "WidgetScale") != null)
            {
                zoomScale = Double.Parse(IniFiles.ReadInstrumentIni("Scale&Transparency", "WidgetScale"));
            }
        }

        SetInstrumentScale(zoomScale);
    }

    private void ReadTankOptionsFromIni()
    {
        if (IniFiles.ReadInstrumentIni("TankOptions", "Indicator") != null)
        {
            // Convert throws on a non-numeric entry, and that exception is not caught here.
            tankIndicator1 = Convert.ToInt32(IniFiles.ReadInstrumentIni("TankOptions", "Indicator"));
        }
        else
        {
            tankIndicator1 = 4;
        }

        if (IniFiles.ReadInstrumentIni("TankOptions", "Indicator2") != null)
        {
            tankIndicator2 = Convert.ToInt32(IniFiles.ReadInstrumentIni("TankOptions", "Indicator2"));
        }
        else
        {
            tankIndicator2 = 5;
        }

        if (IniFiles.ReadInstrumentIni("TankOptions", "Total") != null)
        {
            fuelTotal = Convert.ToDouble(IniFiles.ReadInstrumentIni("TankOptions", "Total"));
        }
        else
        {
            fuelTotal = 50;
        }

        if (IniFiles.ReadInstrumentIni("TankOptions", "OnDemand") != null)
        {
            onDemand = Convert.ToBoolean(IniFiles.ReadInstrumentIni("TankOptions", "OnDemand"));
        }
        else
        {
            onDemand = false;
        }
    }

    /// <summary>
    /// The order matters: the sliders and groups must be fetched before ReadBezelLocationFromIni
    /// uses backlight and before the timers touch the sliders. Memory maps must be opened before
    /// valueTimer first reads them. The as-casts give null if a name is missing or has another
    /// type, and the lines after them would then throw.
    /// </summary>
    private void IndicatorWidget_Load(object sender, EventArgs e)
    {
        slider1 = indicatorWidget1.Instrument.GetObject("Slider1") as Slider;
        slider2 = indicatorWidget1.Instrument.GetObject("Slider2") as Slider;
        backlight = indicatorWidget1.Instrument.GetObject("Group4") as Group;
        nightRing = indicatorWidget1.Instrument.GetObject("Group1") as Group;
        litRing = indicatorWidget1.Instrument.GetObject("Group3") as Group;

        nightRing.Visible = false;
        litRing.Visible = false;

        ReadBezelLocationFromIni();
        ReadTankOptionsFromIni();
        LoadPositionFromIni();
        LoadMemoryMapFiles();

        // Runs after LoadPositionFromIni, so a command-line lock wins over whatever the INI
        // restored, and the context menu is removed.
        if (InstrumentSettings.lockInstrument)
        {
            this.indicatorWidget1.ContextMenuStrip = null;
            instrumentLocked = true;
        }

        animationTimer.Enabled = true;
        // The read interval comes from settings, while the animation interval is fixed at 50 ms in
        // InitializeComponent.
        valueTimer.Interval = InstrumentSettings.valueReadInterval;
        valueTimer.Enabled = true;
    }

    private void ReadBezelLocationFromIni()
    {
        // An Active entry means the user pinned the bezel state, so the item is checked and its
        // text shows that pinned state. Without the entry, the default from settings applies, the
        // item is unchecked and its text offers the opposite of what is shown.
        if (IniFiles.ReadInstrumentIni("BezelLocation", "Active") != null)
        {
            backlight.Visible = Convert.ToBoolean(IniFiles.ReadInstrumentIni("BezelLocation", "Active"));

            if (!backlight.Visible)
            {
                showBezelAlwaysToolStripMenuItem.Text = "Hide Bezel Always";
            }
            else
            {
                showBezelAlwaysToolStripMenuItem.Text = "Show Bezel Always";
            }

            showBezelAlwaysToolStripMenuItem.Checked = true;
        }
        else
        {
            backlight.Visible = InstrumentSettings.showBezel;

            if (backlight.Visible == true)
            {
                showBezelAlwaysToolStripMenuItem.Text = "Hide Bezel Always";
            }
            else
            {
                showBezelAlwaysToolStripMenuItem.Text = "Show Bezel Always";
            }

            showBezelAlwaysToolStripMenuItem.Checked = false;
        }
        // Redraws the instrument so the change in backlight visibility takes effect.
        indicatorWidget1.Instrument.Recalculate();
    }

    private void LoadMemoryMapFiles()
    {
        // Each map is opened or created and then initialized before any read; PowerUtils is
        // initialized last for the switch checks in ValueTimer_Tick.
        FuelData.openOrCreate();
        FuelData.initialize();

        EnviroData.openOrCreate();
        EnviroData.initialize();

        MiscData.openOrCreate();
        MiscData.initialize();

        PowerUtils.initialize();
    }


    private void IndicatorWidget_MouseDown(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left)
        {
            // A locked gauge only shows a no-entry cursor and is never moved.
            if (instrumentLocked)
            {
                Cursor.Current = Cursors.No;
            }
            else
            {
                Cursor.Current = Cursors.Hand;
                // Releasing capture and sending WM_NCLBUTTONDOWN with HTCAPTION makes Windows
                // treat the press as a drag on a title bar, which moves the borderless form.
                ReleaseCapture();
                FuelGaugeForm.SendMessage(Handle, 0xA1, 0x2, 0);
            }
        }
    }

    private void Form_Deactivate(object sender, EventArgs e)
    {
        // Deactivation is the point where a finished drag is saved, because MouseDown hands the
        // move to Windows and no move handler writes the position.
        SavePositionToIni();
    }


    private string FormatGaugeOutput(double gaugeOutput)
    {
        return gaugeOutput.ToString();
    }

    private void IndicatorWidget_MouseUp(object sender, MouseEventArgs e)
    {
        this.Cursor = Cursors.Default;
    }

    private void LockToolStripMenuItem_Click(object sender, EventArgs e)
    {
        // CheckOnClick has already toggled the item before Click runs, so Checked holds the new
        // state.
        IniFiles.WriteInstrumentIni("Position", "LockInstrument", lockToolStripMenuItem.Checked.ToString());
        instrumentLocked = lockToolStripMenuItem.Checked;
    }

    private void ShowBezelAlwaysToolStripMenuItem_Click(object sender, EventArgs e)
    {
        // CheckOnClick toggles the check before this runs. Becoming checked pins the state named
        // by the text: Hide writes false and Show writes true. Unchecking calls the write with a
        // null key, and the re-read afterwards takes its default branch only if the entry is gone.
        if (showBezelAlwaysToolStripMenuItem.Checked == true && showBezelAlwaysToolStripMenuItem.Text == "Hide Bezel Always")
        {
            IniFiles.WriteInstrumentIni("BezelLocation", "Active", false.ToString());
        }
        else if (showBezelAlwaysToolStripMenuItem.Checked == true && showBezelAlwaysToolStripMenuItem.Text == "Show Bezel Always")
        {
            IniFiles.WriteInstrumentIni("BezelLocation", "Active", true.ToString());
        }
        else
        {
            IniFiles.WriteInstrumentIni("BezelLocation", null, null);
        }
        // Re-reading brings the backlight, the item text and the check mark back in line with the
        // INI.
        ReadBezelLocationFromIni();
    }

    private void ResetScaleToolStripMenuItem_Click(object sender, EventArgs e)
    {
        // The reset scale is applied but not written to the INI here; it is saved at the next
        // deactivation.
        zoomScale = 1.0;
        SetInstrumentScale(zoomScale);
    }

    private void CloseToolStripMenuItem_Click(object sender, EventArgs e)
    {
        this.Close();
    }

    /// <summary>
    /// Each tick, slider1 is given a new target from the first tank selector, and then slider2 is
    /// given one from the second. Both use the same total and the same power check.
    /// </summary>
    private void ValueTimer_Tick(object sender, EventArgs e)
    {
        try
        {
            EnviroData.read();
            FuelData.read();
            MiscData.read();

            double value = 0;
            // The step is measured from where the slider is now, so a reading that arrives
            // mid-animation restarts a fresh run of steps from the current position.
            double oldValue = slider1.Value;
            double fuelQty1 = 0.0;

            // When power is off or the selector is outside 1 to 8, value stays 0, and the slider
            // animates down to 0.
            if (tankIndicator1 == 1 && PowerUtils.IsSwitchedOn(false, onDemand))
            {
                // Readings are scaled by a fixed factor only for the one simulator identifier
                // tested here; all others are used as read.
                if (MiscData.data.Simulator == "XP757")
                {
                    fuelQty1 = FuelData.data.FuelQty1 * 0.3654485046863556;
                }
                else
                {
                    fuelQty1 = FuelData.data.FuelQty1;
                }
                // fuelTotal is the full-scale quantity. For example, 25 units in the tank with a
                // Total of 50 gives 25 / 50 * 100 = 50 on the slider.
                value = fuelQty1 / fuelTotal * 100.0;
            }
            else if (tankIndicator1 == 2 && PowerUtils.IsSwitchedOn(false, onDemand))
            {
                if (MiscData.data.Simulator == "XP757")
                {
                    fuelQty1 = FuelData.data.FuelQty2 * 0.3654485046863556;
                }
                else
                {
                    fuelQty1 = FuelData.data.FuelQty2;
                }
                value = fuelQty1 / fuelTotal * 100.0;
            }
            else if (tankIndicator1 == 3 && PowerUtils.IsSwitchedOn(false, onDemand))
            {
                if (MiscData.data.Simulator == "XP757")
                {
                    fuelQty1 = FuelData.data.FuelQty3 * 0.3654485046863556;
                }
                else
                {
                    fuelQty1 = FuelData.data.FuelQty3;
                }
                value = fuelQty1 / fuelTotal * 100.0;
            }
            else if (tankIndicator1 == 4 && PowerUtils.IsSwitchedOn(false, onDemand))
            {
                if (MiscData.data.Simulator == "XP757")
                {
                    fuelQty1 = FuelData.data.FuelQty4 * 0.3654485046863556;
                }
                else
                {
                    fuelQty1 = FuelData.data.FuelQty4;
                }
                value = fuelQty1 / fuelTotal * 100.0;
            }
            else if (tankIndicator1 == 5 && PowerUtils.IsSwitchedOn(false, onDemand))
            {
                if (MiscData.data.Simulator == "XP757")
                {
                    fuelQty1 = FuelData.data.FuelQty5 * 0.3654485046863556;
                }
                else
                {
                    fuelQty1 = FuelData.data.FuelQty5;
                }
                value = fuelQty1 / fuelTotal * 100.0;
            }
            else if (tankIndicator1 == 6 && PowerUtils.IsSwitchedOn(false, onDemand))
            {
                if (MiscData.data.Simulator == "XP757")
                {
                    fuelQty1 = FuelData.data.FuelQty6 * 0.3654485046863556;
                }
                else
                {
                    fuelQty1 = FuelData.data.FuelQty6;
                }
                value = fuelQty1 / fuelTotal * 100.0;
            }
            else if (tankIndicator1 == 7 && PowerUtils.IsSwitchedOn(false, onDemand))
            {
                if (MiscData.data.Simulator == "XP757")
                {
                    fuelQty1 = FuelData.data.FuelQty7 * 0.3654485046863556;
                }
                else
                {
                    fuelQty1 = FuelData.data.FuelQty7;
                }
                value = fuelQty1 / fuelTotal * 100.0;
            }
            else if (tankIndicator1 == 8 && PowerUtils.IsSwitchedOn(false, onDemand))
            {
                if (MiscData.data.Simulator == "XP757")
                {
                    fuelQty1 = FuelData.data.FuelQty8 * 0.3654485046863556;
                }
                else
                {
                    fuelQty1 = FuelData.data.FuelQty8;
                }
                value = fuelQty1 / fuelTotal * 100.0;
            }

            // The change is split into animationSteps equal increments, which AnimationTimer_Tick
            // applies one per tick. For example, with the needle at 20, a new value of 50 and 10
            // steps, each tick adds 3. At the 50 ms animationTimer interval the needle reaches 50
            // after 500 ms.
            if (value != oldValue)
            {
                numberOfTimesToChange1 = animationSteps;
                gaugePercentage1 = (value - oldValue) / numberOfTimesToChange1;
            }
            else
            {
                numberOfTimesToChange1 = 0;
                gaugePercentage1 = 0;
            }

            // value and oldValue are reset so that slider2's calculation does not inherit
            // slider1's target.
            value = 0.0;
            oldValue = slider2.Value;
            double fuelQty2 = 0.0;
            if (tankIndicator2 == 1 && PowerUtils.IsSwitchedOn(false, onDemand))
            {
                if (MiscData.data.Simulator == "XP757")
                {
                    fuelQty2 = FuelData.data.FuelQty1 * 0.3654485046863556;
                }
                else
                {
                    fuelQty2 = FuelData.data.FuelQty1;
                }
                value = fuelQty2 / fuelTotal * 100.0;
            }
            else if (tankIndicator2 == 2 && PowerUtils.IsSwitchedOn(false, onDemand))
            {
                if (MiscData.data.Simulator == "XP757")
                {
                    fuelQty2 = FuelData.data.FuelQty2 * 0.3654485046863556;
                }
                else
                {
                    fuelQty2 = FuelData.data.FuelQty2;
                }
                value = fuelQty2 / fuelTotal * 100.0;
            }
            else if (tankIndicator2 == 3 && PowerUtils.IsSwitchedOn(false, onDemand))
            {
                if (MiscData.data.Simulator == "XP757")
                {
                    fuelQty2 = FuelData.data.FuelQty3 * 0.3654485046863556;
                }
                else
                {
                    fuelQty2 = FuelData.data.FuelQty3;
                }
                value = fuelQty2 / fuelTotal * 100.0;
            }
            else if (tankIndicator2 == 4 && PowerUtils.IsSwitchedOn(false, onDemand))
            {
                if (MiscData.data.Simulator == "XP757")
                {
                    fuelQty2 = FuelData.data.FuelQty4 * 0.3654485046863556;
                }
                else
                {
                    fuelQty2 = FuelData.data.FuelQty4;
                }
                value = fuelQty2 / fuelTotal * 100.0;
            }
            else if (tankIndicator2 == 5 && PowerUtils.IsSwitchedOn(false, onDemand))
            {
                if (MiscData.data.Simulator == "XP757")
                {
                    fuelQty2 = FuelData.data.FuelQty5 * 0.3654485046863556;
                }
                else
                {
                    fuelQty2 = FuelData.data.FuelQty5;
                }
                value = fuelQty2 / fuelTotal * 100.0;
            }

            else if (tankIndicator2 == 6 && PowerUtils.IsSwitchedOn(false, onDemand))
            {
                if (MiscData.data.Simulator == "XP757")
                {
                    fuelQty2 = FuelData.data.FuelQty6 * 0.3654485046863556;
                }
                else
                {
                    fuelQty2 = FuelData.data.FuelQty6;
                }
                value = fuelQty2 / fuelTotal * 100.0;
            }
            else if (tankIndicator2 == 7 && PowerUtils.IsSwitchedOn(false, onDemand))
            {
                if (MiscData.data.Simulator == "XP757")
                {
                    fuelQty2 = FuelData.data.FuelQty7 * 0.3654485046863556;
                }
                else
                {
                    fuelQty2 = FuelData.data.FuelQty7;
                }
                value = fuelQty2 / fuelTotal * 100.0;
            }

            else if (tankIndicator2 == 8 && PowerUtils.IsSwitchedOn(false, onDemand))
            {
                if (MiscData.data.Simulator == "XP757")
                {
                    fuelQty2 = FuelData.data.FuelQty8 * 0.3654485046863556;
                }
                else
                {
                    fuelQty2 = FuelData.data.FuelQty8;
                }
                value = fuelQty2 / fuelTotal * 100.0;
            }

            if (value != oldValue)
            {
                numberOfTimesToChange2 = animationSteps;
                gaugePercentage2 = (value - oldValue) / numberOfTimesToChange2;
            }
            else
            {
                numberOfTimesToChange2 = 0;
                gaugePercentage2 = 0;
            }

            // Only the ring for the configured lighting mode is updated; it shows when the
            // environment reports darkness and night mode is enabled, and the other ring keeps its
            // state from Load.
            if (InstrumentSettings.instrumentLighting == "NightLight")
            {
                nightRing.Visible = EnviroData.data.IsDark > 0 &&
                                 InstrumentSettings.enableNightMode;
            }
            else if (InstrumentSettings.instrumentLighting == "LitDial")
            {
                litRing.Visible = EnviroData.data.IsDark > 0 &&
                                  InstrumentSettings.enableNightMode;
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Runs every 50 ms; each slider moves by one step while its count is positive and then stops.
    /// For example, 10 steps of 3 take a slider from 20 to 50.
    /// </summary>
    private void AnimationTimer_Tick(object sender, EventArgs e)
    {
        if (numberOfTimesToChange1 > 0)
        {
            slider1.Value = slider1.Value + gaugePercentage1;
            numberOfTimesToChange1--;
        }
        if (numberOfTimesToChange2 > 0)
        {
            slider2.Value = slider2.Value + gaugePercentage2;
            numberOfTimesToChange2--;
        }
    }

    void ContextMenuStrip1_Opening(object sender, EventArgs e)
    {
        // Reset scale is disabled while the lock item is checked, matching the blocked wheel and
        // keys.
        resetScaleToolStripMenuItem.Enabled = !(lockToolStripMenuItem.Checked);
    }

    private void SettingsToolStripMenuItem_Click(object sender, EventArgs e)
    {
        // The dialog is modal, so the tank options are re-read only after it closes, and the next
        // value tick uses them.
        var settingsForm = new SettingsForm();
        settingsForm.ShowDialog();
        settingsForm.Dispose();
        ReadTankOptionsFromIni();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// TransparencyKey matches BackColor, so only the instrument widget shows. A manual start
    /// position lets LoadPositionFromIni set the location, and KeyDown and the mouse handlers are
    /// wired to both the widget and the form.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FuelGaugeForm));
        this.indicatorWidget1 = new PerpetuumSoft.Instrumentation.Windows.Forms.IndicatorWidget();
        this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.lockToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.showBezelAlwaysToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
        this.resetScaleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
        this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.valueTimer = new System.Windows.Forms.Timer(this.components);
        this.animationTimer = new System.Windows.Forms.Timer(this.components);
        this.contextMenuStrip1.SuspendLayout();
        this.SuspendLayout();
        // 
        // indicatorWidget1
        // 
        this.indicatorWidget1.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
        this.indicatorWidget1.ContextMenuStrip = this.contextMenuStrip1;
        this.indicatorWidget1.Cursor = System.Windows.Forms.Cursors.Default;
        this.indicatorWidget1.HideFocusRectangle = true;
        this.indicatorWidget1.InstrumentationStream = resources.GetString(ResourceStrings2.er(-271355918));
        this.indicatorWidget1.Location = new System.Drawing.Point(0, 0);
        this.indicatorWidget1.Maximum = 0D;
        this.indicatorWidget1.Minimum = 0D;
        this.indicatorWidget1.Name = ResourceStrings2.er(-271356395);
        this.indicatorWidget1.Size = new System.Drawing.Size(230, 230);
        this.indicatorWidget1.SliderName = ResourceStrings2.er(-271356374);
        this.indicatorWidget1.TabIndex = 1;
        this.indicatorWidget1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.IndicatorWidget_KeyDown);
        this.indicatorWidget1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.IndicatorWidget_MouseDown);
        this.indicatorWidget1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.IndicatorWidget_MouseUp);
        // 
        // contextMenuStrip1
        // 
        this.contextMenuStrip1.Font = new System.Drawing.Font(ResourceStrings2.er(-271356353), 9F);
        this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.settingsToolStripMenuItem,
        this.lockToolStripMenuItem,
        this.showBezelAlwaysToolStripMenuItem,
        this.toolStripSeparator1,
        this.resetScaleToolStripMenuItem,
        this.toolStripSeparator2,
        this.closeToolStripMenuItem});
        this.contextMenuStrip1.Name = ResourceStrings2.er(-271356338);
        this.contextMenuStrip1.Size = new System.Drawing.Size(186, 126);
        this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuStrip1_Opening);
        // 
        // settingsToolStripMenuItem
        // 
        this.settingsToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject(ResourceStrings2.er(-271356314))));
        this.settingsToolStripMenuItem.Name = ResourceStrings2.er(-271356285);
        this.settingsToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
        this.settingsToolStripMenuItem.Text = ResourceStrings2.er(-271356262);
        this.settingsToolStripMenuItem.ToolTipText = ResourceStrings2.er(-271356240);
        this.settingsToolStripMenuItem.Click += new System.EventHandler(this.SettingsToolStripMenuItem_Click);
        // 
        // lockToolStripMenuItem
        // 
        this.lockToolStripMenuItem.CheckOnClick = true;
        this.lockToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject(ResourceStrings2.er(-271356207))));
        this.lockToolStripMenuItem.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.lockToolStripMenuItem.Name = ResourceStrings2.er(-271356170);
        this.lockToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
        this.lockToolStripMenuItem.Text = ResourceStrings2.er(-271356659);
        this.lockToolStripMenuItem.ToolTipText = ResourceStrings2.er(-271356631);
        this.lockToolStripMenuItem.Click += new System.EventHandler(this.LockToolStripMenuItem_Click);
        // 
        // showBezelAlwaysToolStripMenuItem
        // 
        this.showBezelAlwaysToolStripMenuItem.CheckOnClick = true;
        this.showBezelAlwaysToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject(ResourceStrings2.er(-271356585))));
        this.showBezelAlwaysToolStripMenuItem.Name = ResourceStrings2.er(-271356546);
        this.showBezelAlwaysToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
        this.showBezelAlwaysToolStripMenuItem.Text = "Hide Bezel Always";
        this.showBezelAlwaysToolStripMenuItem.Click += new System.EventHandler(this.ShowBezelAlwaysToolStripMenuItem_Click);
        // 
        // toolStripSeparator1
        // 
        this.toolStripSeparator1.Name = ResourceStrings2.er(-271356513);
        this.toolStripSeparator1.Size = new System.Drawing.Size(182, 6);
        // 
        // resetScaleToolStripMenuItem
        // 
        this.resetScaleToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject(ResourceStrings2.er(-271356491))));
        this.resetScaleToolStripMenuItem.Name = ResourceStrings2.er(-271356461);
        this.resetScaleToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
        this.resetScaleToolStripMenuItem.Text = ResourceStrings2.er(-271356441);
        this.resetScaleToolStripMenuItem.Click += new System.EventHandler(this.ResetScaleToolStripMenuItem_Click);
        // 
        // toolStripSeparator2
        // 
        this.toolStripSeparator2.Name = ResourceStrings2.er(-271356428);
        this.toolStripSeparator2.Size = new System.Drawing.Size(182, 6);
        // 
        // closeToolStripMenuItem
        // 
        this.closeToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject(ResourceStrings2.er(-271356911))));
        this.closeToolStripMenuItem.Name = ResourceStrings2.er(-271356886);
        this.closeToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
        this.closeToolStripMenuItem.Text = ResourceStrings2.er(-271356875);
        this.closeToolStripMenuItem.ToolTipText = ResourceStrings2.er(-271356864);
        this.closeToolStripMenuItem.Click += new System.EventHandler(this.CloseToolStripMenuItem_Click);
        // 
        // valueTimer
        // 
        this.valueTimer.Tick += new System.EventHandler(this.ValueTimer_Tick);
        // 
        // animationTimer
        // 
        this.animationTimer.Interval = 50;
        this.animationTimer.Tick += new System.EventHandler(this.AnimationTimer_Tick);
        // 
        // FuelGaugeForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.DarkSlateGray;
        this.ClientSize = new System.Drawing.Size(230, 230);
        this.ControlBox = false;
        this.Controls.Add(this.indicatorWidget1);
        this.DoubleBuffered = true;
        this.Font = new System.Drawing.Font(ResourceStrings2.er(-271356838), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.ForeColor = System.Drawing.SystemColors.ControlText;
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = ResourceStrings2.er(-271356815);
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.TopMost = true;
        this.TransparencyKey = System.Drawing.Color.DarkSlateGray;
        this.Deactivate += new System.EventHandler(this.Form_Deactivate);
        this.Load += new System.EventHandler(this.IndicatorWidget_Load);
        this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.IndicatorWidget_KeyDown);
        this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.IndicatorWidget_MouseDown);
        this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.IndicatorWidget_MouseUp);
        this.contextMenuStrip1.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
