/*
 * Turns command starts into telemetry events: AddCommand looks up the command's application, name,
 * market area, language and version through the running MagiCAD COM object and sends them as one
 * event. Initialize must run first to create the client. Before that, or when the COM object is
 * absent, events are dropped.
 */
using System;
using MAGICOMSRVLib;
using MagiTelemetry.Lib;
using MagiTelemetry.Lib.Classes;

namespace MagiSN
{
	public class Telemetry
	{
		private ITelemetryClient telemetryClient;

		public Telemetry()
		{
		}
		
		public void Initialize()
		{
			telemetryClient = MagiTelemetryClient.CreateClient(
				"YOUR-TELEMETRY-APP-ID", Server.ServerPair,
				MagiTelemetryEnabler.FromRegistry(
					Globals.Registry.GetAppKeyName("HKEY_CURRENT_USER", "MagiCAD"),
					"TelemetryEnabled", true));
		}

		public void Release()
		{
			if(telemetryClient != null)
			{
				telemetryClient.Close();
			}
		}

		public void AddCommand(string commandName)
		{
			if(Globals.MagiCom == null)
			{
				return;
			}

			// The command's application id drives every later lookup, so commands without one are
			// not reported.
			string appId = Globals.MagiCom.getPartAttString(null, "/special/command[" + commandName + "]/app/id");
			if(string.IsNullOrEmpty(appId))
			{
				return;
			}

			string applicationName = Globals.MagiCom.getPartAttString(
				null, "/app[" + appId + "]/name/long");
			if(string.IsNullOrEmpty(applicationName))
			{
				return;
			}

			// A name of the form "MagiCAD X" is reported as "X"; names without this prefix pass
			// through unchanged.
			if(applicationName.StartsWith("MagiCAD "))
			{
				applicationName = applicationName.Substring("MagiCAD ".Length);
			}
			var telemetry = new
			{
				Application = applicationName,
				AutoCADVersion = Utils.AcadName(),
				Is64Bit = Environment.Is64BitOperatingSystem ? "yes" : "no",
				MarketArea = GetAppMarketArea(appId),
				Language = Globals.MagiCom.getPartAttString(null, "/app/language/name"),
				Version = Globals.MagiCom.getPartAttString(null, "/app/version"),
				CommandName = commandName,
				CommandDescription = Globals.MagiCom.getPartAttString(null, "/special/command[" + commandName + "]/description"),
				IsTest = "False"
			};

			if(telemetryClient != null)
			{
				telemetryClient.SendEvent("MCACACommand", telemetry);
			}
		}

		private static string GetAppMarketArea(string appId)
		{
			if(Globals.MagiCom == null)
			{
				return string.Empty;
			}
			string root = string.Empty;
			// Only app ids "1" and "2" have a project root; any other id yields an empty market
			// area.
			if(appId == "1")
			{
				root = "hpv";
			}
			else if(appId == "2")
			{
				root = "e";
			}
			else
			{
				return string.Empty;
			}
			// The current market area index is read first, then used to select that area's name.
			string current = Globals.MagiCom.getPartAttString(null, "/project/" + root + "/marketarea/current/index");
			return Globals.MagiCom.getPartAttString(null, "/project/" + root + "/marketarea[" + current + "]/name");
		}
	}
}
