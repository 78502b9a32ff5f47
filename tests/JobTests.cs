/*
 * Drives each user-facing feature of the fuel gauge through a real form built by the Gauge helper,
 * or through a separate copy of the program started as a process. Most tests show the form, feed
 * it simulator values or call its protected handlers and timer ticks by name, and then check the
 * widget parts, the cursor or the INI file the gauge writes. The settings and details tests
 * register a WhenShown callback before opening a modal dialog, because ShowDialog blocks until
 * that callback closes the dialog. Settings are static and shared, so a test that changes them
 * depends on the Gauge helper or a finally block to restore them.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using Regex = System.Text.RegularExpressions.Regex;
using System.Windows.Forms;
using PerpetuumSoft.Instrumentation.Model;
using PerpetuumSoft.Instrumentation.Windows.Forms;
using Utility;
using Xunit;

/// <summary>
/// One test for each job the program does, through the form as Program.Main makes it.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Starts a copy of the program, as a user starts it, with the INI given beside it, and waits
    /// for xwininfo to show its window at that size and place.
    /// </summary>
    private static bool OpensAt(string iniName, string ini, string size, Point location, params string[] args)
    {
        // Everything in the test run's base directory is copied into a new folder, so the started
        // program finds the INI beside its own exe and nowhere else.
        var folder = Gauge.NewFolder();
        foreach (var file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
        {
            File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
        }
        File.WriteAllText(Path.Combine(folder, iniName), ini);
        // This matches an xwininfo tree line such as " 345x345+0+0  +40+30 ": the size, a relative
        // offset, then the absolute position that the window must have.
        var window = new Regex($@"\s{size}\+\S+\s+\+{location.X}\+{location.Y}\s");
        using (var gauge = Gauge.Mono(Path.Combine(folder, "FuelGauge.exe"), folder, args))
        {
            try
            {
                // Gauge.Pump keeps polling xwininfo, and its result is the test's result, so a
                // window that never reaches the size and place fails the test.
                return Gauge.Pump(() =>
                {
                    var xwininfo = Process.Start(new ProcessStartInfo("xwininfo", "-root -tree")
                    {
                        UseShellExecute = false,
                        RedirectStandardOutput = true
                    });
                    return window.IsMatch(xwininfo.StandardOutput.ReadToEnd());
                });
            }
            finally
            {
                // The process is killed and waited for before its folder is deleted, so nothing is
                // still using the copied files.
                gauge.Kill();
                gauge.WaitForExit();
                Directory.Delete(folder, true);
            }
        }
    }

    [Fact]
    public void Start_OpensTheGaugeWithFchIniBesideTheExe()
    {
        // The form is 230 pixels square at scale 1, so WidgetScale 1.5 gives 230 × 1.5 = 345.
        Assert.True(OpensAt("fch.ini", "[Position]\nXLocation=40\nYLocation=30\n[Scale&Transparency]\nWidgetScale=1.5\n",
            "345x345", new Point(40, 30)));
    }

    [Fact]
    public void Readout_NeedlesShowTheirTanksAsPercentOfTotal()
    {
        using (var gauge = new Gauge())
        {
            gauge.form.Show();
            // Each expected reading is twice its tank value: 25 gives 50 and 40 gives 80.
            gauge.Simulate(0, 0, 0, 25, 40, 0, 0, 0, 0, "", 0);
            var slider1 = gauge.Get<Slider>("slider1");
            var slider2 = gauge.Get<Slider>("slider2");
            Assert.True(Gauge.Pump(() => Math.Abs(slider1.Value - 50) < 1e-9 && Math.Abs(slider2.Value - 80) < 1e-9),
                $"{slider1.Value} {slider2.Value}");
        }
    }

    [Fact]
    public void NightLighting_ShowsTheRingOfTheLightingModeWhileDark()
    {
        using (var gauge = new Gauge())
        {
            gauge.form.Show();
            var nightRing = gauge.Get<Group>("nightRing");
            var litRing = gauge.Get<Group>("litRing");
            // The ninth simulated value set to 1 is the case this test treats as dark, and the
            // tick applies it to the rings.
            gauge.Simulate(0, 0, 0, 0, 0, 0, 0, 0, 1, "", 0);
            gauge.Tick("ValueTimer_Tick");
            Assert.True(nightRing.Visible);
            Assert.False(litRing.Visible);

            // With the mode switched to LitDial, the lit ring replaces the night ring. Turning
            // night mode off then hides it as well.
            InstrumentSettings.instrumentLighting = "LitDial";
            gauge.Tick("ValueTimer_Tick");
            Assert.True(litRing.Visible);

            InstrumentSettings.enableNightMode = false;
            gauge.Tick("ValueTimer_Tick");
            Assert.False(litRing.Visible);
        }
    }

    [Fact]
    public void Zoom_WheelAndKeysScaleAndSaveResetScaleRestores()
    {
        using (var gauge = new Gauge())
        {
            gauge.form.Show();
            var widget = gauge.Get<IndicatorWidget>("indicatorWidget1");
            // One wheel notch of 120 raises the scale by 0.0075. The form becomes 230 × 1.0075 =
            // 231.725, which rounds to 232, and the new scale is written to the INI straight away.
            Gauge.Call(widget, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120));
            Assert.Equal(1.0075, gauge.Get<double>("zoomScale"), 9);
            Assert.Equal(new Size(232, 232), gauge.form.Size);
            Assert.Equal(1.0075, double.Parse(gauge.Ini("Scale&Transparency", "WidgetScale")), 9);

            // Keys.Add and Keys.Subtract each step the stored scale by the same 0.0075, so up then
            // down returns to 1.0075.
            Gauge.Call(widget, "OnKeyDown", new KeyEventArgs(Keys.Add));
            Assert.Equal(1.015, double.Parse(gauge.Ini("Scale&Transparency", "WidgetScale")), 9);
            Gauge.Call(widget, "OnKeyDown", new KeyEventArgs(Keys.Subtract));
            Assert.Equal(1.0075, double.Parse(gauge.Ini("Scale&Transparency", "WidgetScale")), 9);

            gauge.Menu("resetScaleToolStripMenuItem").PerformClick();
            Assert.Equal(1.0, widget.ZoomScale);
            Assert.Equal(new Size(230, 230), gauge.form.Size);
        }
    }

    [Fact]
    public void Position_RestoredOnLoadAndSavedOnDeactivate()
    {
        // The stored position is relative to the bounds of the screen at ScreenIndex, so the
        // expected location adds the screen's origin.
        using (var gauge = new Gauge("[Position]\nScreenIndex=0\nXLocation=40\nYLocation=30\n"))
        {
            gauge.form.Show();
            var screen = Screen.AllScreens[0].Bounds;
            Assert.Equal(new Point(screen.X + 40, screen.Y + 30), gauge.form.Location);

            gauge.form.Location = new Point(screen.X + 70, screen.Y + 50);
            // Losing focus saves the position relative to the screen again: 70 and 50, not the
            // absolute coordinates.
            Gauge.Call(gauge.form, "OnDeactivate", EventArgs.Empty);
            Assert.Equal("70", gauge.Ini("Position", "XLocation"));
            Assert.Equal("50", gauge.Ini("Position", "YLocation"));
            Assert.Equal("0", gauge.Ini("Position", "ScreenIndex"));
        }
    }

    [Fact]
    public void Lock_StoredAndStopsWheelAndPressAndGreysResetScale()
    {
        using (var gauge = new Gauge())
        {
            gauge.form.Show();
            gauge.Menu("lockToolStripMenuItem").PerformClick();
            Assert.Equal("True", gauge.Ini("Position", "LockInstrument"));

            var widget = gauge.Get<IndicatorWidget>("indicatorWidget1");
            // While locked, the wheel leaves zoomScale at 1.0 and pressing the widget shows
            // Cursors.No instead of starting a drag.
            Gauge.Call(widget, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120));
            Assert.Equal(1.0, gauge.Get<double>("zoomScale"));

            Gauge.Call(widget, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
            Assert.Equal(Cursors.No, Cursor.Current);

            var menu = gauge.Get<ContextMenuStrip>("contextMenuStrip1");
            // The menu is opened first because the test reads the item's Enabled state as it
            // stands once the menu is showing.
            menu.Show(gauge.form, Point.Empty);
            Assert.False(gauge.Menu("resetScaleToolStripMenuItem").Enabled);
            menu.Close();
        }
    }

    [Fact]
    public void Drag_PressOnAnUnlockedGaugeStartsTheMove()
    {
        using (var gauge = new Gauge())
        {
            gauge.form.Show();
            Gauge.Call(gauge.Get<IndicatorWidget>("indicatorWidget1"), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
            Assert.Equal(Cursors.Hand, Cursor.Current);
        }
    }

    [Fact]
    public void Bezel_HideAlwaysStoresActiveAndUncheckingRemovesTheSection()
    {
        // The unrelated [Other] section is there to prove that removing BezelLocation leaves other
        // sections intact.
        using (var gauge = new Gauge("[Other]\nKey=1\n"))
        {
            gauge.form.Show();
            var backlight = gauge.Get<Group>("backlight");
            var item = gauge.Menu("showBezelAlwaysToolStripMenuItem");
            Assert.True(backlight.Visible);

            // Choosing the item once hides the backlight, writes Active=False and checks the item.
            // Choosing it again removes the whole BezelLocation section.
            item.PerformClick();
            Assert.Equal("False", gauge.Ini("BezelLocation", "Active"));
            Assert.False(backlight.Visible);
            Assert.True(item.Checked);

            item.PerformClick();
            Assert.DoesNotContain("BezelLocation", File.ReadAllText(ApplicationSettings.iniPathInstrument));
            Assert.True(backlight.Visible);
            Assert.Equal("1", gauge.Ini("Other", "Key"));
        }
    }

    [Fact]
    public void Settings_SaveWritesTheFourValuesCancelWritesNothing()
    {
        using (var gauge = new Gauge())
        {
            gauge.form.Show();
            string[] defaults = null;
            // The callback must be registered before the menu click, because the modal dialog
            // blocks until the callback presses Save.
            Gauge.WhenShown<SettingsForm>(dialog =>
            {
                defaults = Values(dialog);
                Gauge.Get<ComboBox>(dialog, "ComboEquip2").SelectedIndex = 0;
                Gauge.Get<ComboBox>(dialog, "ComboEquip3").SelectedIndex = 7;
                Gauge.Get<CheckBox>(dialog, "CInternal").Checked = true;
                Gauge.Get<TextBox>(dialog, "TexTCC1").Text = "75";
                // Coming back from the details dialog or another window keeps the edits.
                Gauge.Call(dialog, "OnActivated", EventArgs.Empty);
                // Total is written while the dialog is still open, so the 80 read from fuelTotal
                // afterwards shows that the gauge picks the value up once the dialog is saved.
                IniFiles.WriteInstrumentIni("TankOptions", "Total", "80");
                Gauge.Get<Button>(dialog, "Save").PerformClick();
            });
            gauge.Menu("settingsToolStripMenuItem").PerformClick();
            // Nothing stored: the second and third entries of the list, unchecked, and the text box's
            // default.
            Assert.Equal(new[] { "496829295", "496829287", "False", "496829311" }, defaults);
            // The file is captured after Save so that the cancelled second visit can be compared
            // against it byte for byte.
            var saved = File.ReadAllText(ApplicationSettings.iniPathInstrument);
            Assert.Equal(80.0, gauge.Get<double>("fuelTotal"));

            string[] reopened = null;
            Gauge.WhenShown<SettingsForm>(dialog =>
            {
                reopened = Values(dialog);
                Gauge.Get<TextBox>(dialog, "TexTCC1").Text = "10";
                Gauge.Get<Button>(dialog, "btnCancel").PerformClick();
            });
            gauge.Menu("settingsToolStripMenuItem").PerformClick();
            // Reopening shows what the first visit saved: the texts of list entries 0 and 7, the
            // checked box and 75. The 10 typed before Cancel is not kept.
            Assert.Equal(new[] { "496829076", "496829132", "True", "75" }, reopened);
            Assert.Equal(saved, File.ReadAllText(ApplicationSettings.iniPathInstrument));
        }
    }

    /// <summary>
    /// Reads the four settings the test changes, as displayed text, in a fixed order so that whole
    /// arrays can be compared.
    /// </summary>
    private static string[] Values(SettingsForm dialog)
    {
        return new[]
        {
            Gauge.Get<ComboBox>(dialog, "ComboEquip2").Text,
            Gauge.Get<ComboBox>(dialog, "ComboEquip3").Text,
            Gauge.Get<CheckBox>(dialog, "CInternal").Checked.ToString(),
            Gauge.Get<TextBox>(dialog, "TexTCC1").Text
        };
    }

    [Fact]
    public void Details_ArrowButtonOpensTankSelectionDialogAndDoneClosesIt()
    {
        var opened = false;
        using (var settings = new SettingsForm())
        {
            Gauge.WhenShown<SettingsForm>(dialog =>
            {
                // The inner callback is registered inside the outer one, so it is already waiting
                // when button3 opens the details dialog modally. Its button1 must close that
                // dialog before the outer callback can go on.
                Gauge.WhenShown<TankSelectionDialog>(details =>
                {
                    opened = true;
                    Gauge.Get<Button>(details, "button1").PerformClick();
                });
                Gauge.Get<Button>(dialog, "button3").PerformClick();
                dialog.Close();
            });
            // The dialog is pointed at an INI in a fresh folder before it opens, because this test
            // builds SettingsForm directly rather than through the Gauge helper.
            ApplicationSettings.iniPathInstrument = Path.Combine(Gauge.NewFolder(), "fch.ini");
            settings.ShowDialog();
        }
        Assert.True(opened);
        Assert.Empty(Application.OpenForms.OfType<TankSelectionDialog>());
    }

    [Fact]
    public void Close_MenuItemClosesTheGauge()
    {
        using (var gauge = new Gauge())
        {
            gauge.form.Show();
            gauge.Menu("closeToolStripMenuItem").PerformClick();
            Assert.True(gauge.form.IsDisposed);
        }
    }

    [Fact]
    public void PanelMode_TwelveArgumentsUseThePanelsIni()
    {
        // With the exe path included, the program receives twelve arguments and reads Main_2.ini,
        // named from the panel and instrument number. A scale of 1.2 gives 230 × 1.2 = 276.
        Assert.True(OpensAt("Main_2.ini", "[Position]\nXLocation=20\nYLocation=10\n[Scale&Transparency]\nWidgetScale=1.2\n",
            "276x276", new Point(20, 10), "Main", "2", "True", "True", "NightLight", "True", "500", "-", "-", "-", "-"));
    }

    [Fact]
    public void Trial_TheExpiredTrialHidesTheGauge()
    {
        using (var gauge = new Gauge())
        {
            gauge.form.Show();
            // Calling the TimeExpired handler as if the trial had run out hides the whole widget.
            gauge.Tick("TimeExpired");
            Assert.False(gauge.Get<IndicatorWidget>("indicatorWidget1").Visible);
        }
    }
}
