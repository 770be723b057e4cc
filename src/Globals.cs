using System.Runtime.InteropServices;
using MAGICOMSRVLib;
using MagiTelemetry.Lib;

namespace MagiSN
{	
	/// <summary>
	/// Static fields are created on first use of any Globals member, so the COM lookup happens
	/// then, not at load.
	/// </summary>
	public class Globals
	{
		private static readonly Registry registry = new Registry();
		private static readonly Telemetry telemetry = new Telemetry();
		/// <summary>
		/// Null when the COM server is not running or the running object is not a MagiCAD;
		/// AddCommand and GetAppMarketArea return early in that case.
		/// </summary>
		private static readonly MagiCAD magiCom = GetMagiCom();

		public static Registry Registry
		{
			get { return registry; }
		}

		public static Telemetry Telemetry
		{
			get { return telemetry; }
		}

		public static MagiCAD MagiCom
		{
			get { return magiCom; }
		}

		private static MagiCAD GetMagiCom()
		{
			try
			{
				return Marshal.GetActiveObject("MagiComSrv.MagiCAD") as MagiCAD;
			}
			catch(COMException)
			{
				return null;
			}
		}
	}
}
