// Stand-in for the running-object table: Mono has no Marshal.GetActiveObject, so it is patched
// at run time to answer from the objects registered here.
using System.Collections.Generic;
using System.Runtime.InteropServices;
using HarmonyLib;

namespace RunningObjectTable
{
	public static class RunningObjects
	{
		private const int MK_E_UNAVAILABLE = unchecked((int) 0x800401E3);
		private static readonly Dictionary<string, object> objects = new Dictionary<string, object>();

		/// <summary>
		/// Registers obj under the ProgID, for Marshal.GetActiveObject to find.
		/// </summary>
		public static void Register(string progId, object obj)
		{
			if(objects.Count == 0)
			{
				new Harmony("RunningObjects").Patch(
					typeof(Marshal).GetMethod(nameof(Marshal.GetActiveObject)),
					new HarmonyMethod(typeof(RunningObjects), nameof(GetActiveObject)));
			}
			objects[progId] = obj;
		}

		private static bool GetActiveObject(string progID, ref object __result)
		{
			if(!objects.TryGetValue(progID, out __result))
			{
				throw new COMException("Operation unavailable", MK_E_UNAVAILABLE);
			}
			return false;
		}
	}
}
