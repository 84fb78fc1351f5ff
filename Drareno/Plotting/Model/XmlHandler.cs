/*
 * Reads and writes drawing pages and frames as XML files, renders them to raster images, and
 * moves, copies or replaces pages and frames inside the container. Public entry points turn a page
 * number or frame path into an IFrame through the base class (GetPage, GetFrame, GetParentFrame).
 * They then hand off to private workers, most of which run under ContainerBase.GdiSyncRoot so that
 * rendering and tree edits are serialized with any other code holding that lock. Most failures are
 * caught, logged through Logger and reported as a false return. The alias methods find a page's
 * alias tree and either serialize it, merge in entries parsed from a file or a byte buffer, or set
 * the value of one leaf.
 */
using System;
using System.Collections;
using System.Xml;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.IO;

using Drareno.Drawing;
using Drareno.Xml;
using Drareno.Util;
using Drareno.Alias;
using Drareno.Pages;
using Drareno.Services;
using DrareNo.Zip;

namespace Drareno.Plotting.Model
{
	/// <summary>
	/// This class implements all methods of interface
	/// <see cref="IPlotService"/> which are concerned
	/// with reading or writing drawings in XML format.
	/// </summary>
	public abstract class XmlHandler : ContainerHandler
	{
		//==========================================================================
		// Export
		//==========================================================================
		
		private ImageFormat GetImageFormat(string file)
		{
			// GIF is the fallback: an extension that is unknown or missing selects it.
			ImageFormat imf = ImageFormat.Gif;
			int index = file.LastIndexOf('.');
			// The argument may be a bare format name or a file name. With no dot, or with the dot
			// as the last character, the whole string is taken, so "PNG" and "chart.png" both give
			// "png" after lowercasing, while "chart." stays "chart." and falls back to GIF.
			string ext = (index < 0 || index >= file.Length-1) ? file : file.Substring(index+1);
			ext = ext.ToLower();
			switch (ext)
			{
				case "bmp"			: imf = ImageFormat.Bmp; break;
				case "jpeg"			: imf = ImageFormat.Jpeg; break;
				case "jfif"			: imf = ImageFormat.Jpeg; break;
				case "jpg"			: imf = ImageFormat.Jpeg; break;
				case "png"			: imf = ImageFormat.Png; break;
				case "tif"			: imf = ImageFormat.Tiff; break;
				case "tiff"			: imf = ImageFormat.Tiff; break;
				case "gif"			: imf = ImageFormat.Gif; break;
			}
			return imf;
		}

		/// <summary>
		/// Maps a format back to the one extension used when naming output files: JPEG always gets
		/// ".jpg" and TIFF ".tif", and any format not listed, GIF included, gets ".gif".
		/// </summary>
		private string GetExtension(ImageFormat imf)
		{
			if (imf == ImageFormat.Bmp) 
				return ".bmp";
			else if (imf == ImageFormat.Jpeg) 
				return ".jpg";
			else if (imf == ImageFormat.Png) 
				return ".png";
			else if (imf == ImageFormat.Tiff) 
				return ".tif";
			else 
				return ".gif";
		}

		/// <summary>
		/// Renders every page into dir as one image per page, named after the page's default file
		/// name with the extension swapped for the one imFmt implies. The result is true only if
		/// every page exported; a failing page is logged and the loop goes on with the next one.
		/// </summary>
		public bool ExportAllPages(string dir, int width, int height, string imFmt)
		{
			try
			{
				if (!Directory.Exists(dir)) 
					Directory.CreateDirectory(dir);
			}
			catch (Exception e)
			{
				Logger.LogError(this, "ExportAllPages", "Unable to create directory: "+dir, e);
				return false;
			}
			// The separator is added once here, so each file name below is a plain concatenation.
			dir = dir + Path.DirectorySeparatorChar;
			string imExt = GetExtension(GetImageFormat(imFmt));
			bool success = true;
			foreach (IPage page in Pages)
			{
				// The default file name goes through PageArchive.ExtractFileName with ".gif" as
				// its second argument, and ChangeExtension then replaces whatever extension
				// results.
				string page0 = PageArchive.ExtractFileName(page.DefaultFileName, ".gif");
				string fileName = dir + Path.ChangeExtension(page0, imExt);
				Logger.LogDebug(this, "ExportAllPages", "Exporting Page #"+page.PageNumber+" to '"+fileName+"'...");
				try
				{
					// Using &= keeps one false result in place even when later pages succeed.
					success &= ExportFrame(page, fileName, width, height, imFmt);
				}
				catch (Exception e)
				{
					Logger.LogError(this, "ExportAllPages", "Unable to export to file '"+fileName+"'", e);
					success = false;
				}
			}
			return success;
		}
		
