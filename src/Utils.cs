/*
 * Converts the running AutoCAD's major and minor version numbers into a release name, giving null
 * for any pair not listed.
 */
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.Runtime;

namespace MagiSN
{
	public class Utils
	{
		public static string AcadName()
		{
			int major = Application.Version.Major;
			int minor = Application.Version.Minor;
			// Each release is matched on the exact major and minor pair, so 23.1 yields "AutoCAD
			// 2020" while 23.0 yields "AutoCAD 2019"; versions after 24.0 fall through to null.
			if(major == 15 && minor == 2) return "AutoCAD 2002";
			if(major == 16 && minor == 0) return "AutoCAD 2004";
			if(major == 16 && minor == 1) return "AutoCAD 2005";
			if(major == 16 && minor == 2) return "AutoCAD 2006";
			if(major == 17 && minor == 0) return "AutoCAD 2007";
			if(major == 17 && minor == 1) return "AutoCAD 2008";
			if(major == 17 && minor == 2) return "AutoCAD 2009";
			if(major == 18 && minor == 0) return "AutoCAD 2010";
			if(major == 18 && minor == 1) return "AutoCAD 2011";
			if(major == 18 && minor == 2) return "AutoCAD 2012";
			if(major == 19 && minor == 0) return "AutoCAD 2013";
			if(major == 19 && minor == 1) return "AutoCAD 2014";
			if(major == 20 && minor == 0) return "AutoCAD 2015";
			if(major == 20 && minor == 1) return "AutoCAD 2016";
			if(major == 21 && minor == 0) return "AutoCAD 2017";
			if(major == 22 && minor == 0) return "AutoCAD 2018";
			if(major == 23 && minor == 0) return "AutoCAD 2019";
			if(major == 23 && minor == 1) return "AutoCAD 2020";
			if(major == 24 && minor == 0) return "AutoCAD 2021";
			// Callers receive null here, and Telemetry passes it on as the AutoCAD version field.
			return null; // something unknown
		}
	}
}
