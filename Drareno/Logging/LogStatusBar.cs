/*
 * Shows the log view's state in a five-panel status bar: connection status, buffer fill, filter or
 * search, and log file. Status and line count arrive through setters. When a value changes, the
 * setter posts UpdateResourcesCore to the control's thread with BeginInvoke. The SetFilterStatus,
 * SetLogFileStatus and SetSearchStatus methods write their panels directly on the calling thread.
 * All labels come from the view's Resources dictionary, which the constructor seeds with default
 * text, and each update is skipped once the view reports Exiting.
 */
namespace Drareno.Logging
{
	using System;
	using System.Resources;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;

	using Drareno.Icons;
	using Drareno.Controls;

	internal class LogStatusBar : BorderStatusBar
	{
		public LogStatusBar(LogView view)
		{
			_view = view;
			// Cached delegate for BeginInvoke; Dispose sets it to null so that no update is posted
			// after disposal.
			_updateResources = new EmptyDelegate(UpdateResourcesCore);
			_lineCount = 0;

			// set default identifiers
			System.Collections.IDictionary t = view.Resources;
			// Writing through the indexer adds or replaces each key, so any text already stored
			// under these keys is overwritten with the defaults. The status keys are the LStatus
			// member names, which matches the lookup in UpdateResourcesCore.
			t["Filter"] = "Filter";
			t["No_Filter"] = "No Filter";
			t["LogFile"] = "LogFile";
			t["No_LogFile"] = "No LogFile";
			t["Match"] = "found at Position";
			t["No_Match"] = "not found";
			t["Search"] = "Search:";
			t[LStatus.Online.ToString()] = "Online";
			t[LStatus.Paused.ToString()] = "Paused";
			t[LStatus.Offline.ToString()] = "Offline";

            this.notifyWhite = IconLoader.LoadIcon("LogView.ico"); 

			grayDot    = IconLoader.LoadIcon("GrayDot.ico");
			whiteDot   = IconLoader.LoadIcon("WhiteDot.ico");

			redDot    = IconLoader.LoadIcon("RedDot.ico");
			yellowDot = IconLoader.LoadIcon("YellowDot.ico");
			greenDot  = IconLoader.LoadIcon("GreenDot.ico");

			// buffer indicator icons
			bufferIcons = new Icon[ICONS.Length];
			// Array order matters: UpdateResourcesCore picks the icon by index, from empty at 0 to
			// full at 5.
			for (int i=0;i<ICONS.Length;i++)
			{
				bufferIcons[i] = IconLoader.LoadIcon(ICONS[i]);
			}

			this.infoPanel  = new EmptyStatusBarPanel();
			this.linesPanel = new EmptyStatusBarPanel();
			this.filePanel   = new EmptyStatusBarPanel();
			this.filterPanel = new EmptyStatusBarPanel();
			this.activePanel = new EmptyStatusBarPanel();

			((System.ComponentModel.ISupportInitialize)(this.infoPanel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.linesPanel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.filePanel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.filterPanel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.activePanel)).BeginInit();
			// 
			// statusBar
			//
			this.Location = new System.Drawing.Point(0, 89);
			this.Name = "statusBar";
			// The panels appear left to right in this order.
			this.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
                                                                               this.infoPanel,
                                                                               this.linesPanel,
                                                                               this.activePanel,
																			   this.filterPanel,
																			   this.filePanel});
			this.ShowPanels = true;
			this.Size = new System.Drawing.Size(832, 22);
			// 
			// infoPanel
			// 
			this.infoPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.infoPanel.Text = "Sample Instruments";
			this.infoPanel.Width = 785;
			// 
			// linesPanel
			// 
			this.linesPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.linesPanel.Width = 32;
			// Only the text before the first colon is kept as a label; UpdateResourcesCore
			// replaces everything after it.
			this.linesPanel.Text = "Buffer:";
			this.linesPanel.Icon = grayDot;
			// 
			// filePanel
			// 
			this.filePanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.filePanel.Width = 32;
			// 
			// filterPanel
			// 
			this.filterPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.filterPanel.Width = 32;
			// 
			// activePanel
			// 
			this.activePanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.activePanel.Text = "Status:";
			this.activePanel.Width = 32;
			this.activePanel.Icon = grayDot;
			// 
			((System.ComponentModel.ISupportInitialize)(this.infoPanel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.linesPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.filePanel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.filterPanel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.activePanel)).EndInit();
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose (disposing);
			_updateResources = null;
		}

		#region INTERNAL PROPERTY

		internal Icon NotifyIcon
         { get { return notifyWhite; } }

		/// <summary>
		/// Write-only; setting an unchanged value posts no refresh.
		/// </summary>
		internal LStatus LogStatus{
			set{ 
				if (_logStatus != value)
				{
					_logStatus = value; 
					UpdateResources();
				}
			}
		}

		internal int LineCount{
			set{ 
				if (_lineCount != value)
				{
					_lineCount = value;
					UpdateResources();
				}
			}
		}

		#endregion

		internal void UpdateResources()
		{
			// BeginInvoke needs a window handle. A change made before the handle exists is not
			// shown until a later change posts a refresh.
			if(!_view.Exiting && this.IsHandleCreated && _updateResources != null) 
			{
				this.BeginInvoke(_updateResources); // async, marshalling to controls thread
			}
		}

		#region PRIVATE METHODS

		private static string[] ICONS = { "Buffer00.ico", "Buffer20.ico", "Buffer40.ico", "Buffer60.ico", "Buffer80.ico", "Buffer100.ico" };

		private void UpdateResourcesCore() 
		{
			if(!_view.Exiting)
			{
				// Everything from the first colon on is rebuilt, so repeated updates keep a single
				// label, e.g. "Status:" becomes "Status: Online".
				int i = activePanel.Text.IndexOf(':');
				string s =  i >= 0 ?  activePanel.Text.Substring(0, i) : activePanel.Text;
				activePanel.Text = s + ": " +  _view.Resources[_logStatus.ToString()];
				// Online shows green, Paused shows red, and any other status shows gray.
				activePanel.Icon = (_logStatus == LStatus.Online) ? greenDot : (_logStatus == LStatus.Paused) ? redDot : grayDot;

				int maxLines = _view.MaxLines;
				i = linesPanel.Text.IndexOf(':');
				s =  i >= 0 ?  linesPanel.Text.Substring(0, i) : linesPanel.Text;
				linesPanel.Text = s + ": " + _lineCount + "/" + maxLines;

				// Percent full, rounded to the nearest 20 by adding 5 before dividing. For
				// example, 300 of 1000 lines gives 30, then 35/20 = 1 (Buffer20), and 1000 of 1000
				// gives 100, then 105/20 = 5 (Buffer100). The steps fall at 15, 35, 55, 75 and 95
				// percent.
				int index = 100 * _lineCount / maxLines;
				index = (index + 5) / 20;
				// A count above MaxLines gives an index past the array, e.g. 130 percent gives
				// 135/20 = 6, so it is clamped to the last icon.
				index = System.Math.Min(index, bufferIcons.Length - 1);
				linesPanel.Icon = bufferIcons[index];
			}
		}

		#endregion

		#region PUBLIC METHODS

		/// <summary>
		/// filterPanel is shared with SetSearchStatus, and whichever runs last sets its text and
		/// icon. filter is read only when status is true.
		/// </summary>
		internal void SetFilterStatus(bool status, string filter)
		{
			if(!_view.Exiting)
			{
				if (status)
				{
					filterPanel.Icon = whiteDot;
					// A filter longer than 60 characters is cut to 60 plus an ellipsis, so 75
					// characters show as 63.
					if(filter.Length>60)
					{
						filter = filter.Substring(0, 60) + "...";
					}
					filterPanel.Text = _view.Resources["Filter"] +": "+ filter;
				}
				else
				{
					filterPanel.Icon =  grayDot;
					filterPanel.Text = _view.Resources["No_Filter"].ToString();
				}
			}
		}

		/// <summary>
		/// Unlike the filter, the file name is shown at full length.
		/// </summary>
		internal void SetLogFileStatus(bool status, string logFile)
		{
			if(!_view.Exiting)
			{
				if (status)
				{
					filePanel.Icon = whiteDot;
					filePanel.Text = _view.Resources["LogFile"] +": "+ logFile;
				}
				else
				{
					filePanel.Icon =  grayDot;
					filePanel.Text = _view.Resources["No_LogFile"].ToString();
				}
			}
		}

		internal void SetSearchStatus(string pattern, Point xy)
		{
			if(!_view.Exiting)
			{
				filterPanel.Text = _view.Resources["Search"] +" \""+ pattern +"\"";

                // int.MinValue in X marks that no search has run, so only the pattern is shown,
                // with a gray dot.
                if (xy.X == int.MinValue)
				{
					filterPanel.Icon = grayDot;
				}
				else
				{
					// xy is a column/line pair as built by TranslatePosition, both 1-based, so a
					// real match has both above zero and is printed as (line,column). The (0,0)
					// that TranslatePosition returns for a negative position lands in the no-match
					// branch.
					if(xy.X>0 && xy.Y>0)
					{
						filterPanel.Icon = whiteDot;
						filterPanel.Text = filterPanel.Text +" "+ _view.Resources["Match"] +" ("+ xy.Y +","+ xy.X +")";
					}
					else
					{
						filterPanel.Icon = grayDot;
						filterPanel.Text = filterPanel.Text +" "+ _view.Resources["No_Match"];
					}
				}
			}
		}

		#endregion

		#region PRIVATE VARIABLES

		/// <summary>
		/// Icon for the notification area, exposed through NotifyIcon.
		/// </summary>
		private Icon notifyWhite;
		private Icon greenDot, yellowDot, redDot, grayDot, whiteDot;
		private Icon[] bufferIcons;
		private StatusBarPanel infoPanel;
		private StatusBarPanel linesPanel;
		private StatusBarPanel filePanel;
		private StatusBarPanel filterPanel;
		private StatusBarPanel activePanel;
		private LogView _view;
		/// <summary>
		/// Last values set through the setters; UpdateResourcesCore reads them on the control
		/// thread.
		/// </summary>
		private LStatus _logStatus;
		private int _lineCount;
		private EmptyDelegate _updateResources;

		#endregion
	}
}
