/*
 * Abstract Windows Forms window that loads shared default settings once per application domain,
 * saves and restores per-view properties as XML, and manages localized text resources through a
 * language submenu. The static constructor reads the defaults file, or writes one if it is
 * missing. Each instance gets a user file service for property files and a common file service for
 * text resources and help files. RestoreProperties parses the view properties, applies them
 * through the ViewProperties setter, then calls RestoreTextResource, which rebuilds the language
 * menu and has the serializer import texts for CurrentLanguage. The _onTop flag is the source of
 * the window's TopMost state and is reapplied after focus, visibility and modal dialog changes.
 */
using System;
using System.IO;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

using Drareno.Xml;
using Drareno.Serial;
using Drareno.Logging;
using Drareno.Controls;
using Drareno.Persistence;
using Drareno.Services.Persistence;

namespace Drareno.Applic
{
	public abstract class ServiceViewBase : Form
	{
		private static readonly string DEF_PROPS = "DefaultViewProperties.xml";
		private static readonly int SCR_WIDTH = SystemInformation.PrimaryMonitorSize.Width;
		private static readonly int SCR_HEIGHT = SystemInformation.PrimaryMonitorSize.Height;
		/// <summary>
		/// Smallest usable height: the minimized window height plus caption, both horizontal
		/// borders, one menu bar and two extra pixels, all read from SystemInformation once at type
		/// load.
		/// </summary>
		private static readonly int MIN_HEIGHT = 
			SystemInformation.MinimizedWindowSize.Height + 
			SystemInformation.CaptionHeight + SystemInformation.BorderSize.Height * 2 +
			SystemInformation.MenuHeight + 2;
	
		private static DefaultProperties _defaultProps;
		private static string _defaultLanguage;
		private static ControlSerializer _serializer = new ControlSerializer();
		
		/// <summary>
		/// Starts from built-in DefaultProperties, so those defaults stay in effect when no user
		/// file service exists, parsing yields null, or any I/O or parse error occurs; all such
		/// exceptions are swallowed. An existing file is parsed; a missing one is created from the
		/// built-in defaults.
		/// </summary>
		static ServiceViewBase()
		{
			_defaultProps = new DefaultProperties();
			
			IFileService defFiles = FileServiceFactory.Instance.CreateUserFileService(_defaultProps);
			if (defFiles != null)
			{
				Stream fs = null;
				try
				{
					if (defFiles.FileExists(DEF_PROPS))
					{
						fs = defFiles.GetInputStream(DEF_PROPS);
						DefaultProperties props = (DefaultProperties)XmlFacade.Parse(fs);
						if (props != null)
						{
							_defaultProps = props;
						}
					}
					else
					{
						LogService.LogInfo(null, "ServiceViewBase.<cctor>", "Creating DefaultProperties file");
						fs = defFiles.GetOutputStream(DEF_PROPS);
						XmlFacade.Format(_defaultProps, fs);
					}
				}
				catch (Exception) {}
				finally
				{
					if (fs != null)
					{
						fs.Flush();
						fs.Close();
						fs = null;
					}
				}
			}
			else
			{
				LogService.LogInfo(null, "ServiceViewBase.<cctor>", "Unable to restore DefaultProperties!");
			}
		
			// The installed UI culture gives the fallback language, and a non-empty
			// DefaultLanguage in the properties overrides it; for example, culture "de" with an
			// empty setting gives "de".
			_defaultLanguage = CultureInfo.InstalledUICulture.TwoLetterISOLanguageName;
			if (_defaultProps.DefaultLanguage != null && _defaultProps.DefaultLanguage.Length > 0)
			{
				_defaultLanguage = _defaultProps.DefaultLanguage;
			}
		}

		internal static bool ShowMenuItemIcons { get { return _defaultProps.MenuItemIcons; } }
		internal static string DefaultLanguage { get { return _defaultLanguage; } }
		internal static Size DefaultWindowSize { get { return _defaultProps.DefaultWindowSize; } }
		/// <summary>
		/// Only the width is configurable; the height is always MIN_HEIGHT.
		/// </summary>
		internal static Size DefaultMinWindowSize 
		{ 
			get 
			{ 
				return new Size(
					_defaultProps.MinimumWindowWidth,
					MIN_HEIGHT); 
			} 
		}
		/// <summary>
		/// Centers the default window size on the primary monitor, e.g. a 1920x1080 screen and an
		/// 800x600 window give (560, 240); a window larger than the screen gives negative
		/// coordinates.
		/// </summary>
		internal static Point DefaultLocation
		{
			get
			{
				Size rect = _defaultProps.DefaultWindowSize;
				return new Point(
					(SCR_WIDTH  - rect.Width ) / 2, 
					(SCR_HEIGHT - rect.Height) / 2);
			}
		}

