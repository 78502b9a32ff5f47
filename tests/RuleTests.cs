/*
 * Tests the rules that the feature tests depend on: reading and writing INI files, parsing the
 * positional command line, deciding power state, and the needle readout with its factor, animation
 * steps and out-of-range tanks. Most tests set static state directly: the INI path,
 * InstrumentSettings or MiscData. The parsing test restores that state in a finally block.
 */
using System.IO;
using MemoryMap;
using PerpetuumSoft.Instrumentation.Model;
using Utility;
using Xunit;

/// <summary>
/// The rules and branches that the jobs rest on.
/// </summary>
public class RuleTests
{
    [Fact]
    public void IniFiles_AbsentGivesNullAndANullKeyRemovesItsSectionAlone()
    {
        ApplicationSettings.iniPathInstrument = Path.Combine(Gauge.NewFolder(), "fch.ini");
        // The INI file does not exist yet, so any read gives null rather than throwing.
        Assert.Null(IniFiles.ReadInstrumentIni("Position", "XLocation"));

        IniFiles.WriteInstrumentIni("Position", "XLocation", "40");
        IniFiles.WriteInstrumentIni("BezelLocation", "Active", "True");
        IniFiles.WriteInstrumentIni("Position", "YLocation", "30");
        // Writing a key that already exists replaces its value instead of adding a second line.
        IniFiles.WriteInstrumentIni("Position", "XLocation", "41");
        Assert.Null(IniFiles.ReadInstrumentIni("Position", "ScreenIndex"));
        Assert.Null(IniFiles.ReadInstrumentIni("TankOptions", "XLocation"));
        Assert.Equal("41", IniFiles.ReadInstrumentIni("Position", "XLocation"));

        // A null key removes the whole Position section. The exact two lines left show that
        // nothing else remains, not even a blank line.
        IniFiles.WriteInstrumentIni("Position", null, null);
        Assert.Null(IniFiles.ReadInstrumentIni("Position", "YLocation"));
        Assert.Equal("True", IniFiles.ReadInstrumentIni("BezelLocation", "Active"));
        Assert.Equal(new[] { "[BezelLocation]", "Active=True" }, File.ReadAllLines(ApplicationSettings.iniPathInstrument));
    }

    [Fact]
    public void ParseCommandLine_FillsTheSettingsByPositionAndKeepsWhatDoesNotParse()
    {
        try
        {
            // Arguments are read by position after the exe name: panel, number, lock, bezel,
            // lighting, night mode, interval. The four trailing "-" entries leave their values
            // alone.
            StartUp.parseCommandLine(new[] { "FuelGauge.exe", "Main", "2", "True", "False", "LitDial", "False", "250", "-", "-", "-", "-" });
            Assert.Equal("Main_2", $"{InstrumentSettings.panelName}_{InstrumentSettings.instrumentNumber}");
            Assert.True(InstrumentSettings.lockInstrument);
            Assert.False(InstrumentSettings.showBezel);
            Assert.Equal("LitDial", InstrumentSettings.instrumentLighting);
            Assert.False(InstrumentSettings.enableNightMode);
            Assert.Equal(250, InstrumentSettings.valueReadInterval);

            // "yes" is not parsed as a boolean, so the lock stays True. An interval of 0 likewise
            // leaves 250 in place.
            StartUp.parseCommandLine(new[] { "FuelGauge.exe", "Main", "2", "yes", "-", "-", "-", "0", "-", "-", "-", "-" });
            Assert.True(InstrumentSettings.lockInstrument);
            Assert.Equal(250, InstrumentSettings.valueReadInterval);
        }
        finally
        {
            // The settings are static, so they are reset even when an assertion fails.
            Gauge.ResetSettings();
        }
    }

    [Fact]
    public void IsSwitchedOn_OnDemandFollowsTheSimulatorsPower()
    {
        // When the second argument is false, the result is true whatever the power. When it is
        // true, the result follows IsPowered unless the first argument is true.
        MiscData.data.IsPowered = 0;
        Assert.True(PowerUtils.IsSwitchedOn(false, false));
        Assert.False(PowerUtils.IsSwitchedOn(false, true));
        Assert.True(PowerUtils.IsSwitchedOn(true, true));
        MiscData.data.IsPowered = 1;
        Assert.True(PowerUtils.IsSwitchedOn(false, true));
    }

    [Fact]
    public void Readout_XP757FactorStepsTankOutOfRangeAndNoPower()
    {
        using (var gauge = new Gauge())
        {
            gauge.form.Show();
            var slider1 = gauge.Get<Slider>("slider1");
            var slider2 = gauge.Get<Slider>("slider2");
            gauge.Simulate(0, 0, 0, 25, 40, 0, 0, 0, 0, "XP757", 0);
            gauge.Tick("ValueTimer_Tick");
            // A needle needs defaultStepping animation ticks to reach its target. One tick short
            // leaves it away from 25 × 0.3654485046863556 × 2, about 18.27.
            gauge.Tick("AnimationTimer_Tick", InstrumentSettings.defaultStepping - 1);
            Assert.NotEqual(25 * 0.3654485046863556 * 2, slider1.Value, 9);
            gauge.Tick("AnimationTimer_Tick");
            Assert.Equal(25 * 0.3654485046863556 * 2, slider1.Value, 9);
            Assert.Equal(40 * 0.3654485046863556 * 2, slider2.Value, 9);

            // Setting tank 2's indicator to 9 makes its needle fall to 0, while needle 1 keeps its
            // reading.
            gauge.Set("tankIndicator2", 9);
            gauge.Tick("ValueTimer_Tick");
            gauge.Tick("AnimationTimer_Tick", InstrumentSettings.defaultStepping);
            Assert.Equal(0, slider2.Value, 9);
            Assert.Equal(25 * 0.3654485046863556 * 2, slider1.Value, 9);

            // OnDemand on, and the simulator reports no power.
            gauge.Set("onDemand", true);
            gauge.Tick("ValueTimer_Tick");
            gauge.Tick("AnimationTimer_Tick", InstrumentSettings.defaultStepping);
            Assert.Equal(0, slider1.Value, 9);
        }
    }

    [Fact]
    public void Lock_ReadBackFromTheIniButACommandLineLockWins()
    {
        const string ini = "[Position]\nXLocation=0\nYLocation=0\nLockInstrument={0}\n";
        using (var gauge = new Gauge(string.Format(ini, "True")))
        {
            gauge.form.Show();
            Assert.True(gauge.Get<bool>("instrumentLocked"));
        }
        using (var gauge = new Gauge(string.Format(ini, "False")))
        {
            gauge.form.Show();
            Assert.False(gauge.Get<bool>("instrumentLocked"));
        }
        using (var gauge = new Gauge(string.Format(ini, "False")))
        {
            // The lock set as if from the command line is in place before the form loads, so it
            // wins over LockInstrument=False and the menu item shows it checked.
            InstrumentSettings.lockInstrument = true;
            gauge.form.Show();
            Assert.True(gauge.Get<bool>("instrumentLocked"));
            Assert.True(gauge.Menu("lockToolStripMenuItem").Checked);
        }
    }
}