		/// <summary>
		/// A null format lets the extension of file choose the image type.
		/// </summary>
		public bool ExportPage(int pageNr, string file, int width, int height)
		{
			return ExportFrame(GetPage(pageNr), file, width, height, null);
		}

		public bool ExportPage(int pageNr, string file, int width, int height, string imFmt)
		{
			return ExportFrame(GetPage(pageNr), file, width, height, imFmt);
		}

		/// <summary>
		/// The path-based export and save overloads resolve through here, so UpdateAlias runs for
		/// the path before the frame is used.
		/// </summary>
		private IFrame LookupFrame(string path)
		{
			IFrame frame = GetFrame(path);
			UpdateAlias(path, frame);
			return frame;
		}

		public bool ExportFrame(string path, string file, int width, int height)
		{
			return ExportFrame(LookupFrame(path), file, width, height, null);
		}

		public bool ExportFrame(string path, string file, int width, int height, string imFmt)
		{
			return ExportFrame(LookupFrame(path), file, width, height, imFmt);
		}

		/// <summary>
		/// Renders one frame into a new bitmap and saves it. Returns false for a null frame or for
		/// any failure inside the drawing block.
		/// </summary>
		private bool ExportFrame(IFrame frame, string file, int width, int height, string imFmt)
		{
			if (frame != null) 
			{
				Debug("ExportFrame", FormatPath(frame.FullName) 
					+ ", file=" + file + ", w=" + Format(width) + ", h=" 
					+ Format(height) + ", imf=" + imFmt);
				// Holding GdiSyncRoot keeps other holders of that lock from using GDI+ or changing
				// frames while this frame renders.
				lock (ContainerBase.GdiSyncRoot) 
				{
					float aspect = frame.Width / frame.Height;
					// A zero size is derived. When both are zero, the size is the frame size times
					// Scaling.ScreenScale, rounded; when one is zero, it follows from the other
					// through the aspect ratio. For a 200x100 frame (aspect 2), width 0 and height
					// 50 give width (int)(50*2+0.5)=100, and width 300 with height 0 gives height
					// (int)(150+0.5)=150.
					if (width == 0)
					{
						if (height == 0)
						{
							width = (int)(frame.Width * Scaling.ScreenScale + 0.5);
							height = (int)(frame.Height *Scaling.ScreenScale + 0.5);
						}
						else
						{
							width = (int)(height * aspect + 0.5);
						}
					}
					else if (height == 0)
					{
						height = (int)(width / aspect + 0.5);
					}
					// Without an explicit format, the target file name itself chooses it.
					if (imFmt == null || imFmt.Length < 1) imFmt = file;
					ImageFormat imf = GetImageFormat(imFmt);
					string ext = GetExtension(imf);
					// The canonical extension is appended when file has none or when
					// FileUtil.CompareExtension reports a different one, so "chart" with format
					// "png" is written as "chart.png".
					if (! Path.HasExtension(file) 
							|| ! FileUtil.CompareExtension(file, ext)) file = file + ext;
					Bitmap bm = null;
					try
					{
						bm = new Bitmap(width, height);
						Graphics canvas = Graphics.FromImage(bm);
						// The scale uses width-1 so that the frame's far edge lands on the last
						// pixel index rather than one past it. For width 300 and frame width 200,
						// scalex is 299/200 = 1.495.
						float scalex = (width-1) / frame.Width;
						float scaley = (height-1) / frame.Height;
						canvas.ScaleTransform(scalex, scaley);
						canvas.InterpolationMode = InterpolationMode.HighQualityBicubic;
						canvas.Clear(Color.White);
						// TranslateTransform prepends by default, so points are first shifted by
						// the frame origin and then scaled; the frame's top-left corner therefore
						// maps to pixel (0,0).
						canvas.TranslateTransform(-frame.X, -frame.Y);
						IPage page = frame.Page;
						// A frame with no page draws with the shared default context.
						DrawContext ctx = (page != null) ? page.DrawContext : DrawContext.DefaultContext;
						frame.Draw(canvas, ctx);
						// The Graphics is disposed before Save so that all drawing is in the
						// bitmap when it is written.
						canvas.Dispose();
						bm.Save(file, imf);
						return true;
					}
					catch (Exception e)
					{
						Logger.LogError(this, "ExportFrame", 
							"Export of Frame '" + frame.FullName + "' failed!", e);
					}
					finally
					{
						// The bitmap is disposed on both the success and the failure path; the
						// return true above passes through here first.
						bm?.Dispose();
					}
				}
			}
			return false;
		}

