// Stand-in for the CAD host's .NET API: only the members that src/ uses, and what a host
// needs to drive them (open a drawing, start a command in it). No drawing, editor or database.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.AutoCAD.Runtime
{
	/// <summary>
	/// Implemented by a plug-in; the host calls Initialize on load and Terminate on shutdown.
	/// </summary>
	public interface IExtensionApplication
	{
		void Initialize();
		void Terminate();
	}
}

namespace Autodesk.AutoCAD.ApplicationServices
{
	public delegate void CommandEventHandler(object sender, CommandEventArgs e);
	public delegate void DocumentCollectionEventHandler(object sender, DocumentCollectionEventArgs e);

	public class CommandEventArgs : EventArgs
	{
		public string GlobalCommandName { get; set; }
	}

	public class DocumentCollectionEventArgs : EventArgs
	{
		public Document Document { get; set; }
	}

	/// <summary>
	/// An open drawing.
	/// </summary>
	public class Document
	{
		public event CommandEventHandler CommandWillStart;

		/// <summary>
		/// Starts a command in this drawing, raising CommandWillStart with its name.
		/// </summary>
		public void StartCommand(string globalCommandName)
		{
			CommandWillStart?.Invoke(this, new CommandEventArgs { GlobalCommandName = globalCommandName });
		}
	}

	/// <summary>
	/// The open drawings.
	/// </summary>
	public class DocumentCollection : IEnumerable
	{
		private readonly List<Document> documents = new List<Document>();

		public event DocumentCollectionEventHandler DocumentCreated;

		/// <summary>
		/// Opens a new drawing, raising DocumentCreated.
		/// </summary>
		public Document Open()
		{
			Document document = new Document();
			documents.Add(document);
			DocumentCreated?.Invoke(this, new DocumentCollectionEventArgs { Document = document });
			return document;
		}

		public IEnumerator GetEnumerator()
		{
			return documents.GetEnumerator();
		}
	}
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
	public static class Application
	{
		public static DocumentCollection DocumentManager { get; } = new DocumentCollection();

		/// <summary>
		/// The host's version, set by whoever plays the host.
		/// </summary>
		public static Version Version { get; set; }
	}
}