		private IFileService _fileService;
		private IFileService _resFileService;
		private string _textResource;
		private string _currentLanguage;
		private string[] _supportedLanguages;
		private IconMenuItem _langItem;
		private IconMenuItem _contentsItem;
		private IconMenuItem _onTopItem;
		private bool _onTop;
		/// <summary>
		/// Indexed by position elsewhere: 0 wrong-directory error, 1 create-resource confirmation,
		/// 2 open dialog filter and title, 3 save dialog filter and title, so reordering breaks
		/// those callers.
		/// </summary>
		MessageBoxInfo[] _staticBoxes;

		public ServiceViewBase()
		{
			IFileServiceFactory fsFactory = FileServiceFactory.Instance;
			_fileService = fsFactory.CreateUserFileService(this);
			_resFileService = fsFactory.CreateCommonFileService(this);
		
			_textResource = null;
			_currentLanguage = _defaultLanguage;
			_supportedLanguages = new string[0];
			_onTop = false;
			
			_staticBoxes = new MessageBoxInfo[]{
				new MessageBoxInfo(null, "ErrorWrongDirectory", 
					"Profile is not stored in the Default Directory",
					"Invalid Directory",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error
				),
				new MessageBoxInfo(null, "ConfirmCreation", 
					"Create empty text resource file?",
					"Confirmation",
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question
				),
				new MessageBoxInfo(null, "OpenProfile",
					"Profile (*.xml)|*.xml|All Files (*.*)|*.*",
					"Load Profile...",
					MessageBoxButtons.OK,
					MessageBoxIcon.None
				),
				new MessageBoxInfo(null, "SaveProfile",
					"Profile (*.xml)|*.xml|All Files (*.*)|*.*",
					"Save Profile...",
					MessageBoxButtons.OK,
					MessageBoxIcon.None
				)
			};
			
			_langItem = new IconMenuItem("Language", "Language.ico");
			
			_contentsItem = new IconMenuItem("Contents...", "Contents.ico");
			_contentsItem.Shortcut = Shortcut.F1;
			_contentsItem.Click += new EventHandler(OnClickContents);
			// HelpFilePath is evaluated only once, here, using the default language, and it calls
			// the virtual ServiceName during base construction, so an override sees derived-class
			// fields still unset.
			_contentsItem.Enabled = this.HelpFilePath != null;
	
			_onTopItem = new IconMenuItem("Always on Top", "OnTop.ico");
			_onTopItem.ShowInToolBar = true;
			_onTopItem.CheckBox = true;
			_onTopItem.Click += new EventHandler(OnClickOnTop);
		}

		protected abstract ViewProperties CreateViewProperties();
		
		/// <summary>
		/// The getter builds a fresh object from CreateViewProperties on every call and stamps the
		/// current language and text resource name onto it. The setter copies just those two values
		/// back, does not check the language against the supported list, and ignores null.
		/// </summary>
		protected virtual ViewProperties ViewProperties
		{
			get
			{
				ViewProperties props = CreateViewProperties();
				props.Language = _currentLanguage;
				props.TextResourceFile = _textResource;
				return props;
			}
			set
			{
				if (value != null)
				{
					_currentLanguage = value.Language;
					_textResource = value.TextResourceFile;
				}
			}
		}

		protected virtual string ServiceName
		{
			get
			{
				return this.GetType().Name;
			}
		}
		
		private string ViewPropertiesFileName 
		{ 
			get
			{
				return ServiceName + ".Properties.xml";
			} 
		}
		
		/// <summary>
		/// Looks in the common root for ServiceName_language.chm, first with the current language
		/// and then with the default one, and returns null if neither exists; e.g. current "fr" and
		/// default "en" tries "X_fr.chm" then "X_en.chm". The root and file name are joined by
		/// plain concatenation, so the separator must already end RootDirectory.
		/// </summary>
		private string HelpFilePath
		{
			get
			{
				string fileName = ServiceName + "_" + CurrentLanguage + ".chm";
				string helpfile = _resFileService.RootDirectory + fileName;
				if (File.Exists(helpfile))
				{
					return helpfile;
				}

				LogService.LogInfo(this, "HelpFilePath.Get", "HelpFile not found: '" + fileName  + "'");
				
				if (this.CurrentLanguage != DefaultLanguage)
				{
					fileName = ServiceName + "_" + DefaultLanguage + ".chm";
					helpfile = _resFileService.RootDirectory + fileName;
					if (File.Exists(helpfile))
					{
						return helpfile;
					}
					
					LogService.LogInfo(this, "HelpFilePath.Get", "Default HelpFile not found: '" + fileName  + "'");
				}
				
				return null;
			}
		}

