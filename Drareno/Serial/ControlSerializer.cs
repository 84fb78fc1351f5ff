/*
 * Converts a Windows Forms control tree to an XML text resource and back, and maintains such
 * resource files over time. Export walks the control, its named children, menus, list columns,
 * status panels and the container interfaces, and writes each text under an element named for the
 * configured language; multi-line texts go through FormatString. Import walks the same tree, reads
 * one language's texts back through Restore and ParseString, and leaves any value the XML lacks
 * unchanged. NormalizeTextResource and MergeTextResources update an existing resource document in
 * place against a fresh export or a second resource, flagging changed elements with a Status
 * attribute. Export and import must agree on element names and menu item Name rules.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Globalization;
using System.Text;

using Drareno.Services.Serial;
using Drareno.Logging;

namespace Drareno.Serial
{
  /// <summary>
  /// Exports user interface control elements, including sub-controls 
  /// for each <see cref="System.Windows.Forms.Control"/> instance. Note that 
  /// this is extended by several method calls to the generic 
  /// <see cref="System.Windows.Forms.Control"/> class. Each method decides 
  /// if the object supports them.
  /// </summary>
  /// <remarks>
  /// This complex handling allows user interfaces to be
  /// localized, where the textual information can be extracted and
  /// translated to any other language.
  /// </remarks>
  public class ControlSerializer : ILocalizedXmlSerializer, IXmlSerializer
  {
    // constants

    const string FILE_EXT = ".xml";

    #region <Static Methods>

    /// <summary>
    /// Upper-cases only the first character, and only when it is a lower-case letter, so "okButton"
    /// becomes "OkButton" and "1st" is unchanged. s[0] throws on an empty string, which is why the
    /// child-control loops check Name.Length first.
    /// </summary>
    static string Capitalize(string s)
    {
      char ch = s[0];
      if (char.IsLetter(ch) && char.IsLower(ch))
        return char.ToUpper(ch) + s.Substring(1);
      else
        return s;
    }

    /// <summary>
    /// Breaks up a string to lines of a certain width and adds Whitespace
    /// as suitable, so that the text is easier to read.
    /// </summary>
    private static string FormatString(string text, int level, int indent, int width)
    {
      // Single-line text is stored raw. A formatted result always starts with a newline, and
      // ParseString uses that same test to tell the two forms apart.
      if (text.IndexOf('\n') < 0)
        return text;

      // Base indent for the quoted lines. For level 0 and indent 4 this is four spaces; each line
      // below adds two more.
      string whiteSpace = String.Empty.PadLeft((level + 1) * indent, ' ');

      StringBuilder txt = new StringBuilder(text.Length * 2);
      char ch;
      // First pass: escape quotes, backslashes and control characters, so the only real newlines
      // in the result come from the layout. "a\nb" becomes the four characters a, backslash, n, b.
      for (int i = 0; i < text.Length; i++)
      {
        ch = text[i];
        switch (ch)
        {
          case '\"': txt.Append("\\\""); break;
          case '\n': txt.Append("\\n"); break;
          case '\r': txt.Append("\\r"); break;
          case '\t': txt.Append("\\t"); break;
          case '\\': txt.Append("\\\\"); break;
          default: txt.Append(ch); break;
        }
      }

      string t = txt.ToString();
      StringBuilder n = new StringBuilder(txt.Length);

      // Second pass: emit the escaped text as quoted chunks of at most width characters, one per
      // line. For "a\nb" at level 0, indent 4, the result is a newline, six spaces, "a\nb" in
      // quotes, CRLF, then four spaces so the closing tag lines up.
      n.Append("\n");
      for (int i = 0; i < t.Length; )
      {
        n.Append(whiteSpace);
        n.Append("  ");
        n.Append("\"");
        string s = t.Substring(i, Math.Min(width, txt.Length - i));
        // Count the trailing backslashes. An odd count means the chunk ends in the middle of an
        // escape pair such as \n, so the last backslash is dropped and moves to the next chunk.
        int bs = 0;
        while (bs < s.Length && s[s.Length - 1 - bs] == '\\')
          bs++;
        if (bs % 2 == 1)
          s = s.Substring(0, s.Length - 1);
        n.Append(s);
        n.Append("\"\r\n");
        // Advance by the possibly shortened chunk length, so no character is skipped or repeated
        // between chunks.
        i += s.Length;
      }
      n.Append(whiteSpace);

      return n.ToString();
    }

    /// <summary>
    /// Inverse of FormatString. Text without a newline is returned unchanged. Otherwise only
    /// characters between double quotes are kept, so the indentation and line breaks around the
    /// chunks vanish and the chunks join into one string.
    /// </summary>
    private static string ParseString(string text)
    {
      if (text.IndexOf('\n') < 0)
        return text;

      StringBuilder s = new StringBuilder(text.Length);

      bool inString = false;
      bool isEscape = false;
      char ch;
      foreach (char c in text)
      {
        ch = c;
        // Outside a quoted chunk every character is ignored until an opening quote is seen.
        if (!inString)
        {
          if (ch == '\"') inString = true;
          continue;
        }

        if (!isEscape)
        {
          switch (ch)
          {
            case '\\': isEscape = true; break;
            // An unescaped quote closes the current chunk; the next opening quote resumes
            // collecting.
            case '\"': inString = false; break;
            default: s.Append(ch); break;
          }
        }
        else
        {
          switch (ch)
          {
            case '\\': s.Append('\\'); break;
            case 'n': s.Append('\n'); break;
            case 'r': s.Append('\r'); break;
            case 't': s.Append('\t'); break;
            case '\"': s.Append('\"'); break;
            // An escaped 's' adds nothing, and any other escaped character is dropped as well.
            case 's': break;
          }
          // An escape covers exactly one character, so the flag is cleared whether or not that
          // character was recognised.
          isEscape = false;
        }
      }

      return s.ToString();
    }

    #endregion

    // variables

    int _indent = 4;
    /// <summary>
    /// Maximum number of escaped characters per quoted line in FormatString; the default is 80.
    /// </summary>
    int _width = 80;
    /// <summary>
    /// Language code used as the element name for exported texts, as the default import language
    /// and as the fallback entry of GetSupportedLanguages. It must be a valid XML element name, or
    /// CreateElement throws during export.
    /// </summary>
    string _lang = "en";

    //* initialization

    public ControlSerializer()
    {
    }

    /// <summary>
    /// Sets the indent width, the line width and the language in one step; the parameterless
    /// constructor keeps 4, 80 and "en".
    /// </summary>
    public ControlSerializer(int indent, int width, string lang)
    {
      // initialize variables
      _indent = indent;
      _width = width;
      _lang = lang;
    }

    public int Indent
    {
      get { return _indent; }
      set { _indent = value; }
    }

    public int MaxStringWidth
    {
      get { return _width; }
      set { _width = value; }
    }

    public string Language
    {
      get { return _lang; }
      set { _lang = value; }
    }

    // --
    // -- Methods used to load XML files
    // --

    private XmlDocument OpenTextDocument(string file)
    {
      // The .xml extension is tried only when the path does not exist and contains no dot
      // anywhere, including its directory part. Missing files and load failures both yield null,
      // which the callers treat as "no document".
      if (!File.Exists(file) && file.IndexOf('.') < 0)
        file += FILE_EXT;

      if (!File.Exists(file))
        return null;

      XmlDocument doc = null;
      FileStream str = null;

      try
      {
        str = new FileStream(file, FileMode.Open, FileAccess.Read);

        doc = new XmlDocument();
        // With no resolver, the loader does not fetch external DTDs or entities referenced by the
        // file.
        doc.XmlResolver = null;
        doc.Load(str);
      }
      catch (Exception ex)
      {
        LogService.LogError(this, "OpenTextDocument", "Can't open Xml Document '" + file + "'!", ex);
        doc = null;
      }
      finally
      {
        // The file stream is closed on both success and failure; the loaded XmlDocument keeps no
        // reference to it.
        if (str != null)
          str.Close();
      }

      return doc;
    }

    private XmlDocument OpenTextDocument(Stream str)
    {
      XmlDocument doc = null;

      try
      {
        // Rewinds so a stream that was just written can be read again. On a stream that cannot
        // seek, this throws inside the try, so the error is logged and null is returned.
        str.Position = 0;
        doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.Load(str);
      }
      catch (Exception ex)
      {
        LogService.LogError(this, "OpenTextDocument", "Can't open Xml Document from stream", ex);
        doc = null;
      }

      return doc;
    }

    public string[] GetSupportedLanguages(string file)
    {
      return GetSupportedLanguages(OpenTextDocument(file));
    }

    public string[] GetSupportedLanguages(Stream stream)
    {
      return GetSupportedLanguages(OpenTextDocument(stream));
    }

    /// <summary>
    /// Reports the names of the element children of Root/Languages, such as ["en", "de"]. If the
    /// document is null or has no Languages element, only the configured language is returned. A
    /// document without a Root element is not handled here.
    /// </summary>
    public string[] GetSupportedLanguages(XmlDocument doc)
    {
      if (doc != null)
      {
        XmlElement root = doc["Root"];
        XmlElement langs = root["Languages"];
        if (langs != null)
        {
          // Only element children name a language; comments inside Languages are skipped.
          XmlNodeList langNodes = langs.SelectNodes("*");
          string[] langList = new string[langNodes.Count];
          int l = 0;
          foreach (XmlElement lang in langNodes)
            langList[l++] = lang.Name;
          return langList;
        }
      }

      // Fallback for a missing file, an unreadable document or a document without a Languages
      // section.
      return new string[] { _lang };
    }

    #region IXmlSerializer Members

    /// <summary>
    /// The untyped interface entry points forward to the Control overloads; an object that is not a
    /// Control arrives there as null.
    /// </summary>
    void IXmlSerializer.ExportToXml(object obj, string file)
    {
      ExportToXml(obj as Control, file);
    }

    void IXmlSerializer.ExportToXml(object obj, Stream str)
    {
      ExportToXml(obj as Control, str);
    }

    XmlDocument IXmlSerializer.ExportToXml(object obj)
    {
      return ExportToXml(obj as Control);
    }

    #endregion

    /// <summary>
    /// Failures are logged and rethrown; the stream is closed either way.
    /// </summary>
    public void ExportToXml(Control ctrl, string file)
    {
      FileStream fs = null;
      try
      {
        // FileMode.Create overwrites any existing file, so an existing translation at this path is
        // replaced by the fresh export.
        fs = new FileStream(file, FileMode.Create, FileAccess.Write);
        ExportToXml(ctrl, fs);
        fs.Flush();
      }
      catch (Exception ex)
      {
        LogService.LogError(this, "ExportToXml", "Unable to create text resource file", ex);
        throw;
      }
      finally
      {
        if (fs != null)
          fs.Close();
      }
    }

    public void ExportToXml(Control ctrl, Stream str)
    {
      XmlDocument doc = ExportToXml(ctrl);
      // Save writes the whole document, including the declaration and the History and Languages
      // sections, at the stream's current position.
      doc.Save(str);
    }

    public XmlDocument ExportToXml(Control ctrl)
    {
      // create document

      XmlDocument doc = new XmlDocument();
      // The declaration names the Unicode encoding; when the document is saved to a stream, Save
      // takes its encoding from this declaration.
      XmlDeclaration decl = doc.CreateXmlDeclaration("1.0", "Unicode", "");
      doc.AppendChild(decl);

      XmlComment comment = doc.CreateComment(" Name: " + ctrl.Name + ", Type: " + ctrl.GetType().FullName);
      doc.AppendChild(comment);

      XmlElement root = doc.CreateElement("Root");
      doc.AppendChild(root);

      // create history part

      XmlElement logs = doc.CreateElement("History");
      root.AppendChild(logs);

      // Each export starts a History with one "v1.0" entry stamped with the current local time in
      // invariant format.
      XmlElement log = doc.CreateElement("v1.0");
      log.SetAttribute("Date", DateTime.Now.ToString(CultureInfo.InvariantCulture));
      log.SetAttribute("Text", "creation");
      log.SetAttribute("Author", "(auto)");
      logs.AppendChild(log);

      // create language part

      comment = doc.CreateComment(" insert new language tags in the form \"<xx>your text</xx>\", where xx represents a language code. ");
      root.AppendChild(comment);

      XmlElement langs = doc.CreateElement("Languages");
      root.AppendChild(langs);

      // Announces the export language as an empty element, so GetSupportedLanguages on a fresh
      // export returns exactly [_lang].
      XmlElement lang = doc.CreateElement(_lang);
      langs.AppendChild(lang);

      // create contents

      FormatText(doc, root, ctrl, 0);

      return doc;
    }

    /// <summary>
    /// Writes the texts of ctrl under node and recurses into named children and forms. The return
    /// value tells the caller whether any content was written; the caller uses it to drop child
    /// elements that would be empty. Some sections, such as Menu or MessageBoxes, set the flag even
    /// when they turn out empty.
    /// </summary>
    private bool FormatText(XmlDocument doc, XmlElement node, Control ctrl, int level)
    {
      bool hasChildren = false;

      // Empty control text is omitted entirely, so on import such a control keeps whatever text it
      // has.
      if (ctrl.Text != null && ctrl.Text.Length > 0)
      {
        Append(node, "Text", ctrl.Text, level + 1, false);
        hasChildren = true;
      }

      ITitlePanel titlePanel = ctrl as ITitlePanel;
      if (titlePanel != null)
      {
        // Title and Help are written whenever the control is an ITitlePanel; Append skips a null
        // value but writes an element for an empty one.
        Append(node, "Title", titlePanel.Title, level + 1, false);
        Append(node, "Help", titlePanel.Help, level + 1, false);
        hasChildren = true;
      }

      if (ctrl.Controls.Count > 0)
      {
        // The Controls element is attached before the children are checked. If no child yields
        // content, an empty Controls element remains, yet this call can still return false and
        // then be dropped by its own caller.
        XmlElement ctrls = doc.CreateElement("Controls");
        node.AppendChild(ctrls);

        foreach (Control child in ctrl.Controls)
        {
          if (child.Name != null && child.Name.Length > 0)
          {
            // Children are keyed by their capitalised Name, and unnamed children are skipped. Two
            // children whose names differ only in the case of the first letter map to the same
            // element name, and import then resolves both to the first such element.
            XmlElement n = doc.CreateElement(Capitalize(child.Name));
            bool c = FormatText(doc, n, child, level + 1);
            if (c)
            {
              ctrls.AppendChild(n);
              hasChildren = true;
            }
          }
        }
      }

      Form form = ctrl as Form;
      // A form's main menu is exported as a Menu element with one Item per entry; import restores
      // it only if the target is a Form with a menu.
      if (form != null && form.Menu != null)
      {
        XmlElement menu = doc.CreateElement("Menu");
        node.AppendChild(menu);
        hasChildren = true;

        MainMenu mm = form.Menu;
        foreach (MenuItem item in mm.MenuItems)
        {
          AppendMenuItem(menu, item, level + 1);
        }
      }

      if (ctrl.ContextMenu != null)
      {
        XmlElement menu = doc.CreateElement("ContextMenu");
        node.AppendChild(menu);
        hasChildren = true;

        ContextMenu cm = ctrl.ContextMenu;
        foreach (MenuItem item in cm.MenuItems)
        {
          AppendMenuItem(menu, item, level + 1);
        }
      }

      ListView lv = ctrl as ListView;
      if (lv != null && lv.Columns.Count > 0)
      {
        // Columns are written in order as Text elements whose Name attribute is the text before
        // the first colon. Import matches them by position, while the normalize and merge passes
        // match them by this Name.
        XmlElement cols = doc.CreateElement("ColumnHeader");
        bool hasCols = false;

        foreach (ColumnHeader col in lv.Columns)
        {
          string text = (col.Text == null) ? "" : col.Text;
          // A null column caption is written as "", which gives a Text element with an empty Name
          // and no language child.
          Append(cols, "Text", text, level + 1, true);
          hasCols = true;
        }

        if (hasCols)
        {
          node.AppendChild(cols);
          hasChildren = true;
        }
      }

      StatusBar sb = ctrl as StatusBar;
      if (sb != null)
      {
        XmlElement panels = doc.CreateElement("Panels");
        // Panels are collected the same way as list columns; the Panels element is attached only
        // if the status bar has at least one panel.
        bool hasPanels = false;

        foreach (StatusBarPanel pan in sb.Panels)
        {
          string text = (pan.Text != null) ? pan.Text : "";
          Append(panels, "Text", text, level + 1, true);
          hasPanels = true;
        }

        if (hasPanels)
        {
          node.AppendChild(panels);
          hasChildren = true;
        }
      }

      IMessageBoxContainer mbc = ctrl as IMessageBoxContainer;
      if (mbc != null)
      {
        XmlElement msgs = doc.CreateElement("MessageBoxes");
        node.AppendChild(msgs);
        hasChildren = true;

        foreach (MessageBoxInfo info in mbc.MessageBoxes)
        {
          // Each message box becomes an element named after its capitalised Name, holding Caption
          // and Text.
          XmlElement msg = doc.CreateElement(Capitalize(info.Name));
          msgs.AppendChild(msg);

          Append(msg, "Caption", info.Caption, level + 1, false);
          Append(msg, "Text", info.Text, level + 1, false);
        }
      }

      IFormContainer fc = ctrl as IFormContainer;
      if (fc != null)
      {
        XmlElement forms = doc.CreateElement("Forms");
        node.AppendChild(forms);
        hasChildren = true;

        foreach (Form f in fc.Forms)
        {
          XmlElement view = doc.CreateElement(Capitalize(f.Name));
          forms.AppendChild(view);

          // The recursion result is ignored, so every form of the container gets an element even
          // when it has no text.
          FormatText(doc, view, f, level + 1);
        }
      }

      INotifyIconContainer ni = ctrl as INotifyIconContainer;
      if (ni != null)
      {
        XmlElement icon = doc.CreateElement("NotifyIcon");
        node.AppendChild(icon);
        hasChildren = true;

        // The notify icon's tooltip text and its context menu, if any, go under NotifyIcon.
        NotifyIcon nic = ni.NotifyIcon;
        string text = (nic.Text != null) ? nic.Text : "";
        Append(icon, "Text", text, level + 1, false);
        if (nic.ContextMenu != null)
        {
          XmlElement menu = doc.CreateElement("ContextMenu");
          icon.AppendChild(menu);

          ContextMenu cm = nic.ContextMenu;
          foreach (MenuItem item in cm.MenuItems)
          {
            AppendMenuItem(menu, item, level + 1);
          }
        }
      }

      IResourceContainer rc = ctrl as IResourceContainer;
      if (rc != null)
      {
        XmlElement res = doc.CreateElement("Resources");
        node.AppendChild(res);
        hasChildren = true;

        // Only entries whose key and value are both strings are written, each as an element named
        // by the key, so every key must be a valid XML name.
        foreach (DictionaryEntry de in rc.Resources)
        {
          string key = de.Key as string;
          string value = de.Value as string;
          if (key != null && value != null)
            Append(res, key, value, level + 1, false);
        }
      }

      return hasChildren;
    }

    /// <summary>
    /// Adds a tag element with the text under a _lang child. A null text adds nothing. An empty
    /// text adds the tag with no language child, which Restore then treats as "no translation".
    /// With nameAttrib the element also gets a Name attribute, the text up to the first colon:
    /// "Size: bytes" gives Name "Size".
    /// </summary>
    private void Append(XmlElement node, string tag, string text, int level, bool nameAttrib)
    {
      if (text != null)
      {
        XmlDocument doc = node.OwnerDocument;

        XmlElement e = doc.CreateElement(tag);
        node.AppendChild(e);
        if (nameAttrib)
        {
          int c = text.IndexOf(':');
          string name = (c >= 0) ? text.Substring(0, c) : text;
          e.SetAttribute("Name", name);
        }

        if (text.Length > 0)
        {
          XmlElement l = doc.CreateElement(_lang);
          e.AppendChild(l);
          l.InnerText = FormatString(text, level, _indent, _width);
        }
      }
    }

    /// <summary>
    /// Writes one menu item as an Item element with a Name attribute and a Text element, then its
    /// submenu items nested inside it one level deeper. Unlike Append, this always writes the
    /// language child, even for empty text.
    /// </summary>
    private void AppendMenuItem(XmlElement node, MenuItem item, int level)
    {
      XmlDocument doc = node.OwnerDocument;

      XmlElement mi = doc.CreateElement("Item");
      node.AppendChild(mi);

      string text = (item.Text != null) ? item.Text : "";
      // The identity key is the shortcut's enum name when a shortcut is set, and the item's
      // position otherwise. For example, an item with Ctrl+S gets "CtrlS", and the third item
      // without a shortcut gets "2". LookupItem rebuilds the same key on import, so both must stay
      // in step.
      string name = (item.Shortcut != 0) ? item.Shortcut.ToString() : item.Index.ToString();

      XmlElement te = doc.CreateElement("Text");
      mi.AppendChild(te);

      mi.SetAttribute("Name", name);
      XmlElement l = doc.CreateElement(_lang);
      te.AppendChild(l);

      l.InnerText = FormatString(text, level, _indent, _width);

      foreach (MenuItem child in item.MenuItems)
      {
        AppendMenuItem(mi, child, level + 1);
      }
    }

    #region ILocalizedXmlSerializer Members

    /// <summary>
    /// The plain interface overloads import the Language property; the localized ones pass the
    /// requested language through.
    /// </summary>
    void IXmlSerializer.ImportFromXml(object obj, string file)
    {
      ImportFromXml(obj as Control, file, this.Language);
    }

    void IXmlSerializer.ImportFromXml(object obj, Stream stream)
    {
      ImportFromXml(obj as Control, stream, this.Language);
    }

    void IXmlSerializer.ImportFromXml(object obj, XmlDocument doc)
    {
      ImportFromXml(obj as Control, doc, this.Language);
    }

    void ILocalizedXmlSerializer.ImportFromXml(object obj, string file, string lang)
    {
      ImportFromXml(obj as Control, file, lang);
    }

    void ILocalizedXmlSerializer.ImportFromXml(object obj, Stream stream, string lang)
    {
      ImportFromXml(obj as Control, stream, lang);
    }

    void ILocalizedXmlSerializer.ImportFromXml(object obj, XmlDocument doc, string lang)
    {
      ImportFromXml(obj as Control, doc, lang);
    }

    #endregion

    public void ImportFromXml(Control ctrl, string file, string lang)
    {
      ImportFromXml(ctrl, OpenTextDocument(file), lang);
    }

    public void ImportFromXml(Control ctrl, Stream str, string lang)
    {
      // Rewinds before loading. This runs outside OpenTextDocument's try, so a stream that cannot
      // seek throws to the caller here instead of being logged.
      str.Position = 0;
      ImportFromXml(ctrl, OpenTextDocument(str), lang);
    }

    public void ImportFromXml(Control ctrl, XmlDocument doc, string lang)
    {
      // A null document, for example one from a missing file, makes the import a no-op and the
      // control keeps its current texts.
      if (doc != null)
      {
        XmlElement root = doc["Root"];
        ParseText(root, lang, ctrl);
      }
    }

    /// <summary>
    /// Applies one language's texts from node to ctrl, in the same section order that FormatText
    /// writes. Every lookup falls back to the current value, so missing elements or missing
    /// language children leave the control unchanged. Sections that cast ctrl (Menu, ColumnHeader,
    /// Panels, MessageBoxes, Forms, NotifyIcon, Resources) throw if the XML has such a section for
    /// a control of another type.
    /// </summary>
    private void ParseText(XmlElement node, string lang, Control ctrl)
    {
      // set control attributes

      ctrl.Text = Restore(node, lang, "Text", ctrl.Text);

      ITitlePanel titlePanel = ctrl as ITitlePanel;
      if (titlePanel != null)
      {
        titlePanel.Title = Restore(node, lang, "Title", titlePanel.Title);
        titlePanel.Help = Restore(node, lang, "Help", titlePanel.Help);
      }

      // set child control and menu attributes

      XmlElement ctrls = node["Controls"];
      if (ctrls != null)
      {
        foreach (Control c in ctrl.Controls)
        {
          if (c.Name != null && c.Name.Length > 0)
          {
            // Only children named in both the XML and the live control are updated; extra XML
            // elements and unmatched controls are ignored.
            XmlElement e = ctrls[Capitalize(c.Name)];
            if (e != null)
              ParseText(e, lang, c);
          }
        }
      }

      XmlElement menu = node["Menu"];
      if (menu != null)
      {
        Form form = (Form)ctrl;
        // Top-level menu entries are passed with a null parent, so a Text element directly under
        // Menu is ignored.
        RestoreMenuItems(null, form.Menu.MenuItems, menu, lang);
      }

      XmlElement cm = node["ContextMenu"];
      if (cm != null && ctrl.ContextMenu != null)
      {
        RestoreMenuItems(null, ctrl.ContextMenu.MenuItems, cm, lang);
      }

      XmlElement cols = node["ColumnHeader"];
      if (cols != null)
      {
        ListView lvw = (ListView)ctrl;
        // Columns are matched by position, not by Name. With three columns and two XML entries,
        // the third column keeps its text; extra XML entries are never read.
        IEnumerator it = cols.SelectNodes("*").GetEnumerator();
        foreach (ColumnHeader col in lvw.Columns)
        {
          if (it.MoveNext())
          {
            XmlElement cn = (XmlElement)it.Current;
            XmlElement lang_n = cn[lang];
            if (lang_n != null)
            {
              col.Text = ParseString(lang_n.InnerText);
            }
          }
        }
      }

      XmlElement panels = node["Panels"];
      if (panels != null)
      {
        StatusBar stb = (StatusBar)ctrl;
        // Panels follow the same positional matching as list columns.
        IEnumerator it = panels.SelectNodes("*").GetEnumerator();
        foreach (StatusBarPanel pan in stb.Panels)
        {
          if (it.MoveNext())
          {
            XmlElement cn = (XmlElement)it.Current;
            XmlElement lang_n = cn[lang];
            if (lang_n != null)
            {
              pan.Text = ParseString(lang_n.InnerText);
            }
          }
        }
      }

      XmlElement msgs = node["MessageBoxes"];
      if (msgs != null)
      {
        MessageBoxInfo[] boxes = ((IMessageBoxContainer)ctrl).MessageBoxes;
        for (int i = 0; i < boxes.Length; i++)
        {
          // Message boxes are matched by capitalised Name. Text and Caption are written back into
          // the same array element that MessageBoxes returned.
          XmlElement box = msgs[Capitalize(boxes[i].Name)];
          if (box != null)
          {
            boxes[i].Text = Restore(box, lang, "Text", boxes[i].Text);
            boxes[i].Caption = Restore(box, lang, "Caption", boxes[i].Caption);
          }
        }
      }

      XmlElement forms = node["Forms"];
      if (forms != null)
      {
        Form[] subForms = ((IFormContainer)ctrl).Forms;
        for (int i = 0; i < subForms.Length; i++)
        {
          XmlElement form = forms[Capitalize(subForms[i].Name)];
          if (form != null)
          {
            ParseText(form, lang, subForms[i]);
          }
        }
      }

      XmlElement icon = node["NotifyIcon"];
      if (icon != null)
      {
        NotifyIcon nfy = ((INotifyIconContainer)ctrl).NotifyIcon;
        nfy.Text = Restore(icon, lang, "Text", nfy.Text);
        XmlElement cm2 = icon["ContextMenu"];
        if (cm2 != null)
        {
          // Unlike the control's ContextMenu, the notify icon's context menu is not checked for
          // null before it is used.
          RestoreMenuItems(null, nfy.ContextMenu.MenuItems, cm2, lang);
        }
      }

      XmlElement resources = node["Resources"];
      if (resources != null)
      {
        IResourceContainer rsc = (IResourceContainer)ctrl;
        IDictionary newDict = rsc.Resources;
        // Every resource element is written back. A key with no text in this language keeps its
        // old value, or is stored as null if the dictionary did not contain it.
        foreach (XmlElement n in resources.SelectNodes("*"))
        {
          string key = n.Name;
          string val = Restore(resources, lang, key, newDict[key] as string);
          // Remove followed by Add replaces the value in place; Add alone would throw on a
          // duplicate key.
          if (newDict.Contains(key))
            newDict.Remove(key);
          newDict.Add(key, val);
        }
        // Called once, after all entries are replaced, so the container can refresh from the whole
        // updated dictionary.
        rsc.UpdateResources();
      }
    }

    /// <summary>
    /// Looks up node/tag/lang and decodes it through ParseString. With node = a control element,
    /// tag "Text" and lang "de", it reads &lt;Text&gt;&lt;de&gt;…&lt;/de&gt;&lt;/Text&gt;. If the
    /// tag or the language child is missing, deflt is returned unchanged.
    /// </summary>
    private string Restore(XmlElement node, string lang, string tag, string deflt)
    {
      XmlElement n = node[tag];
      if (n != null)
      {
        XmlElement e = n[lang];
        if (e != null)
        {
          return ParseString(e.InnerText);
        }
      }

      return deflt;
    }

    /// <summary>
    /// Walks the Item elements of an XML menu level alongside the live items. A Text child sets the
    /// text of parent, the menu item that owns this level. Any other element is matched to a live
    /// item through LookupItem and its subtree recurses with that item as the new parent.
    /// </summary>
    private void RestoreMenuItems(MenuItem parent, IList menuItems, XmlNode node, string lang)
    {
      foreach (XmlElement elt in node.SelectNodes("*"))
      {
        if (elt.Name == "Text")
        {
          XmlElement text = elt[lang];
          if (parent != null && text != null)
          {
            // OwnerDraw is switched off around the Text assignment and then restored to its prior
            // value, so the item's drawing mode is the same afterwards.
            bool onwerDraw = parent.OwnerDraw;
            parent.OwnerDraw = false;
            parent.Text = ParseString(text.InnerText);
            parent.OwnerDraw = onwerDraw;
          }
        }
        else
        {
          MenuItem item = LookupItem(menuItems, elt);
          if (item != null)
          {
            RestoreMenuItems(item, item.MenuItems, elt, lang);
          }
          else
          {
            // XML items with no matching live item are skipped together with their whole subtree.
            LogService.LogDebug(this, "RestoreMenuItems", "Skipping MenuItem: " + elt.InnerXml);
          }
        }
      }
    }

    /// <summary>
    /// Finds the first live item whose key, built with the same shortcut-or-index rule as
    /// AppendMenuItem, equals the element's Name attribute. Duplicate keys resolve to the first
    /// item, and a missing attribute reads as "", which never matches a key.
    /// </summary>
    private MenuItem LookupItem(IList menuItems, XmlElement elt)
    {
      string name = elt.GetAttribute("Name");
      foreach (MenuItem item in menuItems)
      {
        string text = (item.Text != null) ? item.Text : "";

        string ctrlName = (item.Shortcut != 0) ? item.Shortcut.ToString() : item.Index.ToString();
        if (name == ctrlName)
          return item;
      }

      return null;
    }

    // --
    // -- Methods used to support other XmlSerializers
    // --

    /// <summary>Verifies, inserts and marks TextResource objects and does some other cleanup.</summary>
    public void NormalizeTextResource(XmlDocument resource, XmlDocument contents)
    {
      // resource is the existing translated file and contents a fresh export. Both passes edit
      // resource in place and remove nothing: missing entries are copied in with
      // Status="Inserted", and entries absent from contents get Status="Obsolete". Either document
      // without a Root element makes this a no-op.
      XmlNode resNode = resource["Root"];
      XmlNode contNode = contents["Root"];
      if (resNode != null && contNode != null)
      {
        this.InsertNewNodes(resNode, contNode);
        this.MarkObsoleteNodes(resNode, contNode);
      }
    }

    /// <summary>Merges two TextResource objects and adds the additional elements.</summary>
    public void MergeTextResources(XmlDocument resource, XmlDocument inserted)
    {
      // Copies into resource whatever inserted has and resource lacks, such as new languages,
      // controls or language texts, without overwriting existing text. Copies are marked
      // Status="Inserted".
      XmlNode resNode = resource["Root"];
      XmlNode insNode = inserted["Root"];
      if (resNode != null && insNode != null)
      {
        this.MergeNodes(resNode, insNode);
      }
    }

    // --
    // -- first NormalizeTextResource() logic...
    // --

    private void InsertNewNodes(XmlNode resNode, XmlNode contNode)
    {
      // Walks contents and adds to resNode each element it lacks. Elements with a Name attribute
      // (menu items, columns, panels) are matched by that Name; all others are matched by tag
      // name. Matching recurses until language level, so a resource Text with <en> and <de> set
      // against a content Text with <en> stays unchanged. The index counts every child node,
      // including comments and text, because the positional fallback compares against
      // resNode.ChildNodes.
      int index = -1;
      foreach (XmlNode cNode in contNode.ChildNodes)
      {
        index++;
        XmlElement cElt = cNode as XmlElement;
        if (cElt != null)
        {
          // GetAttribute returns "" for a missing attribute, so the Length test is what separates
          // named from unnamed elements.
          string cName = cElt.GetAttribute("Name");
          if (cName != null && cName.Length > 0)
          {
            XmlElement rElt = null;
            foreach (XmlNode rNode in resNode.ChildNodes)
            {
              XmlElement elt2 = rNode as XmlElement;
              if (elt2 != null)
              {
                string rName = elt2.GetAttribute("Name");
                if (rName != null && rName.Length > 0 && rName == cName)
                {
                  rElt = elt2;
                  break;
                }
              }
            }

            if (rElt == null)
            {
              // if the 'Name' Attribute was skipped (manual process) we try 
              // to match elements in the order as they appear...

              LogService.LogDebug(this, "InsertNewNodes", "Missing 'Name' Attribute in TextResource");
              // Positional fallback: the resource node at the same child index is accepted only if
              // it has no Name of its own, and then receives the content's Name so later runs
              // match it by Name.
              if (index < resNode.ChildNodes.Count)
              {
                rElt = resNode.ChildNodes[index] as XmlElement;
                if (rElt != null)
                {
                  if (rElt.GetAttribute("Name").Length < 1)
                  {
                    LogService.LogDebug(this, "InsertNewNodes", "Match by Index #" + index + ": " + rElt.OuterXml);
                    rElt.SetAttribute("Name", cName);
                  }
                  else
                    rElt = null;
                }
              }
            }

            if (rElt == null)
            {
              // the entry could not be found

              LogService.LogDebug(this, "InsertNewNodes", "Insert new named Element: " + cNode.OuterXml);
              // Only the inner XML, the Name and a Status marker are copied; any other attribute
              // of the content element is lost in the copy.
              XmlElement elt = resNode.OwnerDocument.CreateElement(cNode.Name);
              elt.InnerXml = cNode.InnerXml;
              elt.SetAttribute("Name", cElt.GetAttribute("Name"));
              elt.SetAttribute("Status", "Inserted");
              resNode.AppendChild(elt);
            }
            else
            {
              // the entry was found, so let's move to deeper nodes...
              this.InsertNewNodes(rElt, cNode);
            }
          }
          else
          {
            // if no name is given, we don't have to keep the node order, 
            // all we have to do is check if the node exists in the resource, 
            // and in-place it

            XmlElement elt = resNode[cNode.Name];
            // The indexer returns the first child with this tag, so repeated unnamed tags in
            // contents all merge into that one resource element.
            if (elt == null)
            {
              LogService.LogDebug(this, "InsertNewNodes", "Insert new unnamed Element: " + cNode.OuterXml);
              elt = resNode.OwnerDocument.CreateElement(cNode.Name);
              elt.InnerXml = cNode.InnerXml;
              elt.SetAttribute("Status", "Inserted");
              resNode.AppendChild(elt);
            }
            else
            {
              this.InsertNewNodes(elt, cNode);
            }
          }
        }
      }
    }

    /// <summary>
    /// Flags resource elements whose tag has no counterpart in contNode, then hands each matched
    /// section to the routine that knows its key: tag name for Controls and Forms, Name for menu
    /// items, columns and panels, and tag name only one level deep for MessageBoxes and Resources.
    /// Other matched tags (Text, Title, Help, History, Languages) are not descended into, so
    /// language children are never flagged.
    /// </summary>
    private void MarkObsoleteNodes(XmlNode resNode, XmlNode contNode)
    {
      foreach (XmlNode rNode in resNode.ChildNodes)
      {
        XmlElement rElt = rNode as XmlElement;
        if (rElt != null)
        {
          string rName = rElt.Name;
          XmlElement cElt = contNode[rName];
          if (cElt == null)
          {
            LogService.LogDebug(this, "MarkObsoleteNodes", "Found Obsolete Node: " + rName);
            rElt.SetAttribute("Status", "Obsolete");
          }
          else
          {
            if (rName == "Controls" || rName == "Forms")
            {
              this.MarkObsoleteControls(rElt, cElt);
            }
            else if (rName == "Menu" || rName == "ContextMenu")
            {
              this.MarkObsoleteMenuItems(rElt, cElt);
            }
            else if (rName == "ColumnHeader" || rName == "Panels")
            {
              this.MarkObsoleteLeaves(rElt, cElt);
            }
            else if (rName == "MessageBoxes" || rName == "Resources")
            {
              this.MarkObsoleteLabels(rElt, cElt);
            }
            else if (rName == "NotifyIcon")
            {
              this.MarkObsoleteNodes(rElt, cElt);
            }
          }
        }
      }
    }

    /// <summary>
    /// Children of Controls or Forms are per-control elements keyed by capitalised Name; matched
    /// ones are checked again as full control sections.
    /// </summary>
    private void MarkObsoleteControls(XmlNode resNode, XmlNode contNode)
    {
      foreach (XmlNode rNode in resNode.ChildNodes)
      {
        XmlElement rElt = rNode as XmlElement;
        if (rElt != null)
        {
          string rName = rElt.Name;
          XmlElement cElt = contNode[rName];
          if (cElt == null)
          {
            LogService.LogDebug(this, "MarkObsoleteControls", "Found Obsolete Node: " + rName);
            rElt.SetAttribute("Status", "Obsolete");
          }
          else
          {
            this.MarkObsoleteNodes(rElt, cElt);
          }
        }
      }
    }

    /// <summary>
    /// Columns and panels are compared by Name attribute, not position or tag. A column "Size:
    /// bytes" stays current as long as any content entry is named "Size". Entries with no Name are
    /// marked Status="Unknown" instead of Obsolete.
    /// </summary>
    private void MarkObsoleteLeaves(XmlNode resNode, XmlNode contNode)
    {
      foreach (XmlNode rNode in resNode.ChildNodes)
      {
        XmlElement rElt = rNode as XmlElement;
        if (rElt != null)
        {
          string rName = rElt.GetAttribute("Name");
          if (rName != null && rName.Length > 0)
          {
            bool found = false;
            foreach (XmlNode cNode in contNode.ChildNodes)
            {
              XmlElement cElt = cNode as XmlElement;
              if (cElt != null)
              {
                string cName = cElt.GetAttribute("Name");
                if (cName == rName)
                {
                  found = true;
                  break;
                }
              }
            }

            if (!found)
            {
              LogService.LogDebug(this, "MarkObsoleteLeaves", "Found Obsolete Node: " + rName);
              rElt.SetAttribute("Status", "Obsolete");
            }
          }
          else
          {
            LogService.LogDebug(this, "MarkObsoleteLeaves", "Missing Name Attribute in Node: " + rNode.OuterXml);
            rElt.SetAttribute("Status", "Unknown");
          }
        }
      }
    }

    /// <summary>
    /// Message boxes and resource keys are compared by tag name only; their Caption and Text
    /// children are not examined.
    /// </summary>
    private void MarkObsoleteLabels(XmlNode resNode, XmlNode contNode)
    {
      foreach (XmlNode rNode in resNode.ChildNodes)
      {
        XmlElement rElt = rNode as XmlElement;
        if (rElt != null)
        {
          string rName = rElt.Name;
          XmlElement cElt = contNode[rName];
          if (cElt == null)
          {
            LogService.LogDebug(this, "MarkObsoleteLabels", "Found Obsolete Node: " + rName);
            rElt.SetAttribute("Status", "Obsolete");
          }
        }
      }
    }

    /// <summary>
    /// Text children belong to the item itself and are skipped. Item children are matched by Name
    /// and recurse into matching submenus. An item missing its Name gets Status="Unknown".
    /// </summary>
    private void MarkObsoleteMenuItems(XmlNode resNode, XmlNode contNode)
    {
      foreach (XmlNode rNode in resNode.ChildNodes)
      {
        XmlElement rElt = rNode as XmlElement;
        if (rElt != null && rElt.Name != "Text")
        {
          string rName = rElt.GetAttribute("Name");
          if (rName != null && rName.Length > 0)
          {
            XmlElement cElt = null;
            foreach (XmlNode cNode in contNode.ChildNodes)
            {
              XmlElement elt2 = cNode as XmlElement;
              if (elt2 != null)
              {
                string cName = elt2.GetAttribute("Name");
                if (cName == rName)
                {
                  cElt = elt2;
                  break;
                }
              }
            }

            if (cElt == null)
            {
              LogService.LogDebug(this, "MarkObsoleteMenuItems", "Found Obsolete Node: " + rName);
              rElt.SetAttribute("Status", "Obsolete");
            }
            else
            {
              this.MarkObsoleteMenuItems(rElt, cElt);
            }
          }
          else
          {
            LogService.LogDebug(this, "MarkObsoleteMenuItems", "Missing Name Attribute in Node: " + rNode.OuterXml);
            rElt.SetAttribute("Status", "Unknown");
          }
        }
      }
    }

    // --
    // -- second MergeTextResources() logic...
    // --

    private void MergeNodes(XmlNode resNode, XmlNode insNode)
    {
      // For each element of insNode, a missing tag is copied whole into resNode; an existing one
      // is merged by the routine for its section. Languages recurses so new language tags are
      // added; Text and Caption gain only missing language children. Tags such as History, Title
      // or Help that already exist are left as they are.
      foreach (XmlNode rNode in insNode.ChildNodes)
      {
        XmlElement rElt = rNode as XmlElement;
        if (rElt != null)
        {
          string rName = rElt.Name;

          XmlElement aElt = resNode[rName];
          if (aElt == null)
          {
            LogService.LogDebug(this, "MergeNodes", "Insert Node: " + rName);
            aElt = resNode.OwnerDocument.CreateElement(rName);
            aElt.InnerXml = rElt.InnerXml;
            aElt.SetAttribute("Status", "Inserted");
            resNode.AppendChild(aElt);
          }
          else
          {
            if (rName == "Controls" || rName == "Forms")
            {
              this.MergeControls(aElt, rElt);
            }
            else if (rName == "Menu" || rName == "ContextMenu")
            {
              this.MergeMenuItems(aElt, rElt);
            }
            else if (rName == "ColumnHeader" || rName == "Panels")
            {
              this.MergeLeaves(aElt, rElt);
            }
            else if (rName == "MessageBoxes" || rName == "Resources")
            {
              this.MergeLabels(aElt, rElt);
            }
            else if (rName == "NotifyIcon")
            {
              this.MergeNodes(aElt, rElt);
            }
            else if (rName == "Languages")
            {
              this.MergeNodes(aElt, rElt);
            }
            else if (rName == "Text" || rName == "Caption")
            {
              this.MergeTextNodes(aElt, rElt);
            }
          }
        }
      }
    }

    /// <summary>
    /// For example, a resource Text holding &lt;en&gt; merged with an inserted Text holding
    /// &lt;en&gt; and &lt;fr&gt; gains only &lt;fr&gt;, marked Inserted; the existing &lt;en&gt;
    /// text wins.
    /// </summary>
    private void MergeTextNodes(XmlNode resNode, XmlNode insNode)
    {
      // Adds only the language texts that the resource lacks.
      foreach (XmlElement rElt in insNode.SelectNodes("*"))
      {
        string rName = rElt.Name;

        XmlElement aElt = resNode[rName];
        if (aElt == null)
        {
          LogService.LogDebug(this, "MergeTextNodes", "Insert Node: " + rName);
          aElt = resNode.OwnerDocument.CreateElement(rName);
          aElt.InnerXml = rElt.InnerXml;
          aElt.SetAttribute("Status", "Inserted");
          resNode.AppendChild(aElt);
        }
      }
    }

    /// <summary>
    /// Per-control elements are matched by tag; existing ones are merged as full control sections
    /// through MergeNodes.
    /// </summary>
    private void MergeControls(XmlNode resNode, XmlNode insNode)
    {
      foreach (XmlNode rNode in insNode.ChildNodes)
      {
        XmlElement rElt = rNode as XmlElement;
        if (rElt != null)
        {
          string rName = rElt.Name;

          XmlElement aElt = resNode[rName];
          if (aElt == null)
          {
            LogService.LogDebug(this, "MergeControls", "Insert Node: " + rName);
            aElt = resNode.OwnerDocument.CreateElement(rName);
            aElt.InnerXml = rElt.InnerXml;
            aElt.SetAttribute("Status", "Inserted");
            resNode.AppendChild(aElt);
          }
          else
          {
            this.MergeNodes(aElt, rElt);
          }
        }
      }
    }

    /// <summary>
    /// Columns and panels are matched by Name attribute. A matched entry goes through MergeNodes,
    /// which adds only its missing language children. Entries without a Name are logged and not
    /// merged.
    /// </summary>
    private void MergeLeaves(XmlNode resNode, XmlNode insNode)
    {
      foreach (XmlNode rNode in insNode.ChildNodes)
      {
        XmlElement rElt = rNode as XmlElement;
        if (rElt != null)
        {
          string rName = rElt.GetAttribute("Name");
          if (rName != null && rName.Length > 0)
          {
            XmlElement aElt = null;
            foreach (XmlNode a in resNode.ChildNodes)
            {
              XmlElement elt2 = a as XmlElement;
              if (elt2 != null)
              {
                string name = elt2.GetAttribute("Name");
                if (name == rName)
                {
                  aElt = elt2;
                  break;
                }
              }
            }

            if (aElt == null)
            {
              LogService.LogDebug(this, "MergeLeaves", "Insert Node: " + rName);
              aElt = resNode.OwnerDocument.CreateElement(rElt.Name);
              aElt.InnerXml = rElt.InnerXml;
              aElt.SetAttribute("Name", rName);
              aElt.SetAttribute("Status", "Inserted");
              resNode.AppendChild(aElt);
            }
            else
            {
              this.MergeNodes(aElt, rElt);
            }
          }
          else
          {
            LogService.LogDebug(this, "MergeLeaves", "Missing Name Attribute in Node: " + rNode.OuterXml);
          }
        }
      }
    }

    /// <summary>
    /// Message boxes and resources are matched by tag. Through MergeNodes, a resource entry gains
    /// only its missing language children, and a message box merges its Caption and Text through
    /// MergeTextNodes.
    /// </summary>
    private void MergeLabels(XmlNode resNode, XmlNode insNode)
    {
      foreach (XmlNode rNode in insNode.ChildNodes)
      {
        XmlElement rElt = rNode as XmlElement;
        if (rElt != null)
        {
          string rName = rElt.Name;

          XmlElement aElt = resNode[rName];
          if (aElt == null)
          {
            LogService.LogDebug(this, "MergeLabels", "Insert Node: " + rName);
            aElt = resNode.OwnerDocument.CreateElement(rName);
            aElt.InnerXml = rElt.InnerXml;
            aElt.SetAttribute("Status", "Inserted");
            resNode.AppendChild(aElt);
          }
          else
          {
            this.MergeNodes(aElt, rElt);
          }
        }
      }
    }

    /// <summary>
    /// Mirrors MergeNodes for a menu level. The item's own Text gains missing languages through
    /// MergeTextNodes. Child items are matched by Name and merged recursively; new items are copied
    /// with Name and Status="Inserted"; unnamed items are only logged.
    /// </summary>
    private void MergeMenuItems(XmlNode resNode, XmlNode insNode)
    {
      foreach (XmlNode rNode in insNode.ChildNodes)
      {
        XmlElement rElt = rNode as XmlElement;
        if (rElt != null)
        {
          if (rElt.Name == "Text")
          {
            XmlElement aElt = resNode["Text"];
            if (aElt == null)
            {
              LogService.LogDebug(this, "MergeMenuItems", "Insert Node: Text");
              aElt = resNode.OwnerDocument.CreateElement("Text");
              aElt.InnerXml = rElt.InnerXml;
              aElt.SetAttribute("Status", "Inserted");
              resNode.AppendChild(aElt);
            }
            else
            {
              this.MergeTextNodes(aElt, rElt);
            }
          }
          else
          {
            string rName = rElt.GetAttribute("Name");
            if (rName != null && rName.Length > 0)
            {
              XmlElement aElt = null;
              foreach (XmlNode a in resNode.ChildNodes)
              {
                XmlElement elt2 = a as XmlElement;
                if (elt2 != null)
                {
                  string name = elt2.GetAttribute("Name");
                  if (name == rName)
                  {
                    aElt = elt2;
                    break;
                  }
                }
              }

              if (aElt == null)
              {
                LogService.LogDebug(this, "MergeMenuItems", "Insert Node: " + rName);
                aElt = resNode.OwnerDocument.CreateElement(rElt.Name);
                aElt.InnerXml = rElt.InnerXml;
                aElt.SetAttribute("Name", rName);
                aElt.SetAttribute("Status", "Inserted");
                resNode.AppendChild(aElt);
              }
              else
              {
                this.MergeMenuItems(aElt, rElt);
              }
            }
            else
            {
              LogService.LogDebug(this, "MergeMenuItems", "Missing Name Attribute in Node: " + rNode.OuterXml);
            }
          }
        }
      }
    }
  }
}