		//==========================================================================
		// Save
		//==========================================================================

		public bool SaveAllPages(string dir, string options)
		{
			// Writes each page as its own XML file in dir, named by PageArchive.ExtractFileName
			// from the page's default file name with FileUtil.PAGE_EXT. The options string is
			// parsed once and shared by all pages, and, as with export, one failing page makes the
			// result false without stopping the rest.
			try
			{
				if (!Directory.Exists(dir)) 
					Directory.CreateDirectory(dir);
			}
			catch (Exception e)
			{
				Logger.LogError(this, "SaveAllPages", "Unable to create directory: "+dir, e);
				return false;
			}
			dir = dir + Path.DirectorySeparatorChar;
			XmlFormatOptions fmtOpts = XmlFormatUtil.Parse(options);
			bool success = true;
			foreach (IPage page in Pages)
			{
				string fileName = PageArchive.ExtractFileName(page.DefaultFileName, FileUtil.PAGE_EXT);
				string fileName2 = dir + fileName;
				Logger.LogDebug(this, "SaveAllPages", "Saving Page #"+page.PageNumber+" to '"+fileName2+"'...");
				try
				{
					success &= SaveFrame(page, fileName2, fmtOpts);
				}
				catch (Exception e)
				{
					Logger.LogError(this, "SaveAllPages", "Unable to save to file '"+fileName2+"'", e);
					success = false;
				}
			}
			return success;
		}

		public bool SavePage(int pageNr, string file)
		{
			// Casting zero gives an options value with no flags set.
			return SaveFrame(GetPage(pageNr), file, (XmlFormatOptions)0);
		}

		public bool SavePage(int pageNr, string file, string options)
		{
			return SaveFrame(GetPage(pageNr), file, XmlFormatUtil.Parse(options));
		}

		public bool SaveFrame(string path, string file)
		{
			return SaveFrame(LookupFrame(path), file, (XmlFormatOptions)0);
		}

		public bool SaveFrame(string path, string file, string options)
		{
			return SaveFrame(LookupFrame(path), file, XmlFormatUtil.Parse(options));
		}

		/// <summary>
		/// Serializes the frame to file through XmlFacade, with attributes built from options by
		/// PageUtil.CreateAttributes.
		/// </summary>
		private bool SaveFrame(IFrame frame, string file, XmlFormatOptions options)
		{
			if (frame != null)
			{
				lock (ContainerBase.GdiSyncRoot)
				{
					try
					{
						// Unlike ExportFrame, an existing extension is kept whatever it is; only a
						// name with no extension gets PAGE_EXT.
						if (! Path.HasExtension(file)) file = file + FileUtil.PAGE_EXT;
						Debug("SaveFrame", FormatPath(frame.FullName) + ", file='" + file + "'"
							+ ", opt=" + options);
						XmlFacade.Format(frame, PageUtil.CreateAttributes(options), file);
						return true;
					}
					catch (Exception e)
					{
						Logger.LogError(this, "SaveFrame", 
							"Saving of Frame '" + frame.FullName + "' to File '" + file + "' failed", e);
					}
				}
			}
			return false;
		}

