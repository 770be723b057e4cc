/*
 * Extension entry point; command hooks attach when this class is constructed, before Initialize
 * creates the telemetry client.
 */
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices.Core;

namespace MagiSN
{
	public class Main : IExtensionApplication
	{
		private EditorReactor editorReactor = new EditorReactor();

		public void Initialize()
		{
			Globals.Telemetry.Initialize();
		}
		
		public void Terminate()
		{
			Globals.Telemetry.Release();
		}
	}
}