		public string TextResourceFileName { get { return _resFileService.RootDirectory + _textResource; } }
		public string[] SupportedLanguages { get { return _supportedLanguages; } }
		
		/// <summary>
		/// An unchanged value does nothing. A value in the supported list becomes current and
		/// reloads texts. A null, empty or unsupported value falls back to the default language,
		/// reloading only if the language actually changes. Because this setter calls
		/// RestoreTextResource, and RestoreTextResource can set it again, the recursion ends once
		/// the current language equals the default.
		/// </summary>
		public string CurrentLanguage
		{
			get 
			{
				return _currentLanguage;
			}
			set
			{
				if (_currentLanguage != value)
				{
					if (value != null && value.Length > 0)
					{
						foreach (string lang in _supportedLanguages)
						{
							if (lang == value)
							{
								if (_currentLanguage != value)
								{
									_currentLanguage = value;
									RestoreTextResource();
								}
								return;
							}
						}
					}
					if (_currentLanguage != _defaultLanguage)
					{
						_currentLanguage = _defaultLanguage;
						RestoreTextResource();
					}
				}
			}
		}			
		
		protected MessageBoxInfo[] StaticBoxes { get { return _staticBoxes; } } 
		
		public IFileService FileService 
		{
			get
			{
				return _fileService;
			}
		}
		
		public MenuItem LanguageItem { get { return _langItem; } }
		public MenuItem ContentsItem { get { return _contentsItem; } }
		/// <summary>
		/// One assignment keeps the flag, the form's TopMost and the menu check mark in sync.
		/// </summary>
		public bool AlwaysOnTop { get { return _onTop; } set { _onTop = this.TopMost = _onTopItem.Checked = value; } }

		/// <summary>
		/// Each call appends the image again and points the item at the new last entry; for
		/// example, a list holding 3 images gives index 3.
		/// </summary>
		public IconMenuItem GetOnTopItem(ImageList images)
		{
			images.Images.Add(_onTopItem.Image);
			_onTopItem.ImageIndex = images.Images.Count - 1;
			return _onTopItem;
		}
		
		protected override void OnVisibleChanged(EventArgs e)
		{
			this.TopMost = _onTop;
			base.OnVisibleChanged(e);
		}
		
		protected override void OnGotFocus(EventArgs e)
		{
			this.TopMost = _onTop;
			base.OnGotFocus(e);
		}
		
		/// <summary>
		/// TopMost is cleared while the modal dialog runs and set back to _onTop afterwards,
		/// whatever the dialog returns.
		/// </summary>
		protected DialogResult ShowDialog(CommonDialog dialog)
		{
			this.TopMost = false;
			DialogResult res = dialog.ShowDialog(this);
			this.TopMost = _onTop;
			return res;
		}

		protected DialogResult ShowDialog(Form dialog)
		{
			this.TopMost = false;
			DialogResult res = dialog.ShowDialog(this);
			this.TopMost = _onTop;
			return res;
		}
		
		protected virtual void OnLanguageChanged()
		{
			// derived classes should overwrite this method
		}
		
		public void RestoreProperties()
		{
			this.RestoreProperties(false);
		}
		