		//==========================================================================
		// Load and insert
		//==========================================================================

		public bool LoadPage(int pageNr, string file)
		{
			// Parses a page from an XML file and installs it at pageNr.
			Debug("LoadPage", "#"+pageNr+", file="+file);
			// The page extension is tried only when the given name neither exists nor has an
			// extension, so an existing file without an extension is read as it is.
			if (! File.Exists(file) && ! Path.HasExtension(file)) file = file + FileUtil.PAGE_EXT;
			if (! File.Exists(file))
			{
				Logger.LogError(this, "LoadPage", "File not found: '"+file+"'", null);
				return false;
			}
			lock (ContainerBase.GdiSyncRoot)
			{
				try
				{
					// A file holding something other than a page fails this cast; the exception is
					// caught below and the call returns false.
					IPage page = (IPage)XmlFacade.Parse(file);
					page.File = file;
					// An empty Archive ties the page to the plain file set above rather than to an
					// archive.
					page.Archive = "";
					// A nonzero number first clears that slot so that AddPage puts the new page in
					// its place; zero skips the deletion and is passed to AddPage unchanged.
					if (pageNr != 0)DelPage(pageNr);
					return AddPage(pageNr, page);
				}
				catch (Exception e)
				{
					Logger.LogError(this, "LoadPage", "Loading Page from File '"+file+"' failed", e);
				}
			}
			return false;
		}

		/// <summary>
		/// The page object itself is moved, not copied: it is taken out of its old slot first, the
		/// target slot is cleared, and then it is added at newPageNr.
		/// </summary>
		public bool MovePage(int oldPageNr, int newPageNr)
		{
			Debug("MovePage", "#"+oldPageNr+" -> #"+newPageNr);
			lock (ContainerBase.GdiSyncRoot)
			{
				IPage page = GetPage(oldPageNr);
				if (page != null)
				{
					DelPage(oldPageNr);
					if (newPageNr != 0)DelPage(newPageNr);
					return AddPage(newPageNr, page);
				}
				Logger.LogError(this, "MovePage", "Page not found: #"+oldPageNr, null);
			}
			return false;
		}

		public bool CopyPage(int oldPageNr, int newPageNr)
		{
			return CopyPage(oldPageNr, newPageNr, (XmlFormatOptions)0);
		}

		public bool CopyPage(int oldPageNr, int newPageNr, string options)
		{
			return CopyPage(oldPageNr, newPageNr, XmlFormatUtil.Parse(options));
		}

		/// <summary>
		/// XmlFacade.Copy with the option attributes makes the new page a separate object. File and
		/// Archive are carried over so the copy refers to the same source as the original.
		/// </summary>
		private bool CopyPage(int oldPageNr, int newPageNr, XmlFormatOptions options)
		{
			Debug("CopyPage", "#"+oldPageNr+" -> #"+newPageNr + ", opt="+options);
			lock (ContainerBase.GdiSyncRoot)
			{
				IPage page = GetPage(oldPageNr);
				if (page != null)
				{
					try
					{
						IDictionary attribs = PageUtil.CreateAttributes(options);
						IPage newPage = (IPage) XmlFacade.Copy(page, attribs);
						newPage.File = page.File;
						newPage.Archive = page.Archive;
						if (newPageNr != 0) DelPage(newPageNr);
						return AddPage(newPageNr, newPage);
					}
					catch (Exception e)
					{
						Logger.LogError(this, "CopyPage", "Copying of Page #"+oldPageNr+" failed", e);
					}
				}
				else
				{
					Logger.LogError(this, "CopyPage", "Page not found: #"+oldPageNr, null);
				}
			}
			return false;
		}

