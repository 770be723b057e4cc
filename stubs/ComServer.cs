// Stand-in for the COM server's type library: the interface that src/ calls, and a class that
// answers from a table of path -> value filled by its owner.
using System.Collections.Generic;

namespace MAGICOMSRVLib
{
	public interface MagiCAD
	{
		string getPartAttString(object part, string path);
	}

	public class MagiCADClass : MagiCAD
	{
		/// <summary>
		/// Attribute values by path.
		/// </summary>
		public Dictionary<string, string> Values { get; } = new Dictionary<string, string>();

		/// <summary>
		/// Gets the value at the path, or an empty string for a path not held.
		/// </summary>
		public string getPartAttString(object part, string path)
		{
			string value;
			return Values.TryGetValue(path, out value) ? value : string.Empty;
		}
	}
}