		/// <summary>
		/// In interactive mode the dialog repeats until the user cancels or picks a file whose
		/// directory matches the user root, compared case-insensitively; any other directory shows
		/// box 0 and asks again. Only the file name is kept, so the file is always read through
		/// _fileService.
		/// </summary>
		public virtual void RestoreProperties(bool interactive)
		{
			string fileName = this.ViewPropertiesFileName;
	
			if (interactive)
			{
				bool canceled = false;
				bool unappropriate = false;
				
				string dir = Path.GetDirectoryName(_fileService.RootDirectory).ToLower();
	
				OpenFileDialog dlg = new OpenFileDialog();
				do
				{
					dlg.InitialDirectory = dir;
					dlg.DefaultExt = "xml";
					dlg.FileName = fileName;
					dlg.Multiselect = false;
					dlg.CheckFileExists = true;
					dlg.AddExtension = true;
					dlg.Filter = this.StaticBoxes[2].Text;
					dlg.Title = this.StaticBoxes[2].Caption;

					if (this.ShowDialog(dlg) == DialogResult.Cancel)
					{
						canceled = true;
					}
					else
					{
						string toDir = Path.GetDirectoryName(dlg.FileName).ToLower();
						if (toDir != dir)
						{
							this.StaticBoxes[0].Show();
						}
						else
						{
							unappropriate = true;
						}
					}
				} while (!canceled && !unappropriate);
				
				fileName = Path.GetFileName(dlg.FileName);
				dlg.Dispose();
				
				if (canceled)
				{
					return;
				}
			}
			
			// A missing stream is logged as a warning and a parse error is logged as an error.
			// Either case leaves props null, so a fresh CreateViewProperties result is applied
			// instead. Text resources are reloaded only if that result is not null.
			Stream fs = null;
			ViewProperties props = null;
			try
			{
				fs = _fileService.GetInputStream(fileName);
				if (fs != null)
				{
					props = (ViewProperties)XmlFacade.Parse(fs);
				}
				else
				{
					LogService.LogWarning(this, "RestoreProps", "Property file not found: '" + ViewPropertiesFileName + "'.");
				}
			}
			catch (Exception ex)
			{
				LogService.LogError(this, "RestoreProps", "Restoring of service properties failed", ex);
			}
			finally
			{
				if (fs != null) fs.Close();
			}
			
			if (props == null)
			{
				props = CreateViewProperties();
			}
			
			this.ViewProperties = props;
			
			if (props != null)
			{
				this.RestoreTextResource();
			}
		}

		public void StoreProperties() 
		{ 
			StoreProperties(false);
		}

		/// <summary>
		/// Mirrors RestoreProperties, with the save filter from box 3 and the same rule that the
		/// file must stay in the user root directory.
		/// </summary>
		public void StoreProperties(bool interactive) 
		{
			string fileName = this.ViewPropertiesFileName;
			
			if (interactive)
			{
				bool canceled = false;
				bool unappropriate = false;
				
				string dir = Path.GetDirectoryName(_fileService.RootDirectory).ToLower();

				SaveFileDialog dlg = new SaveFileDialog();
				do
				{
					dlg.InitialDirectory = _fileService.RootDirectory;
					dlg.DefaultExt = "xml";
					dlg.FileName = fileName;
					dlg.CheckFileExists = false;
					dlg.Filter = this.StaticBoxes[3].Text;
					dlg.Title = this.StaticBoxes[3].Caption;

					if (this.ShowDialog(dlg) == DialogResult.Cancel)
					{
						canceled = true;
					}
					else
					{ 
						string toDir = Path.GetDirectoryName(dlg.FileName).ToLower();
						if (toDir != dir)
						{
							this.StaticBoxes[0].Show();
						}
						else
						{
							unappropriate = true;
						}
					}
				} while (!canceled && !unappropriate);
				
				fileName = Path.GetFileName(dlg.FileName);
				dlg.Dispose();
				
				if (canceled)
				{
					return;
				}
			}

			Stream fs = null;
			try
			{
				// The properties are built before the output stream opens, so an exception in the
				// getter happens before the file is opened for writing.
				ViewProperties props = this.ViewProperties;
				fs = _fileService.GetOutputStream(fileName);
				XmlFacade.Format(props, fs);
			}
			catch (Exception ex)
			{
				LogService.LogError(this, "StoreProps", "Storing of service properties failed", ex);
			}
			finally
			{
				if (fs != null) fs.Close();
			}
		}