		/// <summary>
		/// Parses a frame from file and places it at path. A root path needs the parsed object to
		/// be a page and replaces that page number; any other path inserts the frame under the
		/// parent found by GetParentFrame, using the last name in the path, which comes back as
		/// newName.
		/// </summary>
		public bool LoadFrame(string path, string file)
		{
			Debug("LoadFrame", FormatPath(path) + ", file=" + file);
			lock (ContainerBase.GdiSyncRoot)
			{
				// Here the existence check runs inside the lock, unlike in LoadPage.
				if (! File.Exists(file) && ! Path.HasExtension(file)) file = file + FileUtil.PAGE_EXT;
				if (! File.Exists(file))
				{
					Logger.LogError(this, "LoadFrame", "File not found: '"+file+"'", null);
					return false;
				}
				try
				{
					IFrame frame = (IFrame)XmlFacade.Parse(file);
					IPage page = frame as IPage;
					if (page != null)
					{
						page.File = file;
						page.Archive = "";
					}
					FramePath framePath = new FramePath(path);
					UpdateAlias(path, frame);
					if (framePath.IsRoot)
					{
						if (page != null)
						{
							int pageNr = framePath.PageNr;
							if (pageNr != 0) DelPage(pageNr);
							return AddPage(pageNr, page);
						}
						Logger.LogError(this, "LoadFrame", 
							"Unable to insert " + frame.GetType().Name + " as RootFrame", null);
						return false;
					}
					string newName;
					IFrame parentFrame = GetParentFrame(framePath, out newName);
					if (parentFrame == null)
					{
						Logger.LogError(this, "LoadFrame", 
							"Parent Frame not found: '"+FormatPath(path)+"'", null);
						return false;
					}
					IFrame oldFrame = parentFrame.FindFrame(newName);
					// A child with the same name is detached first, so the loaded frame replaces
					// it instead of sitting beside it.
					if (oldFrame != null) oldFrame.Parent = null;
					frame.Name = newName;
					// Shapes.Add sets the frame's parent, which already inserts it, so the insert
					// counts as a success when the parent holds the frame afterwards.
					parentFrame.Shapes.Add(frame);
					return parentFrame.Shapes.Contains(frame);
				}
				catch(Exception e)
				{
					Logger.LogError(this, "LoadPage", "Loading of Frame '"+file+"' failed", e);
				}
			}
			return false;
		}
		
		/// <summary>
		/// Moves the existing frame object to newPath. It is detached from its old place only after
		/// the target has been checked, so a rejected move leaves the drawing unchanged.
		/// </summary>
		public bool MoveFrame(string oldPath, string newPath)
		{
			Debug("MoveFrame", FormatPath(oldPath) + " -> " + FormatPath(newPath));
			// Like copy and load, the lookup and the move are taken under the GDI lock.
			lock (ContainerBase.GdiSyncRoot)
			{
			IFrame frame = GetFrame(oldPath);
			if (frame != null)
			{
				try
				{
					FramePath oldFramePath = new FramePath(oldPath);
					FramePath newFramePath = new FramePath(newPath);
					UpdateAlias(newPath, frame);
					if (newFramePath.IsRoot)
					{
						// Only a page can become a root. Its old place is cleared in the way that
						// matches its old path, and then it is added at the target page number.
						if (frame is IPage page)
						{
							if (oldFramePath.IsRoot) 
								DelPage(oldFramePath.PageNr);
							else
								frame.Parent = null;
							int pageNr = newFramePath.PageNr;
							if (pageNr != 0) DelPage(pageNr);
							return AddPage(pageNr, page);
						}
						Logger.LogError(this, "MoveFrame", 
							"Unable to insert " + frame.GetType().Name + " as RootFrame", null);
						return false;
					}
					string newName;
					IFrame parentFrame = GetParentFrame(newPath, out newName);
					if (parentFrame == null)
					{
						Logger.LogError(this, "MoveFrame", 
							"Parent Frame not found: '"+FormatPath(newPath)+"'", null);
						return false;
					}
					// Walks up from the target parent through Parent links. Meeting the moved
					// frame means the target is the frame itself or lies inside it, and the move
					// would make the frame its own ancestor.
					IFrame regionFrame = parentFrame;
					bool contained = false;
					while (regionFrame != null && ! contained)
					{
						contained = (regionFrame == frame);
						regionFrame = regionFrame.Parent;
					}
					if (contained)
					{
						Logger.LogError(this, "MoveFrame", 
							"Can not move Frame inside itself: source '"+FormatPath(oldPath)
							+"' is contained in target '"+FormatPath(newPath)+"'", null);
						return false;
					}
					// A root frame is removed through DelPage because pages are held by number; a
					// nested frame is removed by clearing its Parent.
					if (oldFramePath.IsRoot) 
						DelPage(oldFramePath.PageNr);
					else
						frame.Parent = null;
					IFrame oldFrame = parentFrame.FindFrame(newName);
					if (oldFrame != null) oldFrame.Parent = null;
					frame.Name = newName;
					parentFrame.Shapes.Add(frame);
					return parentFrame.Shapes.Contains(frame);
				}
				catch (Exception e)
				{
					Logger.LogError(this, "MoveFrame", 
						"Moving of Frame '"+frame+"' failed", e);
					return false;
				}
			}
			Logger.LogError(this, "MoveFrame", "Frame not found: '" + FormatPath(oldPath) + "'", null);
			}
			return false;
		}
		
