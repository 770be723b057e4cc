/*
 * Forwards the global name of each command started in an AutoCAD document to the shared telemetry
 * object by hooking every document's CommandWillStart event.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.Runtime;

namespace MagiSN
{
	public class EditorReactor
	{
		public EditorReactor()
		{
			DocumentCollection documentManager = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager;
			foreach(Document doc in documentManager)
			{
				doc.CommandWillStart += OnCommandWillStart;
			}
			// New documents get the same handler as they are created.
			documentManager.DocumentCreated += OnDocCreated;
		}
		
		private void OnDocCreated(object sender, DocumentCollectionEventArgs e)
		{
			e.Document.CommandWillStart += OnCommandWillStart;
		}
		
		private void OnCommandWillStart(object sender, CommandEventArgs e)
		{
			Globals.Telemetry.AddCommand(e.GlobalCommandName);
		}
	}
}