		/// <summary>
		/// Does nothing without a text resource name. The submenu is rebuilt as index 0 for
		/// Default, index 1 for a separator (added only when languages exist), then one entry per
		/// language name that CultureInfo accepts; names it rejects are skipped silently.
		/// OnClickLanguage depends on this layout.
		/// </summary>
		public virtual void RestoreTextResource()
		{
			if (_textResource != null && _textResource.Length > 0)
			{
				Stream fs = null;
				try
				{
					_langItem.MenuItems.Clear();

					CultureInfo cultureInfo = new CultureInfo(DefaultLanguage);
					MenuItem defLang = new IconMenuItem();
					defLang.Text = "Default (" + cultureInfo.EnglishName.ToLower() + ")";
					defLang.RadioCheck = true;
					defLang.Click += new EventHandler(OnClickLanguage);
					_langItem.MenuItems.Add(defLang);
					
					fs = _resFileService.GetInputStream(_textResource);
					if (fs != null)
					{
						_supportedLanguages = _serializer.GetSupportedLanguages(fs);
						if (_supportedLanguages.Length > 0)
						{
							_langItem.MenuItems.Add(new IconMenuItem("-"));
						}
						
						bool languageFound = false;
						foreach (string lang in _supportedLanguages)
						{
							try
							{
								cultureInfo = new CultureInfo(lang);
								IconMenuItem langItem = new IconMenuItem();
								langItem.Text = cultureInfo.NativeName.ToLower() + " (" + cultureInfo.EnglishName.ToLower() + ")";
								langItem.RadioCheck = true;
								langItem.Click += new EventHandler(OnClickLanguage);
								if (lang == CurrentLanguage)
								{
									languageFound = langItem.Checked = true;
								}
								_langItem.MenuItems.Add(langItem);
							}
							catch (Exception) { }
						}
						
						// When the current language has no entry, the Default item is checked and
						// the setter switches to the default language.
						if (!languageFound)
						{
							defLang.Checked = true;
							CurrentLanguage = _defaultLanguage;
						}
	
						_serializer.ImportFromXml(this, fs, CurrentLanguage);
						OnLanguageChanged();
					}
					else
					{
						// Missing file: Default is checked and, if CreateTextResourceFile is set,
						// the user is asked whether to create it. The file name is appended to box
						// 1's text only for this prompt and then restored. On Yes, the language
						// entries are detached while the serializer exports the form and are
						// reattached afterwards.
						defLang.Checked = true;
						if (_defaultProps.CreateTextResourceFile)
						{
							string org = this.StaticBoxes[1].Text;
							this.StaticBoxes[1].Text += "\n\"" + _textResource + "\"";
							DialogResult res = this.StaticBoxes[1].Show();
							this.StaticBoxes[1].Text = org;
							
							if (res == DialogResult.Yes)
							{
								MenuItem[] backup = new MenuItem[_langItem.MenuItems.Count];
								_langItem.MenuItems.CopyTo(backup, 0);
								_langItem.MenuItems.Clear();

								fs = _resFileService.GetOutputStream(_textResource);
								_serializer.ExportToXml(this, fs);
	
								_langItem.MenuItems.AddRange(backup);
							}
						}
					}
				}
				catch (Exception ex)
				{
					LogService.LogError(this, "RestoreTextResource", "Restoring of TextResource failed", ex);
				}
				finally
				{
					if (fs != null) fs.Close();
				}
			}
		}

		/// <summary>
		/// Writes the document through the common file service under the current resource name; a
		/// null stream is logged and nothing is written.
		/// </summary>
		public virtual void StoreTextResource(XmlDocument res)
		{
			Stream fs = _resFileService.GetOutputStream(_textResource);
			if (fs != null)
			{
				try
				{
					res.Save(fs);
				}
				catch (Exception ex)
				{
					LogService.LogError(this, "StoreTextResource", "Storing of TextResource failed", ex);
				}
				finally
				{
					fs.Close();
				}
			}
			else
			{
				LogService.LogError(this, "StoreTextResource", "Unable to store TextResource", null);
			}
		}
		
		/// <summary>
		/// Rebuilds the language submenu with the same layout as RestoreTextResource, but from an
		/// in-memory document. A language with no entry is replaced by assigning an empty string,
		/// which the setter turns into the default language.
		/// </summary>
		public void ImportTextResource(XmlDocument res)
		{
			if (res != null)
			{
				Stream fs = null;
				try
				{
					_langItem.MenuItems.Clear();

					CultureInfo cultureInfo = new CultureInfo(DefaultLanguage);
					MenuItem defLang = new IconMenuItem();
					defLang.Text = "Default (" + cultureInfo.EnglishName.ToLower() + ")";
					defLang.RadioCheck = true;
					defLang.Click += new EventHandler(OnClickLanguage);
					_langItem.MenuItems.Add(defLang);

					_supportedLanguages = _serializer.GetSupportedLanguages(res);
					if (_supportedLanguages.Length > 0)
					{
						_langItem.MenuItems.Add(new IconMenuItem("-"));
					}

					bool languageFound = false;
					foreach (string lang in _supportedLanguages)
					{
						try
						{
							cultureInfo = new CultureInfo(lang);
							IconMenuItem langItem = new IconMenuItem();
							langItem.Text = cultureInfo.NativeName.ToLower() + " (" + cultureInfo.EnglishName.ToLower() + ")";
							langItem.RadioCheck = true;
							langItem.Click += new EventHandler(OnClickLanguage);
							if (lang == CurrentLanguage)
							{
								languageFound = langItem.Checked = true;
							}
							_langItem.MenuItems.Add(langItem);
						}
						catch (Exception) { }
					}
					
					if (!languageFound)
					{
						CurrentLanguage = "";
					}

					_serializer.ImportFromXml(this, res, CurrentLanguage);
				}
				catch (Exception ex)
				{
					LogService.LogError(this, "ImportTextResource", "Restoring of TextResource failed", ex);
				}
				finally
				{
					if (fs != null) fs.Close();
				}
			}
		}
		