		public bool CopyFrame(string oldPath, string newPath)
		{
			return CopyFrame(oldPath, newPath, (XmlFormatOptions)0);
		}

		public bool CopyFrame(string oldPath, string newPath, string options)
		{
			return CopyFrame(oldPath, newPath, XmlFormatUtil.Parse(options));
		}

		/// <summary>
		/// Copies the frame with XmlFacade.Copy and places the copy at newPath; the source stays
		/// where it is.
		/// </summary>
		private bool CopyFrame(string oldPath, string newPath, XmlFormatOptions options)
		{
			Debug("CopyFrame", FormatPath(oldPath) + " -> " + FormatPath(newPath) 
				+ ", opt=" + options);
			lock (ContainerBase.GdiSyncRoot)
			{
				IFrame frame = GetFrame(oldPath);
				if (frame != null)
				{
					try
					{
						IDictionary attribs = PageUtil.CreateAttributes(options);
						IFrame newFrame = (IFrame) XmlFacade.Copy(frame, attribs);
						if (newFrame == null) 
						{
							Logger.LogError(this, "CopyFrame", 
								"Unable to copy Frame '" + oldPath + "'", null);
							return false;
						}
						// A copy that is a page goes in as a page at newPath's page number,
						// whether or not newPath names a root. The source is cast to IPage to
						// carry over its File and Archive.
						if (newFrame is IPage newPage)
						{
							IPage oldPage = (IPage) frame;
							FramePath framePath = new FramePath(newPath);
							UpdateAlias(newPath, newPage);
							newPage.File = oldPage.File;
							newPage.Archive = oldPage.Archive;
							int pageNr = framePath.PageNr;
							if (pageNr != 0) DelPage(pageNr);
							return AddPage(pageNr, newPage);
						}
						string newName;
						IFrame parentFrame = GetParentFrame(newPath, out newName);
						UpdateAlias(newPath, newFrame);
						if (parentFrame == null)
						{
							Logger.LogError(this, "CopyFrame", "Parent Frame not found: '"
								+FormatPath(newPath)+"'", null);
							return false;
						}
						// Uses the same replace rule as LoadFrame: a same-named child under the
						// parent is detached before the copy is added.
						IFrame oldFrame = parentFrame.FindFrame(newName);
						if (oldFrame != null) oldFrame.Parent = null;
						newFrame.Name = newName;
						parentFrame.Shapes.Add(newFrame);
						return parentFrame.Shapes.Contains(newFrame);
					}
					catch (Exception e)
					{
						Logger.LogError(this, "CopyFrame", "Copying of Frame '"+frame+"' failed", e);
						return false;
					}
				}
				Logger.LogError(this, "CopyFrame", "Frame not found: '" + FormatPath(oldPath) + "'", null);
			}
			return false;
		}
		
