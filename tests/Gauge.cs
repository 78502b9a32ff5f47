using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MemoryMap;
using Utility;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Opens FuelGaugeForm as Program.Main does, with its INI and shared memory in a folder of its own,
/// and reaches its private members, and the simulator stand-in, for the tests.
/// </summary>
internal sealed class Gauge : IDisposable
{
    private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

    // Taken before any gauge is made.
    private static readonly Dictionary<FieldInfo, object> settings = typeof(InstrumentSettings).GetFields()
        .Where(field => !field.IsInitOnly).ToDictionary(field => field, field => field.GetValue(null));

    public readonly string folder = NewFolder();
    public readonly FuelGaugeForm form;

    public Gauge(string ini = "")
    {
        SharedMemory.folder = folder;
        form = new FuelGaugeForm();
        // The test host's own command line can hold 12 arguments or more, which the constructor
        // takes for panel mode: each test starts from the plain settings instead.
        ResetSettings();
        Get<ToolStripItem>(form, "closeToolStripMenuItem").Visible = true;
        ApplicationSettings.iniPathInstrument = Path.Combine(folder, "fch.ini");
        File.WriteAllText(ApplicationSettings.iniPathInstrument, ini);
    }

    public static void ResetSettings()
    {
        foreach (var setting in settings)
        {
            setting.Key.SetValue(null, setting.Value);
        }
    }

    public static string NewFolder()
    {
        var folder = Path.Combine(Path.GetTempPath(), "FuelGaugeTests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    public static T Get<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, Private).GetValue(target);
    }

    public T Get<T>(string name)
    {
        return Get<T>(form, name);
    }

    public void Set(string name, object value)
    {
        typeof(FuelGaugeForm).GetField(name, Private).SetValue(form, value);
    }

    /// <summary>
    /// Runs a private handler of the form, or a protected On... method of a control.
    /// </summary>
    public static void Call(object target, string name, params object[] args)
    {
        target.GetType().GetMethods(Private | BindingFlags.Public).First(method => method.Name == name).Invoke(target, args);
    }

    public void Tick(string handler, int times = 1)
    {
        for (var i = 0; i < times; i++)
        {
            Call(form, handler, null, EventArgs.Empty);
        }
    }

    public ToolStripMenuItem Menu(string name)
    {
        return Get<ToolStripMenuItem>(name);
    }

    public string Ini(string section, string key)
    {
        return IniFiles.ReadInstrumentIni(section, key);
    }

    /// <summary>
    /// Runs the simulator stand-in, in its own process, on this gauge's shared memory: eight tank
    /// quantities, IsDark, the simulator's name, IsPowered.
    /// </summary>
    public void Simulate(params object[] values)
    {
        var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FlightSimulator.exe");
        using (var simulator = Mono(exe, folder, values.Select(value => $"\"{value}\"")))
        {
            simulator.WaitForExit();
        }
    }

    /// <summary>
    /// Starts a program of the build under Mono, with its shared memory in the folder given.
    /// </summary>
    public static Process Mono(string exe, string folder, IEnumerable<string> args)
    {
        var start = new ProcessStartInfo("mono", $"\"{exe}\" {string.Join(" ", args)}") { UseShellExecute = false };
        start.EnvironmentVariables["TMPDIR"] = folder;
        start.EnvironmentVariables["MONO_IOMAP"] = "all";
        return Process.Start(start);
    }

    /// <summary>
    /// Lets the form's timers and events run until the condition holds, for five seconds at most.
    /// </summary>
    public static bool Pump(Func<bool> until)
    {
        var watch = Stopwatch.StartNew();
        while (!until() && watch.ElapsedMilliseconds < 5000)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
        return until();
    }

    /// <summary>
    /// Runs the action on the first shown form of type T, from inside the modal loop that shows it.
    /// </summary>
    public static void WhenShown<T>(Action<T> action) where T : Form
    {
        var timer = new System.Windows.Forms.Timer { Interval = 200 };
        timer.Tick += (sender, e) =>
        {
            var shown = Application.OpenForms.OfType<T>().FirstOrDefault(form => form.Visible);
            if (shown != null)
            {
                timer.Dispose();
                action(shown);
            }
        };
        timer.Start();
    }

    public void Dispose()
    {
        form.Dispose();
        Directory.Delete(folder, true);
    }
}
