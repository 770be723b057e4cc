// Stand-in for the telemetry client library: events go to standard output, one line each,
// instead of a server.
using System;
using System.Linq;
using MagiTelemetry.Lib.Classes;

namespace MagiTelemetry.Lib
{
	public interface ITelemetryClient
	{
		void SendEvent(string name, object data);
		void Close();
	}

	public class MagiTelemetryClient : ITelemetryClient
	{
		private readonly MagiTelemetryEnabler enabler;
		private bool closed;

		private MagiTelemetryClient(MagiTelemetryEnabler enabler)
		{
			this.enabler = enabler;
		}

		public static ITelemetryClient CreateClient(string appId, Server server, MagiTelemetryEnabler enabler)
		{
			return new MagiTelemetryClient(enabler);
		}

		/// <summary>
		/// Writes the event's name and each public property of data as Name=Value, unless the
		/// client is closed or the enabler says off.
		/// </summary>
		public void SendEvent(string name, object data)
		{
			if(closed || !enabler.IsEnabled)
			{
				return;
			}
			Console.WriteLine(name + ": " + string.Join("; ",
				data.GetType().GetProperties().Select(p => p.Name + "=" + p.GetValue(data))));
		}

		public void Close()
		{
			closed = true;
			Console.WriteLine("telemetry client closed");
		}
	}
}

namespace MagiTelemetry.Lib.Classes
{
	public enum Server
	{
		ServerPair
	}

	/// <summary>
	/// Says whether events are sent, from a registry value read at each event.
	/// </summary>
	public class MagiTelemetryEnabler
	{
		private string keyPath;
		private string valueName;
		private bool defaultOn;

		public static MagiTelemetryEnabler FromRegistry(string keyPath, string valueName, bool defaultOn)
		{
			return new MagiTelemetryEnabler { keyPath = keyPath, valueName = valueName, defaultOn = defaultOn };
		}

		/// <summary>
		/// The default when the value is absent; off when it is 0.
		/// </summary>
		public bool IsEnabled
		{
			get
			{
				object value = Microsoft.Win32.Registry.GetValue(keyPath, valueName, null);
				return value == null ? defaultOn : !Equals(value, 0);
			}
		}
	}
}