		/// <summary>
		/// See <see cref="IPlotService.ExportAliasEntries"/> for details.
		/// 
		/// This implementation converts the Page-internal tree structure into a 
		/// flat array of [<see cref="AliasEntry"/>]s. This array can then be 
		/// serialized using the Drareno.Xml utility classes.
		/// 
		/// Logging is used.
		/// </summary>
		public bool ExportAliasEntries(int pageNr, string fileName)
		{
			// ".alias" is appended only when the name has no extension.
			if (! Path.HasExtension(fileName)) fileName = fileName + ".alias";
			Debug("ExportAliasEntries", "#"+pageNr+", file="+fileName);
			IPage page = GetPage(pageNr);
			bool ok = (page != null);
			if (ok)
			{
				try
				{
					AliasNode tree = AliasNode.CreateAliasTree(page, false);
					AliasEntry[] entries = AliasUtil.ConvertNodeToEntries(tree);
					// A page with no entries writes no file but still returns true; only a missing
					// page or an exception gives false.
					if (entries != null)
					{
						XmlFacade.Format(entries, fileName);
					}
					else
					{
						Debug("ExportAliasEntries", "Page contains no AliasEntries!");
					}
				}
				catch (Exception e)
				{
					Logger.LogError(this, "ExportAliasEntries", "Unable to export AliasEntries!", e);
					ok = false;
				}
			}
			return ok;
		}
		
		/// <summary>
		/// See <see cref="IPlotService.ImportAliasEntries"/> for details.
		/// 
		/// This implementation loads the alias entries from file into an 
		/// array of [<see cref="AliasEntry"/>]s, and then 
		/// merges this array with the page alias tree using 
		/// the corresponding utility methods.
		/// 
		/// Logging is used.
		/// </summary>
		public bool ImportAliasEntries(int pageNr, string fileName)
		{
			// Uses the same fallback order as LoadPage: the ".alias" name is tried only when the
			// given name is missing and has no extension.
			if (! File.Exists(fileName) && ! Path.HasExtension(fileName)) fileName = fileName + ".alias";
			Debug("ImportAliasEntries", "#"+pageNr+", file="+fileName);
			bool ok = false;
			if (! File.Exists(fileName))
			{
				Logger.LogError(this, "ImportAliasEntries", "File not found: " + fileName, null);
			}
			else
			{
				IPage page = GetPage(pageNr);
				ok = (page != null);
				if (ok)
				{
					try
					{
						// A file that does not hold an alias entry array fails this cast, which is
						// caught and reported as false.
						AliasEntry[] entries = (AliasEntry[]) XmlFacade.Parse(fileName);
						AliasUtil.MergeAliasEntries(page, entries);
					}
					catch (Exception e)
					{
						Logger.LogError(this, "ImportAliasEntries", "Unable to import AliasEntries!", e);
						ok = false;
					}
				}
			}
			return ok;
		}
		
		/// <summary>
		/// See <see cref="IPlotService.InsertAliasEntries"/> for details.
		/// 
		/// This implementation reads the buffer contents as ASCII text which can be 
		/// easily converted into an array of [<see cref="AliasEntry"/>]s using the
		/// Drareno.Xml library using a [StringReader]. Logging is used.
		/// </summary>
		public bool InsertAliasEntries(int pageNr, byte[] buffer, bool zipped)
		{
			Debug("InsertAliasEntries", "#"+pageNr+", buffer.len="+buffer.Length+", zipped="+zipped);
			bool ok = false;
			IPage page = GetPage(pageNr);
			if (page != null) 
			{
				string text = null;
				try
				{
					// Encoding.ASCII turns any byte above 0x7F into '?', so the buffer must be
					// plain ASCII XML. A decode failure leaves text null and the method returns
					// false.
					if (zipped)
					{
						byte[] unzippedBuffer = ZipUtil.UnzipToBytes(buffer);
						text = System.Text.Encoding.ASCII.GetString(unzippedBuffer);
					}
					else
					{
						text = System.Text.Encoding.ASCII.GetString(buffer, 0, buffer.Length);
					}
				}
				catch (Exception e)
				{
					Logger.LogError(this, "InsertAliasEntries", 
						"Unable to decode alias entries", e);
				}
				if (text != null)
				{
					ok = true;
					StringReader stringReader = null;
					try
					{
						stringReader = new StringReader(text);
						AliasEntry[] entries = 
							(AliasEntry[]) XmlFacade.Parse(stringReader);
						AliasUtil.MergeAliasEntries(page, entries);
					}
					catch (Exception e)
					{
						Logger.LogError(this, "InsertAliasEntries", 
							"Unable to insert AliasEntries!", e);
						ok = false;
					}
					finally
					{
						// The reader is closed whether parsing succeeds or throws.
						stringReader?.Close();
					}
				}
			}
			return ok;
		}		
		
