using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
[CompilerGenerated]
[DebuggerNonUserCode]
internal sealed class Resources2
{
	private static ResourceManager resourceManager;

	private static CultureInfo resourceCulture;

	internal Resources2()
	{
	}

	[EditorBrowsable(EditorBrowsableState.Advanced)]
	internal static ResourceManager GetResourceManager()
	{
		if (resourceManager == null)
		{
			resourceManager = new ResourceManager(ResourceStrings.Get(496829197), typeof(Resources2).Assembly);
		}
		return resourceManager;
	}

	[CompilerGenerated]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	internal static CultureInfo GetCulture()
	{
		return resourceCulture;
	}

	[CompilerGenerated]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	internal static void SetCulture(CultureInfo culture)
	{
		resourceCulture = culture;
	}
}

internal static class Program
{
	[STAThread]
	private static void Main()
	{
		Application.EnableVisualStyles();
		Application.SetCompatibleTextRenderingDefault(defaultValue: false);
		Application.Run(new FuelGaugeForm());
	}
}
