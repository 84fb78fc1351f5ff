using System;
using System.Xml;

namespace Drareno.Services
{
	/// <summary>
	/// An application whose view texts come from a text resource file in several languages.
	/// </summary>
	public interface ILocalizedApplication : IApplication, IDisposable
	{
		bool Disposed { get; }

		void StoreTextResource(XmlDocument res);
		void RestoreTextResource();
		XmlDocument CreateTextResource();
		void MergeTextResources(XmlDocument res, XmlDocument ins);
		void ImportTextResource(XmlDocument res);
		XmlDocument ExportTextResource();
	}
}