		//==========================================================================
		// Set Alias entries
		//==========================================================================

		public bool SetAliasTextEntry(int pageNr, string key, string text)
		{
			Debug("SetAliasTextEntry", "#"+pageNr+", key="+key+", text="+text);
			IPage page = GetPage(pageNr);
			bool ok = (page != null);
			if (ok)
			{
				// If alias entry is not a leaf node then we've got a severe problem...
				IAliasLeaf entry = AliasUtil.LookupKey(page, key) as IAliasLeaf;
				// The "as" cast gives null both for a missing key and for a node that is not a
				// leaf; either case returns false and logs a debug message.
				ok = (entry != null);
				// Text values are wrapped in a StringRef before they are stored.
				if (ok) entry.AliasValue = new StringRef(text);
				else Debug("SetAliasTextEntry", "Lookup of entry '" + key + "' failed");
			}
			return ok;
		}

		public bool SetAliasNumberEntry(int pageNr, string key, string text, float number)
		{
			Debug("SetAliasNumberEntry", "#"+pageNr+", key="+key+", text="+text
				+", num="+Format(number));
			IPage page = GetPage(pageNr);
			bool ok = (page != null);
			if (ok)
			{
				// If alias entry is not a leaf node then we've got a severe problem...
				IAliasLeaf entry = AliasUtil.LookupKey(page, key) as IAliasLeaf;
				ok = (entry != null);
				// The float is widened to double for NumberRef, which keeps the text alongside the
				// number.
				if (ok) entry.AliasValue = new NumberRef(text, (double)number);
				else Debug("SetAliasNumberEntry", "Lookup of entry '" + key + "' failed");
			}
			return ok;
		}

		public bool SetAliasImageEntry(int pageNr, string key, string image)
		{
			Debug("SetAliasImageEntry", "#"+pageNr+", key="+key+", image="+image);
			IPage page = GetPage(pageNr);
			bool ok = (page != null);
			if (ok)
			{
				// The image name is resolved by ImageRef before the alias tree is touched; the
				// entry is changed only when Image comes back non-null.
				ImageRef imRef = new ImageRef();
				imRef.ImageName = image;
				if (imRef.Image != null)
				{
					// If alias entry is not a leaf node then we've got a severe problem...
					IAliasLeaf entry = AliasUtil.LookupKey(page, key) as IAliasLeaf;
					ok = (entry != null);
					if (ok) entry.AliasValue = imRef;
					else Debug("SetAliasImageEntry", "Lookup of entry '" + key + "' failed");
				}
				else
				{
					Debug("SetAliasImageEntry", "ImageFile '" + image + "' not found");
				}
			}
			return ok;
		}

		public bool SetAliasMarkerEntry(int pageNr, string key, string marker)
		{
			Debug("SetAliasMarkerEntry", "#"+pageNr+", key="+key+", marker="+marker);
			IPage page = GetPage(pageNr);
			bool ok = (page != null);
			if (ok)
			{
				// If alias entry is not a leaf node then we've got a severe problem...
				IAliasLeaf entry = AliasUtil.LookupKey(page, key) as IAliasLeaf;
				ok = (entry != null);
				// The marker string is stored directly as the value, not wrapped in a reference
				// object as text, numbers and images are.
				if (ok) entry.AliasValue = marker;
				else Debug("SetAliasMarkerEntry", "Lookup of entry '" + key + "' failed");
			}
			return ok;
		}
	}
}
