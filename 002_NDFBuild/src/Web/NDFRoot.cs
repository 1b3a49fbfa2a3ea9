/*
 * Keeps a tree of NDFDirectory and NDFFile items that XmlSerializer writes as webApplicationRoot.
 * AddItem builds the folder chain for a backslash-separated path on demand and attaches the file
 * to the deepest folder. GetItem walks the tree one segment at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Dorlevel.Framework.Utils.Extensions;

namespace NDF.Build.Web
{
	[Serializable, XmlRoot("webApplicationRoot", Namespace = "http://schemas.example/ndf")]
	public sealed class NDFRoot
	{
		public NDFRoot()
		{
			Items = new List<NDFItem>();
		}


		[XmlElement("items")]
        public List<NDFItem> Items { get; set; }


		/// <summary>
		/// Example: "Projects\Sales\Default.aspx" creates folders "Projects" (path "Projects") and
		/// "Sales" (path "Projects/Sales"), then adds Default.aspx under Sales with its original
		/// path. A path with no folder goes straight into Items.
		/// </summary>
		public void AddItem(string path)
		{
			string fileName = Path.GetFileName(path);
			bool containsFileName = fileName.Assigned();

			string folderPath = path;
			if (containsFileName)
				folderPath = path.Replace(fileName, "").Trim('\\');//Sadece Klasorun Path'i alinir

			string[] folderHierarchy = folderPath.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
			NDFDirectory containingFolder = GetOrCreateContainingFolder(folderHierarchy);

			if (containsFileName)
			{
				if (containingFolder.NotAssigned())
					this.Items.Add(new NDFFile(fileName, path));
				else 
					containingFolder.SubItems.Add(new NDFFile(fileName, path));
			}
		}
		public NDFItem GetItem(string path)
		{
			// Accepts either slash; for example, "Projects/Sales" returns the Sales directory, and
			// a missing segment returns null.
			string[] paths = path.Split('\\', '/');
			return GetItem(paths);
		}
		public NDFItem GetItem(string[] pathHierarchy)
		{
			List<NDFItem> sourceItems = this.Items;
			NDFItem currentItem = null;

			foreach (var part in pathHierarchy)
			{
				currentItem = sourceItems.Find(p => p.Name.IsEqual(part));

				if (currentItem.NotAssigned())
					return null;

				if (currentItem is NDFDirectory)
					sourceItems = (currentItem as NDFDirectory).SubItems;
			}

			return currentItem;
		}
		private NDFDirectory GetOrCreateContainingFolder(string[] folderHierarchy)
		{
			List<NDFItem> sourceItems = this.Items;
			NDFDirectory currentItem = null;
			string currentPath = "";

			foreach (string folder in folderHierarchy)
			{
				// Stored folder paths use forward slashes; the leading slash is removed when the
				// folder is created.
				currentPath = currentPath + "/" + folder;

				// Folders are matched here with exact == comparison, while GetItem uses IsEqual.
				NDFItem target = sourceItems.Find(p => p.Name == folder);
				if (target.NotAssigned())
				{
					currentItem = new NDFDirectory(folder, currentPath.Substring(1));
					sourceItems.Add(currentItem);
					sourceItems = currentItem.SubItems;
				}
				else
				{
					sourceItems = (target as NDFDirectory).SubItems;
					currentItem = (target as NDFDirectory);
				}
			}
			return currentItem;
		}
	}
}
