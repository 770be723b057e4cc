using System;
using System.IO;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.ApplicationServices.Core;
using MAGICOMSRVLib;
using RunningObjectTable;

/// <summary>
/// Does the host's part: runs the COM server from a file of path=value lines (first argument)
/// at the host's version (second argument, 23.1 when absent), loads the plug-in and starts each
/// command read from standard input in the current drawing.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		MagiCADClass server = new MagiCADClass();
		foreach(string line in File.ReadAllLines(args[0]))
		{
			int equals = line.IndexOf('=');
			if(equals > 0)
			{
				server.Values[line.Substring(0, equals)] = line.Substring(equals + 1);
			}
		}
		RunningObjects.Register("MagiComSrv.MagiCAD", server);
		Application.Version = Version.Parse(args.Length > 1 ? args[1] : "23.1");
		Document drawing = Application.DocumentManager.Open();
		MagiSN.Main plugin = new MagiSN.Main();
		plugin.Initialize();
		string command;
		while((command = Console.ReadLine()) != null)
		{
			command = command.Trim().ToUpperInvariant();
			if(command.Length == 0)
			{
				continue;
			}
			drawing.StartCommand(command);
			if(command == "NEW")
			{
				drawing = Application.DocumentManager.Open();
			}
		}
		plugin.Terminate();
	}
}
