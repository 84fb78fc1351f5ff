/*
 * Collects log messages from any thread and formats each into a text line according to the menu
 * toggles. Each line goes to a synchronized file writer, optionally to the console, and through
 * BeginInvoke to LogCore on the window's thread, which keeps a bounded in-memory buffer and feeds
 * the tab control. The constructor builds the child controls, forces the window handle to exist
 * and calls Start, which restores saved settings through the ViewProperties setter; that setter
 * also opens the log file. When a file cannot be opened, OpenLogFile retries under numbered names,
 * and SetFileLogging deletes those numbered files when a fresh log is wanted.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using System.Threading;
using System.Text;
using System.IO;
using Drareno.Controls;
using Drareno.Applic;
using Drareno.Resources;
using Drareno.Serial;
using Drareno.Persistence;
using Drareno.Services.Log;

namespace Drareno.Logging
{
    internal class LogView : ServiceView, IMessageBoxContainer, IFormContainer, IResourceContainer
    {
        internal LogView() : base()
        {
            // Exceptions that reach Windows Forms on a UI thread are logged as errors, tagged with
            // the thread context from GetContext.
            Application.ThreadException += new ThreadExceptionEventHandler(this.OnThreadException);
            
            this._logFile = "";
            this._currentLogFile = "";
            this._logWriter = null;
            this._messages = new ArrayList();
            // Defaults for the buffer: once it holds more than 1000 messages, CheckMaxLines cuts
            // it back to the newest 500. _maxRetries bounds the attempts to open the log file.
            this._maxLines = 1000;
            this._minLines = 500;
            this._maxRetries = 10;

            this._resources = new SortedList();

            this.statusBar = new LogStatusBar(this);
            this.menu = new LogMenu(this);
            this.toolBar = new IconMenuToolBar(this.menu);
            this.tab = new LogTabControl(this);

            this.toolBar.ContextMenu = this.menu.ToolBarMenu;

            // Layout is suspended while the toolbar and status bar are added and the form is set
            // up, so it is recalculated once at ResumeLayout.
            SuspendLayout();

            this.Controls.Add(this.toolBar);
            this.Controls.Add(this.statusBar);

            this.AutoScale = false;
            this.AutoScaleBaseSize = new Size(5, 13);
            this.ContextMenu = this.menu.TabMenu;
            this.Icon = this.statusBar.NotifyIcon;
            this.Menu = this.menu;
            this.Name = "LogView";
            this.Text = "Quindos Log Service";

            ResumeLayout(false);

            // initialize window handle
            IntPtr handle = Handle;
            
            // start logging
            this.Start();
        }

    // ServiceView methods:

        protected override void OnVisibleChanged(EventArgs args)
        {
            // On becoming visible the stored client size is restored before the tab is fitted to
            // it.
            if (this.Visible)
            {
                this.RestoreClientSize();
                tab.UpdateSize();
            }
            base.OnVisibleChanged(args);
        }

        protected override void OnSizeChanged(EventArgs args)
        {
            // The size is stored only while ViewVisible holds; in either case nothing is stored
            // while the view is hidden.
            if (this.ViewVisible)
            {
                this.StoreClientSize();
                tab.UpdateSize();
            }
            base.OnSizeChanged(args);
        }

        private void OnThreadException(Object source, ThreadExceptionEventArgs args)
        {
            Log(LogLevel.Error, this, "OnThreadException", "Thread '"+GetContext()+"' aborted!", args.Exception);
        }

        protected override ArrayList FormsList
        {
            get
            {
                // Extends the base list with the menu's forms and the toolbar configuration
                // dialog, so they are handled together with the base forms.
                ArrayList forms = base.FormsList;
                forms.AddRange(this.menu.Forms);
                forms.Add(this.toolBar.ConfigDialog);
                return forms;
            }
        }

        protected override ArrayList MessageBoxList
        {
            get
            {
                ArrayList boxes = base.MessageBoxList;
                boxes.AddRange(this.menu.MessageBoxes);
                return boxes;
            }
        }

        public IDictionary Resources
        {
            get { return _resources; }
        }

        protected override string ServiceName
        {
            get { return SERV_NAME; }
        }

        protected override ViewProperties ViewProperties
        {
            get
            {
                // Expects the base object to be a LogServiceProperties, as created by
                // CreateViewProperties; it is refreshed with the current UI and buffer state
                // before being returned for persisting.
                LogServiceProperties props = base.ViewProperties as LogServiceProperties;
                props.ForeColor = this.tab.TextForeColor;
                props.BackColor = this.tab.TextBackColor;
                props.Font = this.tab.TextFont;
                props.MaxLines = this._maxLines;
                props.MinLines = this._minLines;
                props.MaxRetries = this._maxRetries;
                props.LogErrors = this.menu.LogError;
                props.LogWarnings = this.menu.LogWarning;
                props.LogInfo = this.menu.LogInfo;
                props.LogDebug = this.menu.LogDebug;
                props.LogStackTrace = this.menu.LogStackTrace;
                props.LogTimeStamp = this.menu.LogTimeStamp;
                props.LogContext = this.menu.LogContext;
                props.LogAssembly = this.menu.LogAssembly;
                props.LogNamespace = this.menu.LogNamespace;
                props.LogFile = this._logFile;
                props.LogToFile = this.menu.LogToFile;
                props.LogToConsole = this.menu.LogToConsole;
                props.ClearFile = this.menu.ClearFileOnStartup;
                props.ToolBarStatus = this.toolBar.Status;
                props.ToolBarDock = this.toolBar.Dock;
                props.ViewData = this.tab.ViewData;
                return props;
            }
            set
            {
                // A null value or one of another type falls back to a fresh LogServiceProperties
                // with its defaults.
                LogServiceProperties props = value as LogServiceProperties;
                if (props == null) 
                {
                    props = new LogServiceProperties();
                }
                tab.TextForeColor = props.ForeColor;
                tab.TextBackColor = props.BackColor;
                tab.TextFont = props.Font;
                // MinLines is set before MaxLines because the MaxLines setter trims the buffer at
                // once, and the trim cuts down to _minLines.
                this.MinLines = props.MinLines;
                this.MaxLines = props.MaxLines;
                this._maxRetries = props.MaxRetries;
                this.menu.LogError = props.LogErrors;
                this.menu.LogWarning = props.LogWarnings;
                this.menu.LogInfo = props.LogInfo;
                this.menu.LogDebug = props.LogDebug;
                this.menu.LogStackTrace = props.LogStackTrace;
                this.menu.LogTimeStamp = props.LogTimeStamp;
                this.menu.LogContext = props.LogContext;
                this.menu.LogAssembly = props.LogAssembly;
                this.menu.LogNamespace = props.LogNamespace;
                // Resets both names, so a previous numbered fallback name is dropped.
                this._currentLogFile = this._logFile = props.LogFile;
                this.menu.ClearFileOnStartup = props.ClearFile;
                // append is the inverse of ClearFile, so clearing deletes old numbered files and
                // recreates the log; the menu shows whether a writer actually opened, not only the
                // requested state.
                this.menu.LogToFile = SetFileLogging(props.LogToFile, !props.ClearFile);
                this.menu.LogToConsole = props.LogToConsole;
                this.tab.ViewData = props.ViewData;
                this.toolBar.Status = props.ToolBarStatus;
                this.toolBar.Dock = props.ToolBarDock;
                base.ViewProperties = value;
            }
        }

        internal string LogFile
        {
            // FileService.GetPath joins the root and the name with no separator added, so the
            // result is the full path of the base log file.
            get { return FileService.GetPath(_logFile); }
            set
            {
                // Only the part after the last directory separator is kept, because _logFile is
                // relative to LogDirectory; a value with no separator is taken whole (LastIndexOf
                // gives -1, so idx is 0).
                int idx = value.LastIndexOf(Path.DirectorySeparatorChar) + 1;
                int len = value.Length - idx;
                string name = value.Substring(idx, len);
                // Only a changed name reopens the file, and it is reopened without append, so it
                // starts empty. The status bar and menu are refreshed either way.
                if (name != _logFile)
                {
                    _logFile = name;
                    OpenLogFile(false);
                }
                UpdateResources();
            }
        }

        internal LogTabControl Tab
        {
            get { return tab; }
        }

        internal LogMenu LogMenu
        {
            get { return this.menu; }
        }

        internal LogStatusBar StatusBar
        {
            get { return this.statusBar; }
        }

        internal int MaxLines
        {
            get { return _maxLines; }
            set 
            {
                // A lower limit takes effect right away, because CheckMaxLines trims the buffer
                // and the tab.
                _maxLines = value;
                CheckMaxLines();
                statusBar.UpdateResources();
            }
        }

        internal int MinLines
        {
            get { return _minLines; }
            set 
            {
                _minLines = value;
                statusBar.UpdateResources();
            }
        }

        internal IEnumerable LogMessages
        {
            get { return _messages; }
        }

        internal String LogDirectory
        {
            get { return FileService.RootDirectory; }            
        }

        /// <summary>
        /// The menu's file-logging check follows whether a writer is open, so a failed open clears
        /// it even when file logging was requested.
        /// </summary>
        public void UpdateResources()
        {
            statusBar.UpdateResources();
            statusBar.SetLogFileStatus(_logWriter != null, _currentLogFile);
            menu.LogToFile = _logWriter != null;
        }

        protected override void OnLanguageChanged()
        {
            toolBar.UpdateText();
            base.OnLanguageChanged();
        }

        protected override ViewProperties CreateViewProperties()
        {
            return new LogServiceProperties();
        }

        internal void ClearBuffer()
        {
            // Locked because LogCore adds to the buffer on the UI thread and FilterMessages reads
            // it.
            lock (_messages)
            {
                _messages.Clear();
            }
            statusBar.LineCount = 0;
        }

        internal void ClearFile()
        {
            // Reopening without append truncates the current file; if file logging is off, the
            // file is closed again, leaving it empty.
            OpenLogFile(false);

            if (!menu.LogToFile)
            {
                CloseLogFile();
            }
        }

        /// <summary>
        /// Trims the oldest messages when the count exceeds _maxLines. Example with 1000/500:
        /// LogCore calls this before adding, so 1000 messages pass, the add makes 1001, and the
        /// next call gives numDel = 501 and leaves the 500 newest. The tab then applies its own
        /// limit.
        /// </summary>
        private void CheckMaxLines()
        {
            int numDel = _messages.Count - _minLines;
            if (_messages.Count > _maxLines && numDel > 0)
            {
                lock (_messages)
                {
                    _messages.RemoveRange(0, numDel);
                    statusBar.LineCount = _messages.Count;
                }
            }
            tab.CheckMaxLines();
        }

        internal bool SetFileLogging(bool state, bool append)
        {
            // When not appending, files named like the numbered fallbacks of OpenLogFile are
            // removed: for a log "trace.log" the pattern is "trace_*.log" in the log file's
            // directory. Files that cannot be deleted are skipped silently.
            if (!append)
            {
                // remove previous log files
                string dirName = Path.GetDirectoryName(FileService.GetPath(_logFile));
                if (Directory.Exists(dirName))
                {
                    string fileName = Path.GetFileNameWithoutExtension(_logFile);
                    String extName = Path.GetExtension(_logFile);
                    String[] logFiles = Directory.GetFiles(dirName, fileName + "_*" + extName);
                    for (int i = 0; i < logFiles.Length; i++)
                    {
                        try { File.Delete(logFiles[i]); }
                        catch (Exception) { }
                    }
                }
            }

            if (state) OpenLogFile(append);
            else CloseLogFile();
            
            UpdateResources();

            // Returns whether a writer is now open, which can be false even when state was true.
            return _logWriter != null;
        }

        private void OpenLogFile(bool append)
        {
            // An empty or null name leaves any current writer untouched.
            if (_logFile != null && _logFile.Length > 0)
            {
                CloseLogFile();
                
                lock (this)
                {
                    // The first attempt uses the base name. After each IOException the next try
                    // uses a two-digit suffix. With _maxRetries 10 and base "trace.log" the tries
                    // are trace.log, trace_00.log, up to trace_08.log. Only the first failure is
                    // logged as a warning, and only IOException triggers a retry.
                    _currentLogFile = _logFile;

                    string fileName = Path.GetFileNameWithoutExtension(_logFile);
                    string extName = Path.GetExtension(_logFile);
                    int num = 0;

                    for (int i = 0; i < _maxRetries; i++)
                    {
                        try
                        {
                            Stream stream = FileService.GetOutputStream(_currentLogFile, append);

                            // The writer is wrapped with TextWriter.Synchronized because Log
                            // writes lines from any calling thread. Output is ASCII, so characters
                            // outside that range are not kept as written.
                            _logWriter = TextWriter.Synchronized(
                                new StreamWriter(stream, Encoding.ASCII));
                            return;
                        }
                        catch (IOException e)
                        {
                            if (i == 0) 
                            {
                                Log(LogLevel.Warning, this, "OpenLogFile", "Opening the LogFile '" + _currentLogFile + "' failed", e);
                            }
                            _currentLogFile = fileName + "_" + String.Format("{0,2:D2}", num++) + extName;
                        }
                    }
                    // After all attempts fail, _logWriter stays null because CloseLogFile ran
                    // first, so UpdateResources reports file logging as off.
                    Log(LogLevel.Error, this, "OpenLogFile", "Unable to open LogFile '" + _logFile + "' - maximum number of retries exceeded!", null);
                }
            }
        }

        internal void ConfigureToolBar()
        {
            this.toolBar.Configure();
        }

        private void CloseLogFile()
        {
            lock (this)
            {
                if (_logWriter != null)
                {
                    // Flushing before Close writes out buffered lines. Setting the writer to null
                    // is what Log and UpdateResources test to see whether file logging is active.
                    _logWriter.Flush();
                    _logWriter.Close();
                    _logWriter = null;
                }
            }
        }

        private String GetContext()
        {
            // The context is the thread id as four or more hex digits in brackets, plus the thread
            // name if it has one. Example: id 2604 on a thread named "Worker" gives "[0A2C]
            // Worker".
            String name = String.Format("[{0:X4}]", AppDomain.GetCurrentThreadId());
            Thread t = Thread.CurrentThread;
            if (t.Name != null && t.Name.Length > 0) 
            {
                name += " " + t.Name;
            }
            return name;
        }

        private void Start()
        {
            // Order matters: the tab is initialized before the restored properties write into it,
            // and the delegate exists before the first Log call, because Log passes it to
            // BeginInvoke.
            lock (this)
            {
                // init tab control
                tab.Init();

                // init log core
                _logDelegate = new LogCoreDelegate(LogCore);

                // restore properties
                RestoreProperties();

                // register service
                RegisterInBar();
                
                // log start of logging
                Log(LogLevel.Info, this, "Start", "Quindos LogService started at " + DateTime.Now, null);
            }
        }

        internal void StopLogging()
        {
            lock (this)
            {
                // A null delegate marks logging as stopped, so repeated calls do nothing.
                if (_logDelegate != null)
                {
                    Log(LogLevel.Info, this, "Stop", "Quindos LogService stopped at " + DateTime.Now, null);
                    // An Undefined level takes the default branch of Log, so this line has no
                    // level, time stamp, context or brackets, and it is still written because
                    // logMessage stays true.
                    Log(LogLevel.Undefined, null, "", "", null);
                    // The delegate is cleared only after the two messages above have been queued
                    // with it, and the file is closed after their writes.
                    _logDelegate = null;
                    CloseLogFile();
                    Stop();
                }
            }
        }

        internal IList FilterMessages(ILogFilter filter)
        {
            lock (this)
            {
                // Returns a new list of matching messages taken under the buffer lock, so the
                // caller can use it while LogCore keeps adding.
                ArrayList view = new ArrayList();
    
                lock (_messages)
                {
                    foreach (LogMessage msg in _messages)
                    {
                        if (filter.Match(msg))
                        {
                            view.Add(msg);
                        }
                    }
                }
                return view;
            }
        }

        internal void Log(LogLevel level, Object sender, String method, String message, Exception exception)
        {
            // Once the service is exiting, messages go only to the console and reach neither the
            // file nor the buffer.
            if (Exiting)
            {
                String meth = sender == null ? method : sender.GetType().Name + "." + method;
                System.Console.WriteLine("[LogView.Log] LogService was terminated, Message ignored: [" + meth + "] " + message);
                return;
            }

            bool logMessage = true;
            bool enableML = true;
            // Each of the four levels is gated by its menu toggle. Any other level is always
            // written, but enableML turns off its level name, time stamp, context and brackets.
            switch (level)
            {
                case LogLevel.Error: logMessage = this.menu.LogError; break;
                case LogLevel.Warning: logMessage = this.menu.LogWarning; break;
                case LogLevel.Info: logMessage = this.menu.LogInfo; break;
                case LogLevel.Debug: logMessage = this.menu.LogDebug; break;
                default: enableML = false; break;
            }

            StringBuilder builder = new StringBuilder(256);
            String levelName = enableML ? " " + level.ToString() : "";
            String timeStamp = enableML ? DateTime.Now.ToString() : "";
            String context = enableML ? GetContext() : "";
            String assembly = null;
            String nameSpace = null;
            String methodName = null;

            if (sender != null) 
            {
                Type type = sender.GetType();
                String[] assemInfo = type.Assembly.FullName.Split(new char[]{',','='});
                methodName = type.Name + "." + (method != null ? method : "");
                assembly = assemInfo[0] + " [" + assemInfo[2] + "]";
                nameSpace = type.Namespace;
            } 
            else 
            {
                methodName = (method != null) ? method : "";
                assembly = "";
                nameSpace = "";
            }

            if (logMessage)
            {
                if (this.menu.LogTimeStamp)
                {
                    builder.Append(timeStamp);
                    builder.Append(' ');
                }

                if (this.menu.LogContext)
                {
                    builder.Append('{');
                    builder.Append(context);
                    builder.Append("} ");
                }

                if (this.menu.LogAssembly)
                {
                    builder.Append(assembly);
                    builder.Append(" ");
                }
                
                if (enableML)
                    builder.Append('[');

                if (this.menu.LogNamespace)
                {
                    builder.Append(nameSpace);
                    builder.Append('.');
                }

                builder.Append(methodName);

                if (enableML)
                    builder.Append(']');

                builder.Append(levelName);

                if (enableML)
                    builder.Append(':');
            }

            StringBuilder msgBuilder = new StringBuilder(128);

            // A null message adds neither text nor the space after the prefix, so an
            // exception-only line follows the colon directly.
            if (message != null)
            {
                builder.Append(' ');
                msgBuilder.Append(message);
            }

            if (exception != null)
            {
                if (message != null && message.Length > 0) 
                {
                    msgBuilder.Append(": ");
                }
                msgBuilder.Append("caught '");
                msgBuilder.Append(exception.GetType());
                msgBuilder.Append('(');
                msgBuilder.Append(exception.Message);
                if (exception.InnerException != null)
                {
                    msgBuilder.Append(", caused by: ");
                    msgBuilder.Append(exception.InnerException.Message);                    
                }
                msgBuilder.Append(")'");
            }

            // The text stored in LogMessage never carries the stack trace; only the written line
            // gets it, and only when LogStackTrace is on.
            String tmpMsg = msgBuilder.ToString();
            builder.Append(tmpMsg);
            if (exception != null && menu.LogStackTrace)
            {
                builder.Append('\n');
                builder.Append(exception.StackTrace);
            }

            LogMessage msg = new LogMessage((int)level, levelName, timeStamp, context, assembly, nameSpace, methodName, tmpMsg, exception);

            // write logging file output
            if (logMessage)
            {
                try
                {
                    String str = builder.ToString();

                    if (this._logWriter != null)
                    {
                        this._logWriter.WriteLine(str);
                    }

                    if (this.menu.LogToConsole)
                    {
                        Console.WriteLine(str);
                    }

                    // Messages are handed to the UI thread only once the handle exists.
                    // BeginInvoke queues LogCore without waiting, so the calling thread does not
                    // block on the UI.
                    if (this.IsHandleCreated)
                    {
                        BeginInvoke(this._logDelegate, new object[] {msg, str});
                    }
                }
                catch(Exception e)
                {
                    Console.WriteLine("[LogView.Log] <<<Panic>>> caught: " + e);
                }
            }
        }

        private delegate void LogCoreDelegate(LogMessage msg, String buf);

        private void LogCore(LogMessage m, String s)
        {
            // Messages still queued when the service starts exiting are dropped here.
            if (Exiting) return;

            // Trimming runs before the add, so the buffer can briefly hold _maxLines + 1 messages.
            lock(_messages) 
            {
                CheckMaxLines();
                _messages.Add(m);
                statusBar.LineCount = _messages.Count;
            }

            try
            {
                // When LogToView is on, the formatted line also goes to the tab's file view; the
                // LogMessage always goes to the tab.
                if (tab.LogToView) tab.LogToFileView(s);
                tab.Append(m);
            }
            catch (Exception e)
            {
                Console.WriteLine("[LogView.LogCore] <<<Panic>>> caught: " + e);
            }
        }

    #region constants
        
        private const String SERV_NAME = "LogViewer";

    #endregion

    #region fields

        private IconMenuToolBar toolBar;
        private LogTabControl   tab;
        private LogStatusBar    statusBar;
        private LogMenu         menu;

        private String              _logFile;           // name of the base logfile, relative to LogDirectory
        private String              _currentLogFile;    // the current logfile, may differ from _logFile as it may include additions
        /// <summary>
        /// Null whenever no file is open. Log, UpdateResources and SetFileLogging read this to
        /// decide whether file output is on.
        /// </summary>
        private TextWriter          _logWriter;
        /// <summary>
        /// Set in Start and cleared in StopLogging; it also serves as the "logging running" flag.
        /// </summary>
        private LogCoreDelegate     _logDelegate;
        
        /// <summary>
        /// Exposed as an IDictionary through Resources.
        /// </summary>
        private SortedList          _resources;
        /// <summary>
        /// Buffer of LogMessage objects, oldest first; it is locked on itself by every reader and
        /// writer.
        /// </summary>
        private ArrayList           _messages;
        private int                 _maxLines;
        private int                 _minLines;
        private int                 _maxRetries;

    #endregion
    }
}