		/// <summary>
		/// Loads the stored resource with XmlResolver set to null, so external references in the
		/// XML are not resolved. The serializer then normalizes it against a fresh template of the
		/// form. If no file exists or loading fails, the template itself is stored and returned.
		/// </summary>
		public XmlDocument ExportTextResource()
		{
			Stream fs = null;
			XmlDocument res = null;
			try
			{
				fs = _resFileService.GetInputStream(_textResource);
				if (fs != null)
				{
					res = new XmlDocument();
					res.XmlResolver = null;
					res.Load(fs);
				}
			}
			catch (Exception ex)
			{
				LogService.LogError(this, "ImportTextResource", "Import of TextResource failed", ex);
			}
			finally
			{
				if (fs != null) fs.Close();
			}

			if (res != null)
			{
				_serializer.NormalizeTextResource(res, CreateTextResource());
				return res;
			}
			
			LogService.LogInfo(this, "ExportTextResource", "Create empty TextResource file");
			XmlDocument doc = CreateTextResource();
			StoreTextResource(doc);
			return doc;
		
		}
		
		/// <summary>
		/// The language entries are detached during export and put back afterwards; any failure is
		/// logged and null is returned.
		/// </summary>
		public XmlDocument CreateTextResource()
		{
			try
			{
				MenuItem[] backup = new MenuItem[_langItem.MenuItems.Count];
				_langItem.MenuItems.CopyTo(backup, 0);
				_langItem.MenuItems.Clear();
				XmlDocument doc = _serializer.ExportToXml(this);
				_langItem.MenuItems.AddRange(backup);
				return doc;
			}
			catch (Exception ex)
			{
				LogService.LogError(this, "CreateTextResource", "Creation of TextResource failed", ex);
			}
			return null;
		}

		public void MergeTextResources(XmlDocument resource, XmlDocument inserted)
		{
			_serializer.MergeTextResources(resource, inserted);
		}

		/// <summary>
		/// Only the clicked entry stays checked. Index 0 selects the default language, index 1 is
		/// the separator, and index n from 2 up maps to _supportedLanguages[n - 2]. For example,
		/// with {"de", "fr"} the entries are Default, separator, de, fr, and clicking index 3
		/// selects "fr". The field is assigned directly, bypassing the CurrentLanguage setter,
		/// before texts are reloaded.
		/// </summary>
		private void OnClickLanguage(object sender, EventArgs args)
		{
			MenuItem item = sender as MenuItem;
			foreach (MenuItem lang in _langItem.MenuItems)
			{
				lang.Checked = (lang == item);
			}
	
			int idx = _langItem.MenuItems.IndexOf(item);
			if (idx == 0)
			{
				if (_currentLanguage != _defaultLanguage)
				{
					_currentLanguage = _defaultLanguage;
					RestoreTextResource();
				}				
			}
			else if (idx > 1 && idx - 1 <= _supportedLanguages.Length)
			{					
 				if (_currentLanguage != _supportedLanguages[idx - 2])
				{
					if (_currentLanguage != _supportedLanguages[idx - 2])
					{
						_currentLanguage = _supportedLanguages[idx - 2];
						RestoreTextResource();
					}				
				}				
			}
		}

		/// <summary>
		/// Help opens only when HelpFilePath finds a file; errors from the help viewer are logged,
		/// not thrown.
		/// </summary>
		private void OnClickContents(object sender, EventArgs args)
		{
			string helpfile = this.HelpFilePath;
			if (helpfile != null)
			{
				try
				{
					Help.ShowHelp(this, helpfile);
				}
				catch (Exception ex)
				{
					LogService.LogError(this, "OnClickContents", "Unable to load HelpFile '" + helpfile + "'", ex);
				}
			}
		}

		private void OnClickOnTop(object sender, EventArgs e)
		{
			this.AlwaysOnTop = !_onTop;
		}
	}
}
