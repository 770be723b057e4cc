/*
 * Runs the plug-in's command telemetry through the host stubs. Each test starts a command in a
 * drawing and captures standard output, where the telemetry stub writes one line per event, so an
 * empty capture means nothing was sent. The server's path table is static, so values seeded once
 * or added by a test stay for the rest of the run.
 */
using System;
using System.IO;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.ApplicationServices.Core;
using MAGICOMSRVLib;
using MagiSN;
using RunningObjectTable;
using Xunit;

public class TelemetryTests
{
	private static readonly MagiCADClass server = new MagiCADClass();
	private static readonly Document drawing;

	/// <summary>
	/// Plays the host's load once for the run: the host's version is set, the COM server runs before Globals is
	/// first used, a drawing is open, then Main is created and initialized.
	/// </summary>
	static TelemetryTests()
	{
		Application.Version = new Version(23, 1);
		RunningObjects.Register("MagiComSrv.MagiCAD", server);
		drawing = Application.DocumentManager.Open();
		new Main().Initialize();
		// Seeding after Initialize works because paths are read when a command starts, and later
		// tests add paths the same way.
		server.Values["/app/language/name"] = "English";
		server.Values["/app/version"] = "2020.1";
		AddCommand("LINE", "1", "MagiCAD Pipes");
		server.Values["/special/command[LINE]/description"] = "Draws a pipe";
		server.Values["/project/hpv/marketarea/current/index"] = "2";
		server.Values["/project/hpv/marketarea[2]/name"] = "Finland";
	}

	private static void AddCommand(string command, string appId, string longName)
	{
		server.Values["/special/command[" + command + "]/app/id"] = appId;
		server.Values["/app[" + appId + "]/name/long"] = longName;
	}

	/// <summary>
	/// Output is redirected only while the command runs and restored in finally, so a throwing
	/// handler does not leave the console captured.
	/// </summary>
	private static string Start(Document document, string command)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			document.StartCommand(command);
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	[Fact]
	public void CommandInAnyDrawingIsReported()
	{
		// Application is the long name without its leading "MagiCAD ", so "MagiCAD Pipes" gives
		// Pipes, and Is64Bit follows the operating system.
		string line = "MCACACommand: Application=Pipes; AutoCADVersion=AutoCAD 2020; Is64Bit="
			+ (Environment.Is64BitOperatingSystem ? "yes" : "no")
			+ "; MarketArea=Finland; Language=English; Version=2020.1; CommandName=LINE; CommandDescription=Draws a pipe; IsTest=False"
			+ Environment.NewLine;
		Assert.Equal(line, Start(drawing, "LINE"));
		// A drawing opened after Initialize reports too, so the plug-in hooks drawings as they are
		// created.
		Assert.Equal(line, Start(Application.DocumentManager.Open(), "LINE"));
	}

	[Fact]
	public void CommandWithoutAppIdOrLongNameIsNotReported()
	{
		// An empty app id, or an app id whose long name is empty, must produce no line.
		AddCommand("NOAPP", "", "");
		AddCommand("NONAME", "5", "");
		Assert.Equal("", Start(drawing, "NOAPP"));
		Assert.Equal("", Start(drawing, "NONAME"));
	}

	[Fact]
	public void MarketAreaComesFromTheAppsRoot()
	{
		// The market area root follows the app id: app 1 reads under /project/hpv, app 2 under
		// /project/e, and app 3 has none, which gives an empty MarketArea.
		AddCommand("WIRE", "2", "Wires");
		server.Values["/project/e/marketarea/current/index"] = "0";
		server.Values["/project/e/marketarea[0]/name"] = "Sweden";
		AddCommand("DUCT", "3", "Ducts");
		Assert.Contains("; MarketArea=Sweden;", Start(drawing, "WIRE"));
		Assert.Contains("; MarketArea=; ", Start(drawing, "DUCT"));
	}

	[Fact]
	public void NothingIsSentWhenTelemetryIsDisabled()
	{
		Globals.Registry.SetInt("MagiCAD", "TelemetryEnabled", 0);
		try
		{
			Assert.Equal("", Start(drawing, "LINE"));
		}
		finally
		{
			// Restored in finally so tests that run later in the same process still see events.
			Globals.Registry.SetInt("MagiCAD", "TelemetryEnabled", 1);
		}
	}
}

public class LoadTests
{
	/// <summary>
	/// Loads the plug-in in a domain of its own, where no COM server runs.
	/// </summary>
	[Fact]
	public void PluginLoadsAndReportsNothingWithoutComServer()
	{
		// The new domain has its own static state, so the server registered by TelemetryTests is
		// not visible there.
		AppDomain domain = AppDomain.CreateDomain("NoComServer", null, AppDomain.CurrentDomain.SetupInformation);
		try
		{
			domain.DoCallBack(LoadWithoutComServer);
		}
		finally
		{
			AppDomain.Unload(domain);
		}
	}

	private static void LoadWithoutComServer()
	{
		// Registering another ProgID installs the GetActiveObject patch, so looking up the
		// server's ProgID throws a COMException.
		RunningObjects.Register("Other", new object());
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		new Main().Initialize();
		Application.DocumentManager.Open().StartCommand("LINE");
		Assert.Equal("", output.ToString());
	}
}
