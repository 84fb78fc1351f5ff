/*
 * Shows measured gear points taken from the parent FormMain inside an MDI child form. They appear
 * either as rows in a nine-column list view or as tab-separated text that the user can save to a
 * file. Three toolbar combos drive everything: feature type, flank mode and tooth. Each combo
 * change calls the dispatching Display, which picks the feature object by gearType and featType
 * and passes it to a typed overload. The export button runs the matching Export overload into
 * txtData and writes that text out. The public fields gearType, TeethNum, the two teeth-list
 * strings and topoTeethList are read by the handlers and overloads, so they must be set before the
 * combos change.
 */
namespace RalraNor.Gear
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;

	using RalraNor.Gear.CylinderGear.Lib;
	using RalraNor.Gear.SpiralBevelGear.Lib;

	/// <summary>
	/// Summary description for FormDataViewer.
	/// </summary>
	public class FormDataViewer : System.Windows.Forms.Form
	{
		/// <summary>
		/// Holds the export text. Every Export overload appends to it with +=, so it must be
		/// emptied before a fresh export, as btnTExport_Click does; otherwise earlier output stays
		/// in front of the new output.
		/// </summary>
		public System.Windows.Forms.TextBox		txtData;
		/// <summary>
		/// Columns in order: X, Y, Z, I, J, K, TipDiam, tooth, flank. Each Display row is built as
		/// one comma-joined string and split into exactly these nine sub-items, so the format
		/// strings and the column order must change together.
		/// </summary>
		public System.Windows.Forms.ListView	listViewFeatData;
		public System.Windows.Forms.ColumnHeader colX;
		public System.Windows.Forms.ColumnHeader colY;
		public System.Windows.Forms.ColumnHeader colZ;
		public System.Windows.Forms.ColumnHeader colI;
		public System.Windows.Forms.ColumnHeader colJ;
		public System.Windows.Forms.ColumnHeader colK;
		private System.Windows.Forms.ColumnHeader colTipDiam;
		public System.Windows.Forms.ColumnHeader colToothNo;
		public string strExport = "";
		/// <summary>
		/// Sets the length of the tooth-number array built when the feature combo switches to
		/// profile or helix. It must be at least the number of entries in profileTeethList or
		/// helixTeethList.
		/// </summary>
		public int TeethNum;
		/// <summary>
		/// Comma-separated tooth numbers, for example "3,7,12". Used to fill the tooth combo when
		/// gearType is 0 and the feature index is 1.
		/// </summary>
		public string	profileTeethList;
		/// <summary>
		/// Same comma-separated form as profileTeethList, used when gearType is 0 and the feature
		/// index is 2.
		/// </summary>
		public string	helixTeethList;
		/// <summary>
		/// Entry i is the tooth label of the i-th measured topograph matrix. It is printed in every
		/// topograph row and listed in the tooth combo when gearType is 1, so it needs an entry for
		/// each matrix that gets shown.
		/// </summary>
		public int[]	topoTeethList;
		/// <summary>
		/// Value 0 takes features from formMain.mesCylGear and 1 from formMain.mesBevel. With any
		/// other value the dispatchers do nothing, so the list stays empty and an export saves an
		/// empty file.
		/// </summary>
		public int gearType;
		public System.Windows.Forms.ColumnHeader colFlank;
		private System.Windows.Forms.ToolStripContainer toolStripContainer1;
		private System.Windows.Forms.ToolStrip toolStrip1;
		/// <summary>
		/// Its SelectedIndex is the featType passed to Display and Export. The meaning of each
		/// index depends on gearType, as decoded in Export(int, int, int, int).
		/// </summary>
		public System.Windows.Forms.ToolStripComboBox cboTFeatType;
		/// <summary>
		/// Its SelectedIndex is the flank mode: 0 lists both flanks, while 1 and 2 each list a
		/// single flank. For ToothPoints and CYGPitch, 1 is the left list and 2 the right; for
		/// PointsMatrix, 1 is convex and 2 concave.
		/// </summary>
		public System.Windows.Forms.ToolStripComboBox cboTFlank;
		/// <summary>
		/// Index 0 is the "All" entry the feature handler adds first. Index n stands for the n-th
		/// listed tooth, and the overloads match it against measured set n-1.
		/// </summary>
		public System.Windows.Forms.ToolStripComboBox cboTToothNo;
		private System.Windows.Forms.ToolStripButton btnTExport;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The parent also serves as the data source: every Display and Export casts MdiParent back
		/// to FormMain. The form therefore has to be built through this constructor with a
		/// FormMain.
		/// </summary>
		public FormDataViewer(FormMain main)
		{
			InitializeComponent();
            this.MdiParent = main;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on explicit disposal; base.Dispose runs on
			// both paths.
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDataViewer));
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.listViewFeatData = new System.Windows.Forms.ListView();
            this.colX = new System.Windows.Forms.ColumnHeader();
            this.colY = new System.Windows.Forms.ColumnHeader();
            this.colZ = new System.Windows.Forms.ColumnHeader();
            this.colI = new System.Windows.Forms.ColumnHeader();
            this.colJ = new System.Windows.Forms.ColumnHeader();
            this.colK = new System.Windows.Forms.ColumnHeader();
            this.colTipDiam = new System.Windows.Forms.ColumnHeader();
            this.colToothNo = new System.Windows.Forms.ColumnHeader();
            this.colFlank = new System.Windows.Forms.ColumnHeader();
            this.txtData = new System.Windows.Forms.TextBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.cboTFeatType = new System.Windows.Forms.ToolStripComboBox();
            this.cboTFlank = new System.Windows.Forms.ToolStripComboBox();
            this.cboTToothNo = new System.Windows.Forms.ToolStripComboBox();
            this.btnTExport = new System.Windows.Forms.ToolStripButton();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            resources.ApplyResources(this.toolStripContainer1, "toolStripContainer1");
            // 
            // toolStripContainer1.BottomToolStripPanel
            // 
            resources.ApplyResources(this.toolStripContainer1.BottomToolStripPanel, "toolStripContainer1.BottomToolStripPanel");
            // 
            // toolStripContainer1.ContentPanel
            // 
            resources.ApplyResources(this.toolStripContainer1.ContentPanel, "toolStripContainer1.ContentPanel");
            this.toolStripContainer1.ContentPanel.Controls.Add(this.listViewFeatData);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.txtData);
            // 
            // toolStripContainer1.LeftToolStripPanel
            // 
            resources.ApplyResources(this.toolStripContainer1.LeftToolStripPanel, "toolStripContainer1.LeftToolStripPanel");
            this.toolStripContainer1.Name = "toolStripContainer1";
            // 
            // toolStripContainer1.RightToolStripPanel
            // 
            resources.ApplyResources(this.toolStripContainer1.RightToolStripPanel, "toolStripContainer1.RightToolStripPanel");
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            resources.ApplyResources(this.toolStripContainer1.TopToolStripPanel, "toolStripContainer1.TopToolStripPanel");
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
            // 
            // listViewFeatData
            // 
            resources.ApplyResources(this.listViewFeatData, "listViewFeatData");
            this.listViewFeatData.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colX,
            this.colY,
            this.colZ,
            this.colI,
            this.colJ,
            this.colK,
            this.colTipDiam,
            this.colToothNo,
            this.colFlank});
            this.listViewFeatData.Name = "listViewFeatData";
            this.listViewFeatData.UseCompatibleStateImageBehavior = false;
            this.listViewFeatData.View = System.Windows.Forms.View.Details;
            // 
            // colX
            // 
            resources.ApplyResources(this.colX, "colX");
            // 
            // colY
            // 
            resources.ApplyResources(this.colY, "colY");
            // 
            // colZ
            // 
            resources.ApplyResources(this.colZ, "colZ");
            // 
            // colI
            // 
            resources.ApplyResources(this.colI, "colI");
            // 
            // colJ
            // 
            resources.ApplyResources(this.colJ, "colJ");
            // 
            // colK
            // 
            resources.ApplyResources(this.colK, "colK");
            // 
            // colTipDiam
            // 
            resources.ApplyResources(this.colTipDiam, "colTipDiam");
            // 
            // colToothNo
            // 
            resources.ApplyResources(this.colToothNo, "colToothNo");
            // 
            // colFlank
            // 
            resources.ApplyResources(this.colFlank, "colFlank");
            // 
            // txtData
            // 
            resources.ApplyResources(this.txtData, "txtData");
            this.txtData.Name = "txtData";
            this.txtData.Click += new System.EventHandler(this.txtData_Click);
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cboTFeatType,
            this.cboTFlank,
            this.cboTToothNo,
            this.btnTExport});
            this.toolStrip1.Name = "toolStrip1";
            // 
            // cboTFeatType
            // 
            resources.ApplyResources(this.cboTFeatType, "cboTFeatType");
            this.cboTFeatType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTFeatType.Name = "cboTFeatType";
            this.cboTFeatType.SelectedIndexChanged += new System.EventHandler(this.cboTFeatType_SelectedIndexChanged);
            // 
            // cboTFlank
            // 
            resources.ApplyResources(this.cboTFlank, "cboTFlank");
            this.cboTFlank.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTFlank.Name = "cboTFlank";
            this.cboTFlank.SelectedIndexChanged += new System.EventHandler(this.cboTFlank_SelectedIndexChanged);
            // 
            // cboTToothNo
            // 
            resources.ApplyResources(this.cboTToothNo, "cboTToothNo");
            this.cboTToothNo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTToothNo.Name = "cboTToothNo";
            this.cboTToothNo.SelectedIndexChanged += new System.EventHandler(this.cboTToothNo_SelectedIndexChanged);
            // 
            // btnTExport
            // 
            resources.ApplyResources(this.btnTExport, "btnTExport");
            this.btnTExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnTExport.Name = "btnTExport";
            this.btnTExport.Click += new System.EventHandler(this.btnTExport_Click);
            // 
            // FormDataViewer
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.toolStripContainer1);
            this.Icon = null;
            this.MaximizeBox = false;
            this.Name = "FormDataViewer";
            this.Load += new System.EventHandler(this.FormDataViewer_Load);
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.ContentPanel.PerformLayout();
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

		private void FormDataViewer_Load(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// Builds the export text for the chosen feature. It picks the source object from gearType
		/// and featType and calls the typed Export overload for it. For gearType 0, featType 0 is
		/// pitch, 1 is profile and 2 is helix; for gearType 1, 0 is pitch and 1 is topograph.
		/// Nothing is appended if the object is null or the indexes fit no case.
		/// </summary>
		public void Export(int gearType, int featType, int mode, int toothNo)
		{
			FormMain		formMain = (FormMain)this.MdiParent;

			// A combo with no selection reports -1. Return before the header is appended, so
			// txtData gets nothing.
			if ((mode == -1) || (toothNo == -1))
			{
				return;
			}

			// The feature checks are independent ifs, but since featType has one value, at most
			// one of them runs.
			if (gearType == 0)
			{
				// pitch
				if ((featType == 0) && (formMain.mesCylGear.measFeatures.featPitch != null))
					this.Export(formMain.mesCylGear.measFeatures.featPitch, mode);

				// profile
				if ((featType == 1) && (formMain.mesCylGear.measFeatures.featProfile != null))
					this.Export(formMain.mesCylGear.measFeatures.featProfile, mode, toothNo);

				// helix/lead
				if ((featType == 2) && (formMain.mesCylGear.measFeatures.featHelix != null))
					this.Export(formMain.mesCylGear.measFeatures.featHelix, mode, toothNo);
			}
			else if (gearType == 1)
			{
				// The pitch overloads take no toothNo, so pitch always covers every tooth whatever
				// the tooth combo says.
				if ((featType == 0) && (formMain.mesBevel.measFeatures.featPitch != null))
					this.Export(formMain.mesBevel.measFeatures.featPitch, mode);

				// Only the topograph overload receives toothNo on this path.
				if ((featType == 1) && (formMain.mesBevel.measFeatures.featTopograph != null))
					this.Export(formMain.mesBevel.measFeatures.featTopograph, mode, toothNo);
			}
		}

		/// <summary>
		/// List-view counterpart of Export(int, int, int, int). It uses the same gearType and
		/// featType decoding, but each typed overload clears listViewFeatData and fills it with
		/// rows instead of appending text.
		/// </summary>
		public void Display(int gearType, int featType, int mode, int toothNo)
		{
			FormMain		formMain = (FormMain)this.MdiParent;

			// Same -1 guard. The list keeps whatever the caller left in it; the combo handlers
			// clear it beforehand, so in practice it ends up empty.
			if ((mode == -1) || (toothNo == -1))
			{
				return;
			}

			if (gearType == 0)
			{
				// pitch
				if ((featType == 0) && (formMain.mesCylGear.measFeatures.featPitch != null))
					this.Display(formMain.mesCylGear.measFeatures.featPitch, mode);

				// profile
				if ((featType == 1) && (formMain.mesCylGear.measFeatures.featProfile != null))
					this.Display(formMain.mesCylGear.measFeatures.featProfile, mode, toothNo);

				// helix/lead
				if ((featType == 2) && (formMain.mesCylGear.measFeatures.featHelix != null))
					this.Display(formMain.mesCylGear.measFeatures.featHelix, mode, toothNo);
			}
			else if (gearType == 1)
			{
				// The pitch feature is the reason the tooth combo offers only "All" for featType
				// 0.
				if ((featType == 0) && (formMain.mesBevel.measFeatures.featPitch != null))
					this.Display(formMain.mesBevel.measFeatures.featPitch, mode);

				if ((featType == 1) && (formMain.mesBevel.measFeatures.featTopograph != null))
					this.Display(formMain.mesBevel.measFeatures.featTopograph, mode, toothNo);
			}
		}

		/// <summary>
		/// Appends five header lines, then one line per point index i labelled with tooth i+1. Mode
		/// 0 writes the right point and then the left point for each index, mode 1 only left
		/// points, and mode 2 only right points. Any other mode leaves only the header.
		/// </summary>
		public void Export(CYGPitch pitch, int mode)
		{
			FormMain				formMain = (FormMain)this.MdiParent;
			ArrayList				rPoints, lPoints;
			int						numOfPoints;
			DrarenoBevelPoint			ptTemp;
			string					strTemp = "";

			if (pitch == null)
				return;

			rPoints = pitch.RightPoints;
			lPoints = pitch.LeftPoints;
			// The loop bound comes from the right list alone, yet modes 0 and 1 index the left
			// list with it. So LeftPoints must hold at least as many entries as RightPoints.
			numOfPoints = rPoints.Count;
			ptTemp = null;
			strTemp = "";

			strTemp = "=======================================================================\r\n";
			txtData.Text += strTemp;
			strTemp = "  Pitch measured data\r\n";
			txtData.Text += strTemp;
			strTemp = "-------------------------------------------------------------------\r\n";
			txtData.Text += strTemp;
			// This column caption line matches the field order of every data line below.
			strTemp = " X        Y        Z        I        J        K    TipDiam\tTooth    Flank\r\n";
			txtData.Text += strTemp;
			strTemp = "=======================================================================\r\n";
			txtData.Text += strTemp;

			if (mode == 0)
			{
				for (int i = 0; i < numOfPoints; i ++)
				{
					ptTemp = (DrarenoBevelPoint)rPoints[i];
					// Fields use F4, four decimals, separated by tabs, and each line ends with the
					// flank letter and CRLF. For example, X = 12.3 prints as 12.3000, and the
					// third right point reads "...\t3\tR".
					strTemp = string.Format("{0:F4}\t{1:F4}\t{2:F4}\t{3:F4}\t{4:F4}\t{5:F4}\t{6:F4}\t{7}\tR\r\n",ptTemp.X, ptTemp.Y, ptTemp.Z, ptTemp.I, ptTemp.J, ptTemp.K, ptTemp.TipDiam, i+1);
					txtData.Text += strTemp;

					ptTemp = (DrarenoBevelPoint)lPoints[i];
					strTemp = string.Format("{0:F4}\t{1:F4}\t{2:F4}\t{3:F4}\t{4:F4}\t{5:F4}\t{6:F4}\t{7}\tL\r\n",ptTemp.X, ptTemp.Y, ptTemp.Z, ptTemp.I, ptTemp.J, ptTemp.K, ptTemp.TipDiam, i+1);
					txtData.Text += strTemp;
				}
			}

			if (mode == 1)
			{
				for (int i = 0; i < numOfPoints; i ++)
				{
					ptTemp = (DrarenoBevelPoint)lPoints[i];
					strTemp = string.Format("{0:F4}\t{1:F4}\t{2:F4}\t{3:F4}\t{4:F4}\t{5:F4}\t{6:F4}\t{7}\tL\r\n",ptTemp.X, ptTemp.Y, ptTemp.Z, ptTemp.I, ptTemp.J, ptTemp.K, ptTemp.TipDiam, i+1);
					txtData.Text += strTemp;
				}
			}

			if (mode == 2)
			{
				for (int i = 0; i < numOfPoints; i ++)
				{
					ptTemp = (DrarenoBevelPoint)rPoints[i];
					strTemp = string.Format("{0:F4}\t{1:F4}\t{2:F4}\t{3:F4}\t{4:F4}\t{5:F4}\t{6:F4}\t{7}\tR\r\n",ptTemp.X, ptTemp.Y, ptTemp.Z, ptTemp.I, ptTemp.J, ptTemp.K, ptTemp.TipDiam, i+1);
					txtData.Text += strTemp;
				}
			}
		}

		/// <summary>
		/// Writes one line per measured tooth matrix, using only the [0,0] point of each grid; CV
		/// marks the convex grid and CC the concave one. Mode 0 writes CV then CC for each tooth,
		/// mode 1 only CV, and mode 2 only CC. The tooth label is the matrix's list position plus
		/// one.
		/// </summary>
		public void Export(Pitch pitch, int mode)
		{
			FormMain				formMain = (FormMain)this.MdiParent;
			ArrayList				allData;
			PointsMatrix			matrix;
			DrarenoBevelPoint [,]		convexPoints;
			DrarenoBevelPoint [,]		concavePoints;
			DrarenoBevelPoint			ptTemp;
			string					strTemp = "";

			if (pitch == null)
				return;

			allData = pitch.MeasuredData;
			matrix = null;
			convexPoints = null;
			concavePoints = null;
			ptTemp = null;
			strTemp = "";

			strTemp = "=======================================================================\r\n";
			txtData.Text += strTemp;
			strTemp = "  Pitch measured data\r\n";
			txtData.Text += strTemp;
			strTemp = "-------------------------------------------------------------------\r\n";
			txtData.Text += strTemp;
			strTemp = " X        Y        Z        I        J        K    TipDiam\tTooth    Flank\r\n";
			txtData.Text += strTemp;
			strTemp = "=======================================================================\r\n";
			txtData.Text += strTemp;

			// Each MeasuredData entry is cast to PointsMatrix; any other element type throws
			// InvalidCastException.
			for (int i = 0; i < pitch.MeasuredData.Count; i ++)
			{
				matrix = (PointsMatrix)allData[i];
				convexPoints = matrix.ConvexPoints;
				concavePoints = matrix.ConcavePoints;
				if (mode == 0)
				{
					// Only cell [0,0] is read, so each grid needs at least one row and one column.
					ptTemp = convexPoints[0, 0];
					strTemp = string.Format("{0:F4}\t{1:F4}\t{2:F4}\t{3:F4}\t{4:F4}\t{5:F4}\t{6:F4}\t{7}\tCV\r\n",ptTemp.X, ptTemp.Y, ptTemp.Z, ptTemp.I, ptTemp.J, ptTemp.K, ptTemp.TipDiam, i+1);
					txtData.Text += strTemp;

					ptTemp = concavePoints[0, 0];
					strTemp = string.Format("{0:F4}\t{1:F4}\t{2:F4}\t{3:F4}\t{4:F4}\t{5:F4}\t{6:F4}\t{7}\tCC\r\n",ptTemp.X, ptTemp.Y, ptTemp.Z, ptTemp.I, ptTemp.J, ptTemp.K, ptTemp.TipDiam, i+1);
					txtData.Text += strTemp;
				}

				if (mode == 1)
				{
					ptTemp = convexPoints[0, 0];
					strTemp = string.Format("{0:F4}\t{1:F4}\t{2:F4}\t{3:F4}\t{4:F4}\t{5:F4}\t{6:F4}\t{7}\tCV\r\n",ptTemp.X, ptTemp.Y, ptTemp.Z, ptTemp.I, ptTemp.J, ptTemp.K, ptTemp.TipDiam, i+1);
					txtData.Text += strTemp;
				}

				if (mode == 2)
				{
					ptTemp = concavePoints[0, 0];
					strTemp = string.Format("{0:F4}\t{1:F4}\t{2:F4}\t{3:F4}\t{4:F4}\t{5:F4}\t{6:F4}\t{7}\tCC\r\n",ptTemp.X, ptTemp.Y, ptTemp.Z, ptTemp.I, ptTemp.J, ptTemp.K, ptTemp.TipDiam, i+1);
					txtData.Text += strTemp;
				}
			}
		}

		/// <summary>
		/// Fills the list with the same points and the same mode rules as Export(Pitch, int). Each
		/// point becomes one row of nine comma-split fields, with CV or CC in the flank column.
		/// </summary>
		public void Display(Pitch pitch, int mode)
		{
			FormMain				formMain = (FormMain)this.MdiParent;
			char[]					splitChar = {','};
			string[]				strData;
			ListViewItem			viewItem;
			ArrayList				allData;
			PointsMatrix			matrix;
			DrarenoBevelPoint [,]		convexPoints;
			DrarenoBevelPoint [,]		concavePoints;
			DrarenoBevelPoint			ptTemp;
			string					strTemp = "";

			if (pitch == null)
				return;

			allData = pitch.MeasuredData;
			matrix = null;
			convexPoints = null;
			concavePoints = null;
			ptTemp = null;
			strTemp = "";

			// Clearing here lets repeated calls replace the rows rather than add to them.
			listViewFeatData.Items.Clear();
			for (int i = 0; i < pitch.MeasuredData.Count; i ++)
			{
				matrix = (PointsMatrix)allData[i];
				convexPoints = matrix.ConvexPoints;
				concavePoints = matrix.ConcavePoints;
				if (mode == 0)
				{
					ptTemp = convexPoints[0, 0];
					// Values are comma-joined only so that Split can cut them back into the nine
					// column values for the ListViewItem.
					strTemp = string.Format("{0:F4},{1:F4},{2:F4},{3:F4},{4:F4},{5:F4},{6:F4},{7},CV", ptTemp.X, ptTemp.Y, ptTemp.Z, ptTemp.I, ptTemp.J, ptTemp.K, ptTemp.TipDiam, i+1);
					strData = strTemp.Split(splitChar);
					viewItem = new System.Windows.Forms.ListViewItem(strData);
					listViewFeatData.Items.Add(viewItem);

					ptTemp = concavePoints[0, 0];
					strTemp = string.Format("{0:F4},{1:F4},{2:F4},{3:F4},{4:F4},{5:F4},{6:F4},{7},CC", ptTemp.X, ptTemp.Y, ptTemp.Z, ptTemp.I, ptTemp.J, ptTemp.K, ptTemp.TipDiam, i+1);
					strData = strTemp.Split(splitChar);
					viewItem = new System.Windows.Forms.ListViewItem(strData);
					listViewFeatData.Items.Add(viewItem);
				}

				if (mode == 1)
				{
					ptTemp = convexPoints[0, 0];
					strTemp = string.Format("{0:F4},{1:F4},{2:F4},{3:F4},{4:F4},{5:F4},{6:F4},{7},CV", ptTemp.X, ptTemp.Y, ptTemp.Z, ptTemp.I, ptTemp.J, ptTemp.K, ptTemp.TipDiam, i+1);
					strData = strTemp.Split(splitChar);
					viewItem = new System.Windows.Forms.ListViewItem(strData);
					listViewFeatData.Items.Add(viewItem);
				}

				if (mode == 2)
				{
					ptTemp = concavePoints[0, 0];
					strTemp = string.Format("{0:F4},{1:F4},{2:F4},{3:F4},{4:F4},{5:F4},{6:F4},{7},CC", ptTemp.X, ptTemp.Y, ptTemp.Z, ptTemp.I, ptTemp.J, ptTemp.K, ptTemp.TipDiam, i+1);
					strData = strTemp.Split(splitChar);
					viewItem = new System.Windows.Forms.ListViewItem(strData);
					listViewFeatData.Items.Add(viewItem);
				}
			}
		}

		/// <summary>
		/// Writes every point of each matrix of the picked tooth (every tooth for toothNo 0), walking
		/// rows then columns. In mode 0 the convex grid comes before the concave one.
		/// </summary>
		public void Export(Topograph topo, int mode, int toothNo)
		{
			// The topograph header differs from the pitch header only in its title line; the data
			// lines use the same tab-separated layout.
			FormMain				formMain = (FormMain)this.MdiParent;
			ArrayList				allData;
			PointsMatrix			matrix;
			DrarenoBevelPoint [,]		convexPoints;
			DrarenoBevelPoint [,]		concavePoints;
			DrarenoBevelPoint			ptTemp;
			string					strTemp = "";

			if (topo == null)
				return;

			allData = topo.MeasuredData;
			matrix = null;
			convexPoints = null;
			concavePoints = null;
			ptTemp = null;
			strTemp = "";

			strTemp = "=======================================================================\r\n";
			txtData.Text += strTemp;
			strTemp = "  Topography measured data\r\n";
			txtData.Text += strTemp;
			strTemp = "-----------------------------------------------------------------\r\n";
			txtData.Text += strTemp;
			strTemp = " X        Y        Z        I        J        K    TipDiam\tTooth    Flank\r\n";
			txtData.Text += strTemp;
			strTemp = "=======================================================================\r\n";
			txtData.Text += strTemp;

			for (int i = 0; i < topo.MeasuredData.Count; i ++)
			{
				// toothNo is a combo index, not a tooth number. For example, with topoTeethList
				// {2, 5, 9}, choosing "5" gives index 2, so only i = 1 is written, labelled 5.
				if ((toothNo != 0) && (toothNo != (i + 1)))
					continue;
				matrix = (PointsMatrix)allData[i];
				convexPoints = matrix.ConvexPoints;
				concavePoints = matrix.ConcavePoints;
				int		rows, cols;
				if (mode == 0)
				{
					// Loop bounds come from the matrix's own CV_Rows and CV_Columns rather than
					// the array size, so the convex array must be at least that large.
					rows = matrix.CV_Rows;
					cols = matrix.CV_Columns;
					for (int j = 0; j < rows; j ++)
					{
						for (int k = 0; k < cols; k ++)
						{
							ptTemp = convexPoints[j, k];
							// The label is looked up in topoTeethList by matrix position, not
							// computed as i+1 like the pitch label.
							strTemp = string.Format("{0:F4}\t{1:F4}\t{2:F4}\t{3:F4}\t{4:F4}\t{5:F4}\t{6:F4}\t{7}\tCV\r\n",ptTemp.X, ptTemp.Y, ptTemp.Z, ptTemp.I, ptTemp.J, ptTemp.K, ptTemp.TipDiam, topoTeethList[i]);
							txtData.Text += strTemp;
						}
					}

					// The concave grid has its own row and column counts, which need not match the
					// convex ones.
					rows = matrix.CC_Rows;
					cols = matrix.CC_Columns;
					for (int j = 0; j < rows; j ++)
					{
						for (int k = 0; k < cols; k ++)
						{
							ptTemp = concavePoints[j, k];
							strTemp = string.Format("{0:F4}\t{1:F4}\t{2:F4}\t{3:F4}\t{4:F4}\t{5:F4}\t{6:F4}\t{7}\tCC\r\n",ptTemp.X, ptTemp.Y, ptTemp.Z, ptTemp.I, ptTemp.J, ptTemp.K, ptTemp.TipDiam, topoTeethList[i]);
							txtData.Text += strTemp;
						}
					}
				}

				if (mode == 1)
				{
					rows = matrix.CV_Rows;
					cols = matrix.CV_Columns;
					for (int j = 0; j < rows; j ++)
					{
						for (int k = 0; k < cols; k ++)
						{
							ptTemp = convexPoints[j, k];
							strTemp = string.Format("{0:F4}\t{1:F4}\t{2:F4}\t{3:F4}\t{4:F4}\t{5:F4}\t{6:F4}\t{7}\tCV\r\n",ptTemp.X, ptTemp.Y, ptTemp.Z, ptTemp.I, ptTemp.J, ptTemp.K, ptTemp.TipDiam, topoTeethList[i]);
							txtData.Text += strTemp;
						}
					}
				}

				if (mode == 2)
				{
					rows = matrix.CC_Rows;
					cols = matrix.CC_Columns;
					for (int j = 0; j < rows; j ++)
					{
						for (int k = 0; k < cols; k ++)
						{
							ptTemp = concavePoints[j, k];
							strTemp = string.Format("{0:F4}\t{1:F4}\t{2:F4}\t{3:F4}\t{4:F4}\t{5:F4}\t{6:F4}\t{7}\tCC\r\n",ptTemp.X, ptTemp.Y, ptTemp.Z, ptTemp.I, ptTemp.J, ptTemp.K, ptTemp.TipDiam, topoTeethList[i]);
							txtData.Text += strTemp;
						}
					}
				}
			}
		}

		/// <summary>
		/// Fills the list with the topograph points in the same order and with the same tooth
		/// filter as Export(Topograph, int, int). It walks each grid row by row, and in mode 0
		/// lists convex cells before concave ones.
		/// </summary>
		public void Display(Topograph topo, int mode, int toothNo)
		{
			FormMain				formMain = (FormMain)this.MdiParent;
			char[]					splitChar = {','};
			string[]				strData;
			ListViewItem			viewItem;
			ArrayList				allData;
			PointsMatrix			matrix;
			DrarenoBevelPoint [,]		convexPoints;
			DrarenoBevelPoint [,]		concavePoints;
			DrarenoBevelPoint			ptTemp;
			string					strTemp = "";

			if (topo == null)
				return;

			allData = topo.MeasuredData;
			matrix = null;
			convexPoints = null;
			concavePoints = null;
			ptTemp = null;
			strTemp = "";

			// Items are cleared before filtering, so picking a single tooth leaves only that
			// tooth's rows.
			listViewFeatData.Items.Clear();
			for (int i = 0; i < topo.MeasuredData.Count; i ++)
			{
				// Skipped matrices are never read, so only the matrices kept by the filter need
				// valid grids.
				if ((toothNo != 0) && (toothNo != (i + 1)))
					continue;
				matrix = (PointsMatrix)allData[i];
				convexPoints = matrix.ConvexPoints;
				concavePoints = matrix.ConcavePoints;
				int		rows, cols;
				if (mode == 0)
				{
					rows = matrix.CV_Rows;
					cols = matrix.CV_Columns;
					for (int j = 0; j < rows; j ++)
					{
						for (int k = 0; k < cols; k ++)
						{
							ptTemp = convexPoints[j, k];
							strTemp = string.Format("{0:F4},{1:F4},{2:F4},{3:F4},{4:F4},{5:F4},{6:F4},{7},CV", ptTemp.X, ptTemp.Y, ptTemp.Z, ptTemp.I, ptTemp.J, ptTemp.K, ptTemp.TipDiam, topoTeethList[i]);
							strData = strTemp.Split(splitChar);
							viewItem = new System.Windows.Forms.ListViewItem(strData);
							listViewFeatData.Items.Add(viewItem);
						}
					}

					rows = matrix.CC_Rows;
					cols = matrix.CC_Columns;
					for (int j = 0; j < rows; j ++)
					{
						for (int k = 0; k < cols; k ++)
						{
							ptTemp = concavePoints[j, k];
							strTemp = string.Format("{0:F4},{1:F4},{2:F4},{3:F4},{4:F4},{5:F4},{6:F4},{7},CC", ptTemp.X, ptTemp.Y, ptTemp.Z, ptTemp.I, ptTemp.J, ptTemp.K, ptTemp.TipDiam, topoTeethList[i]);
							strData = strTemp.Split(splitChar);
							viewItem = new System.Windows.Forms.ListViewItem(strData);
							listViewFeatData.Items.Add(viewItem);
						}
					}
				}

				if (mode == 1)
				{
					rows = matrix.CV_Rows;
					cols = matrix.CV_Columns;
					for (int j = 0; j < rows; j ++)
					{
						for (int k = 0; k < cols; k ++)
						{
							ptTemp = convexPoints[j, k];
							strTemp = string.Format("{0:F4},{1:F4},{2:F4},{3:F4},{4:F4},{5:F4},{6:F4},{7},CV", ptTemp.X, ptTemp.Y, ptTemp.Z, ptTemp.I, ptTemp.J, ptTemp.K, ptTemp.TipDiam, topoTeethList[i]);
							strData = strTemp.Split(splitChar);
							viewItem = new System.Windows.Forms.ListViewItem(strData);
							listViewFeatData.Items.Add(viewItem);
						}
					}
				}

				if (mode == 2)
				{
					rows = matrix.CC_Rows;
					cols = matrix.CC_Columns;
					for (int j = 0; j < rows; j ++)
					{
						for (int k = 0; k < cols; k ++)
						{
							ptTemp = concavePoints[j, k];
							strTemp = string.Format("{0:F4},{1:F4},{2:F4},{3:F4},{4:F4},{5:F4},{6:F4},{7},CC", ptTemp.X, ptTemp.Y, ptTemp.Z, ptTemp.I, ptTemp.J, ptTemp.K, ptTemp.TipDiam, topoTeethList[i]);
							strData = strTemp.Split(splitChar);
							viewItem = new System.Windows.Forms.ListViewItem(strData);
							listViewFeatData.Items.Add(viewItem);
						}
					}
				}
			}
		}

		/// <summary>
		/// Fills the list with the same rows and the same mode rules as Export(CYGPitch, int): mode
		/// 0 puts the right point then the left point for each index, mode 1 left only, mode 2
		/// right only. The label is the point index plus one.
		/// </summary>
		public void Display(CYGPitch pitch, int mode)
		{
			FormMain				formMain = (FormMain)this.MdiParent;
			char[]					splitChar = {','};
			string[]				strData;
			ListViewItem			viewItem;
			ArrayList				rPoints, lPoints;
			int						numOfPoints;
			DrarenoBevelPoint			ptTemp;
			string					strTemp = "";

			if (pitch == null)
				return;

			rPoints = pitch.RightPoints;
			lPoints = pitch.LeftPoints;
			// As in the export, the left list is read with the right list's count, so it must be
			// at least as long.
			numOfPoints = rPoints.Count;
			ptTemp = null;
			strTemp = "";

			listViewFeatData.Items.Clear();

			if (mode == 0)
			{
				for (int i = 0; i < numOfPoints; i ++)
				{
					ptTemp = (DrarenoBevelPoint)rPoints[i];
					strTemp = string.Format("{0:F4},{1:F4},{2:F4},{3:F4},{4:F4},{5:F4},{6:F4},{7},R", ptTemp.X, ptTemp.Y, ptTemp.Z, ptTemp.I, ptTemp.J, ptTemp.K, ptTemp.TipDiam, i+1);
					strData = strTemp.Split(splitChar);
					viewItem = new System.Windows.Forms.ListViewItem(strData);
					listViewFeatData.Items.Add(viewItem);

					ptTemp = (DrarenoBevelPoint)lPoints[i];
					strTemp = string.Format("{0:F4},{1:F4},{2:F4},{3:F4},{4:F4},{5:F4},{6:F4},{7},L", ptTemp.X, ptTemp.Y, ptTemp.Z, ptTemp.I, ptTemp.J, ptTemp.K, ptTemp.TipDiam, i+1);
					strData = strTemp.Split(splitChar);
					viewItem = new System.Windows.Forms.ListViewItem(strData);
					listViewFeatData.Items.Add(viewItem);
				}
			}

			if (mode == 1)
			{
				for (int i = 0; i < numOfPoints; i ++)
				{
					ptTemp = (DrarenoBevelPoint)lPoints[i];
					strTemp = string.Format("{0:F4},{1:F4},{2:F4},{3:F4},{4:F4},{5:F4},{6:F4},{7},L", ptTemp.X, ptTemp.Y, ptTemp.Z, ptTemp.I, ptTemp.J, ptTemp.K, ptTemp.TipDiam, i+1);
					strData = strTemp.Split(splitChar);
					viewItem = new System.Windows.Forms.ListViewItem(strData);
					listViewFeatData.Items.Add(viewItem);
				}
			}

			if (mode == 2)
			{
				for (int i = 0; i < numOfPoints; i ++)
				{
					ptTemp = (DrarenoBevelPoint)rPoints[i];
					strTemp = string.Format("{0:F4},{1:F4},{2:F4},{3:F4},{4:F4},{5:F4},{6:F4},{7},R", ptTemp.X, ptTemp.Y, ptTemp.Z, ptTemp.I, ptTemp.J, ptTemp.K, ptTemp.TipDiam, i+1);
					strData = strTemp.Split(splitChar);
					viewItem = new System.Windows.Forms.ListViewItem(strData);
					listViewFeatData.Items.Add(viewItem);
				}
			}
		}

		/// <summary>
		/// Counts the entries of a comma-separated list by splitting it. For example, "3,7,12"
		/// gives 3. An empty string gives 1, because Split returns one empty element, and a
		/// trailing comma adds an empty entry.
		/// </summary>
		private int GetToothNumberFromList(string str)
		{
			char[] splitChar = {','};
			string [] strData = str.Split(splitChar);

			return strData.Length;
		}

		/// <summary>
		/// Returns the entry at position index as an int, after trimming surrounding spaces. For
		/// example, "3, 7,12" with index 1 gives 7. Text that is not a whole number makes
		/// Convert.ToInt32 throw FormatException, and an index past the last entry throws
		/// IndexOutOfRangeException.
		/// </summary>
		private int GetToothNoFromString(string str, int index)
		{
			char[]		splitChar = {','};
			string[]	strData;
			string		strTemp;
			int			number;

			strData = str.Split(splitChar);
			strTemp = strData[index];
			strTemp = strTemp.Trim();
			number = Convert.ToInt32(strTemp);

			return number;
		}

		/// <summary>
		/// Appends profile points for the chosen teeth. MeasuredData holds one ToothPoints per
		/// measured tooth, and entry i is labelled with the i-th number in profile.TeethList. Mode
		/// 0 writes all right points and then all left points of each tooth, mode 1 only left
		/// points, and mode 2 only right points.
		/// </summary>
		public void Export(CYGProfile profile, int mode, int toothNo)
		{
			FormMain				formMain = (FormMain)this.MdiParent;
			ArrayList				allData;
			ArrayList				rPoints, lPoints;
			int						numOfPoints;
			int						numOfProfiles;
			ToothPoints				profilePoints;
			DrarenoBevelPoint			ptTemp;
			string					strTemp = "";

			if (profile == null)
				return;

			// toothNos has one slot per gear tooth (ToothNum). The list is parsed with the
			// FormCYGParamsDef helpers, so TeethList may not hold more entries than ToothNum.
			int[]					toothNos = new int[formMain.cylinderGear.BasicParams.ToothNum];
			string					strListTemp = profile.TeethList;
			int						toothNumber = FormCYGParamsDef.GetToothNumberFromList(strListTemp);
			for (int i = 0; i < toothNumber; i ++)
			{
				toothNos[i] = FormCYGParamsDef.GetToothNoFromString(strListTemp, i);
			}

			allData = profile.MeasuredData;
			rPoints = null;
			lPoints = null;
			numOfPoints = 0;
			// One pass per measured tooth; the number of parsed labels must cover this count,
			// because toothNos[i] is read for each tooth that gets written.
			numOfProfiles = allData.Count;
			profilePoints = null;
			ptTemp = null;
			strTemp = "";

			strTemp = "=======================================================================\r\n";
			txtData.Text += strTemp;
			strTemp = "  Profile measured data\r\n";
			txtData.Text += strTemp;
			strTemp = "------------------------------------------------------------------\r\n";
			txtData.Text += strTemp;
			strTemp = " X        Y        Z        I        J        K    TipDiam\tTooth    Flank\r\n";
			txtData.Text += strTemp;
			strTemp = "=======================================================================\r\n";
			txtData.Text += strTemp;

			for (int i = 0; i < numOfProfiles; i ++)
			{
				profilePoints = (ToothPoints)allData[i];
				rPoints = profilePoints.RightPoints;
				lPoints = profilePoints.LeftPoints;

				// For example, with TeethList "1, 10, 20", choosing "10" in the combo gives index
				// 2, so only i = 1 is written, labelled 10.
				if ((toothNo == 0) || (toothNo == (i + 1)))
				{
					if (mode == 0)
					{
						// Right and left counts are read separately, so the two flanks of one
						// tooth may hold different numbers of points.
						numOfPoints = rPoints.Count;
						for (int j = 0; j < numOfPoints; j ++)
						{
							ptTemp = (DrarenoBevelPoint)rPoints[j];
							strTemp = string.Format("{0:F4}\t{1:F4}\t{2:F4}\t{3:F4}\t{4:F4}\t{5:F4}\t{6:F4}\t{7}\tR\r\n",ptTemp.X, ptTemp.Y, ptTemp.Z, ptTemp.I, ptTemp.J, ptTemp.K, ptTemp.TipDiam, toothNos[i]);
							txtData.Text += strTemp;
						}

						numOfPoints = lPoints.Count;
						for (int j = 0; j < numOfPoints; j ++)
						{
							ptTemp = (DrarenoBevelPoint)lPoints[j];
							strTemp = string.Format("{0:F4}\t{1:F4}\t{2:F4}\t{3:F4}\t{4:F4}\t{5:F4}\t{6:F4}\t{7}\tL\r\n",ptTemp.X, ptTemp.Y, ptTemp.Z, ptTemp.I, ptTemp.J, ptTemp.K, ptTemp.TipDiam, toothNos[i]);
							txtData.Text += strTemp;
						}
					}

					if (mode == 1)
					{
						numOfPoints = lPoints.Count;
						for (int j = 0; j < numOfPoints; j ++)
						{
							ptTemp = (DrarenoBevelPoint)lPoints[j];
							strTemp = string.Format("{0:F4}\t{1:F4}\t{2:F4}\t{3:F4}\t{4:F4}\t{5:F4}\t{6:F4}\t{7}\tL\r\n",ptTemp.X, ptTemp.Y, ptTemp.Z, ptTemp.I, ptTemp.J, ptTemp.K, ptTemp.TipDiam, toothNos[i]);
							txtData.Text += strTemp;
						}
					}

					if (mode == 2)
					{
						numOfPoints = rPoints.Count;
						for (int j = 0; j < numOfPoints; j ++)
						{
							ptTemp = (DrarenoBevelPoint)rPoints[j];
							strTemp = string.Format("{0:F4}\t{1:F4}\t{2:F4}\t{3:F4}\t{4:F4}\t{5:F4}\t{6:F4}\t{7}\tR\r\n",ptTemp.X, ptTemp.Y, ptTemp.Z, ptTemp.I, ptTemp.J, ptTemp.K, ptTemp.TipDiam, toothNos[i]);
							txtData.Text += strTemp;
						}
					}
				}
			}
		}

		/// <summary>
		/// Fills the list with the same per-tooth profile rows as Export(CYGProfile, int, int).
		/// Rows carry the tooth number parsed from profile.TeethList, and the flank column holds R
		/// or L.
		/// </summary>
		public void Display(CYGProfile profile, int mode, int toothNo)
		{
			FormMain				formMain = (FormMain)this.MdiParent;
			char[]					splitChar = {','};
			string[]				strData;
			ListViewItem			viewItem;
			ArrayList				allData;
			ArrayList				rPoints, lPoints;
			int						numOfPoints;
			int						numOfProfiles;
			ToothPoints				profilePoints;
			DrarenoBevelPoint			ptTemp;
			string					strTemp = "";

			if (profile == null)
				return;

			// Same label parsing as the export: the parsed TeethList entries must fit in ToothNum
			// slots.
			int[]					toothNos = new int[formMain.cylinderGear.BasicParams.ToothNum];
			string					strListTemp = profile.TeethList;
			int						toothNumber = FormCYGParamsDef.GetToothNumberFromList(strListTemp);

			for (int i = 0; i < toothNumber; i ++)
			{
				toothNos[i] = FormCYGParamsDef.GetToothNoFromString(strListTemp, i);
			}

			allData = profile.MeasuredData;
			rPoints = null;
			lPoints = null;
			numOfPoints = 0;
			numOfProfiles = allData.Count;
			profilePoints = null;
			ptTemp = null;
			strTemp = "";

			// Cleared once before the loop, so the list holds only the teeth kept by the filter.
			listViewFeatData.Items.Clear();
			for (int i = 0; i < numOfProfiles; i ++)
			{
				profilePoints = (ToothPoints)allData[i];
				rPoints = profilePoints.RightPoints;
				lPoints = profilePoints.LeftPoints;

				if ((toothNo == 0) || (toothNo == (i + 1)))
				{
					if (mode == 0)
					{
						numOfPoints = rPoints.Count;
						for (int j = 0; j < numOfPoints; j ++)
						{
							ptTemp = (DrarenoBevelPoint)rPoints[j];
							strTemp = string.Format("{0:F4},{1:F4},{2:F4},{3:F4},{4:F4},{5:F4},{6:F4},{7},R", ptTemp.X, ptTemp.Y, ptTemp.Z, ptTemp.I, ptTemp.J, ptTemp.K, ptTemp.TipDiam, toothNos[i]);
							strData = strTemp.Split(splitChar);
							viewItem = new System.Windows.Forms.ListViewItem(strData);
							listViewFeatData.Items.Add(viewItem);
						}

						numOfPoints = lPoints.Count;
						for (int j = 0; j < numOfPoints; j ++)
						{
							ptTemp = (DrarenoBevelPoint)lPoints[j];
							strTemp = string.Format("{0:F4},{1:F4},{2:F4},{3:F4},{4:F4},{5:F4},{6:F4},{7},L", ptTemp.X, ptTemp.Y, ptTemp.Z, ptTemp.I, ptTemp.J, ptTemp.K, ptTemp.TipDiam, toothNos[i]);
							strData = strTemp.Split(splitChar);
							viewItem = new System.Windows.Forms.ListViewItem(strData);
							listViewFeatData.Items.Add(viewItem);
						}
					}

					if (mode == 1)
					{
						numOfPoints = lPoints.Count;
						for (int j = 0; j < numOfPoints; j ++)
						{
							ptTemp = (DrarenoBevelPoint)lPoints[j];
							strTemp = string.Format("{0:F4},{1:F4},{2:F4},{3:F4},{4:F4},{5:F4},{6:F4},{7},L", ptTemp.X, ptTemp.Y, ptTemp.Z, ptTemp.I, ptTemp.J, ptTemp.K, ptTemp.TipDiam, toothNos[i]);
							strData = strTemp.Split(splitChar);
							viewItem = new System.Windows.Forms.ListViewItem(strData);
							listViewFeatData.Items.Add(viewItem);
						}
					}

					if (mode == 2)
					{
						numOfPoints = rPoints.Count;
						for (int j = 0; j < numOfPoints; j ++)
						{
							ptTemp = (DrarenoBevelPoint)rPoints[j];
							strTemp = string.Format("{0:F4},{1:F4},{2:F4},{3:F4},{4:F4},{5:F4},{6:F4},{7},R", ptTemp.X, ptTemp.Y, ptTemp.Z, ptTemp.I, ptTemp.J, ptTemp.K, ptTemp.TipDiam, toothNos[i]);
							strData = strTemp.Split(splitChar);
							viewItem = new System.Windows.Forms.ListViewItem(strData);
							listViewFeatData.Items.Add(viewItem);
						}
					}
				}
			}
		}

		/// <summary>
		/// Same walk as Export(CYGProfile, int, int), but over helix.MeasuredData with labels from
		/// helix.TeethList and a Helix/Lead title. Mode 0 writes right points then left points per
		/// tooth; mode 1 is left only, mode 2 right only.
		/// </summary>
		public void Export(CYGHelix helix, int mode, int toothNo)
		{
			FormMain				formMain = (FormMain)this.MdiParent;
			ArrayList				allData;
			ArrayList				rPoints, lPoints;
			int						numOfPoints;
			int						numOfProfiles;
			ToothPoints				profilePoints;
			DrarenoBevelPoint			ptTemp;
			string					strTemp = "";

			if (helix == null)
				return;

			// The labels again come from the FormCYGParamsDef parsers, sized by the gear's
			// ToothNum.
			int[]					toothNos = new int[formMain.cylinderGear.BasicParams.ToothNum];
			string					strListTemp = helix.TeethList;
			int						toothNumber = FormCYGParamsDef.GetToothNumberFromList(strListTemp);
			for (int i = 0; i < toothNumber; i ++)
			{
				toothNos[i] = FormCYGParamsDef.GetToothNoFromString(strListTemp, i);
			}

			allData = helix.MeasuredData;
			rPoints = null;
			lPoints = null;
			numOfPoints = 0;
			numOfProfiles = allData.Count;	
			profilePoints = null;
			ptTemp = null;
			strTemp = "";

			strTemp = "=======================================================================\r\n";
			txtData.Text += strTemp;
			strTemp = "  Helix/Lead measured data\r\n";
			txtData.Text += strTemp;
			strTemp = "---------------------------------------------------------------------\r\n";
			txtData.Text += strTemp;
			strTemp = " X        Y        Z        I        J        K    TipDiam\tTooth    Flank\r\n";
			txtData.Text += strTemp;
			strTemp = "=======================================================================\r\n";
			txtData.Text += strTemp;

			for (int i = 0; i < numOfProfiles; i ++)
			{
				profilePoints = (ToothPoints)allData[i];
				rPoints = profilePoints.RightPoints;
				lPoints = profilePoints.LeftPoints;

				// Tooth index 0 keeps every measured tooth; index n keeps only measured set n-1.
				if ((toothNo == 0) || (toothNo == (i + 1)))
				{
					if (mode == 0)
					{
						numOfPoints = rPoints.Count;
						for (int j = 0; j < numOfPoints; j ++)
						{
							ptTemp = (DrarenoBevelPoint)rPoints[j];
							strTemp = string.Format("{0:F4}\t{1:F4}\t{2:F4}\t{3:F4}\t{4:F4}\t{5:F4}\t{6:F4}\t{7}\tR\r\n",ptTemp.X, ptTemp.Y, ptTemp.Z, ptTemp.I, ptTemp.J, ptTemp.K, ptTemp.TipDiam, toothNos[i]);
							txtData.Text += strTemp;
						}

						numOfPoints = lPoints.Count;
						for (int j = 0; j < numOfPoints; j ++)
						{
							ptTemp = (DrarenoBevelPoint)lPoints[j];
							strTemp = string.Format("{0:F4}\t{1:F4}\t{2:F4}\t{3:F4}\t{4:F4}\t{5:F4}\t{6:F4}\t{7}\tL\r\n",ptTemp.X, ptTemp.Y, ptTemp.Z, ptTemp.I, ptTemp.J, ptTemp.K, ptTemp.TipDiam, toothNos[i]);
							txtData.Text += strTemp;
						}
					}

					if (mode == 1)
					{
						numOfPoints = lPoints.Count;
						for (int j = 0; j < numOfPoints; j ++)
						{
							ptTemp = (DrarenoBevelPoint)lPoints[j];
							strTemp = string.Format("{0:F4}\t{1:F4}\t{2:F4}\t{3:F4}\t{4:F4}\t{5:F4}\t{6:F4}\t{7}\tL\r\n",ptTemp.X, ptTemp.Y, ptTemp.Z, ptTemp.I, ptTemp.J, ptTemp.K, ptTemp.TipDiam, toothNos[i]);
							txtData.Text += strTemp;
						}
					}

					if (mode == 2)
					{
						numOfPoints = rPoints.Count;
						for (int j = 0; j < numOfPoints; j ++)
						{
							ptTemp = (DrarenoBevelPoint)rPoints[j];
							strTemp = string.Format("{0:F4}\t{1:F4}\t{2:F4}\t{3:F4}\t{4:F4}\t{5:F4}\t{6:F4}\t{7}\tR\r\n",ptTemp.X, ptTemp.Y, ptTemp.Z, ptTemp.I, ptTemp.J, ptTemp.K, ptTemp.TipDiam, toothNos[i]);
							txtData.Text += strTemp;
						}
					}
				}
			}
		}

		/// <summary>
		/// Fills the list with the helix rows, using the same tooth filter and flank order as
		/// Export(CYGHelix, int, int).
		/// </summary>
		public void Display(CYGHelix helix, int mode, int toothNo)
		{
			FormMain				formMain = (FormMain)this.MdiParent;
			char[]					splitChar = {','};
			string[]				strData;
			ListViewItem			viewItem;
			ArrayList				allData;
			ArrayList				rPoints, lPoints;
			int						numOfPoints;
			int						numOfProfiles;
			ToothPoints				profilePoints;
			DrarenoBevelPoint			ptTemp;
			string					strTemp = "";

			if (helix == null)
				return;

			int[]					toothNos = new int[formMain.cylinderGear.BasicParams.ToothNum];
			string					strListTemp = helix.TeethList;
			int						toothNumber = FormCYGParamsDef.GetToothNumberFromList(strListTemp);
			for (int i = 0; i < toothNumber; i ++)
			{
				toothNos[i] = FormCYGParamsDef.GetToothNoFromString(strListTemp, i);
			}

			allData = helix.MeasuredData;
			rPoints = null;
			lPoints = null;
			numOfPoints = 0;
			numOfProfiles = allData.Count;
			profilePoints = null;
			ptTemp = null;
			strTemp = "";

			// The list is cleared before the loop, so every call shows only the rows for the
			// current selection.
			listViewFeatData.Items.Clear();
			for (int i = 0; i < numOfProfiles; i ++)
			{
				profilePoints = (ToothPoints)allData[i];
				rPoints = profilePoints.RightPoints;
				lPoints = profilePoints.LeftPoints;

				if ((toothNo == 0) || (toothNo == (i + 1)))
				{
					if (mode == 0)
					{
						numOfPoints = rPoints.Count;
						for (int j = 0; j < numOfPoints; j ++)
						{
							ptTemp = (DrarenoBevelPoint)rPoints[j];
							strTemp = string.Format("{0:F4},{1:F4},{2:F4},{3:F4},{4:F4},{5:F4},{6:F4},{7},R", ptTemp.X, ptTemp.Y, ptTemp.Z, ptTemp.I, ptTemp.J, ptTemp.K, ptTemp.TipDiam, toothNos[i]);
							strData = strTemp.Split(splitChar);
							viewItem = new System.Windows.Forms.ListViewItem(strData);
							listViewFeatData.Items.Add(viewItem);
						}

						numOfPoints = lPoints.Count;
						for (int j = 0; j < numOfPoints; j ++)
						{
							ptTemp = (DrarenoBevelPoint)lPoints[j];
							strTemp = string.Format("{0:F4},{1:F4},{2:F4},{3:F4},{4:F4},{5:F4},{6:F4},{7},L", ptTemp.X, ptTemp.Y, ptTemp.Z, ptTemp.I, ptTemp.J, ptTemp.K, ptTemp.TipDiam, toothNos[i]);
							strData = strTemp.Split(splitChar);
							viewItem = new System.Windows.Forms.ListViewItem(strData);
							listViewFeatData.Items.Add(viewItem);
						}
					}

					if (mode == 1)
					{
						numOfPoints = lPoints.Count;
						for (int j = 0; j < numOfPoints; j ++)
						{
							ptTemp = (DrarenoBevelPoint)lPoints[j];
							strTemp = string.Format("{0:F4},{1:F4},{2:F4},{3:F4},{4:F4},{5:F4},{6:F4},{7},L", ptTemp.X, ptTemp.Y, ptTemp.Z, ptTemp.I, ptTemp.J, ptTemp.K, ptTemp.TipDiam, toothNos[i]);
							strData = strTemp.Split(splitChar);
							viewItem = new System.Windows.Forms.ListViewItem(strData);
							listViewFeatData.Items.Add(viewItem);
						}
					}

					if (mode == 2)
					{
						numOfPoints = rPoints.Count;
						for (int j = 0; j < numOfPoints; j ++)
						{
							ptTemp = (DrarenoBevelPoint)rPoints[j];
							strTemp = string.Format("{0:F4},{1:F4},{2:F4},{3:F4},{4:F4},{5:F4},{6:F4},{7},R", ptTemp.X, ptTemp.Y, ptTemp.Z, ptTemp.I, ptTemp.J, ptTemp.K, ptTemp.TipDiam, toothNos[i]);
							strData = strTemp.Split(splitChar);
							viewItem = new System.Windows.Forms.ListViewItem(strData);
							listViewFeatData.Items.Add(viewItem);
						}
					}
				}
			}
		}

		#region Event functions
		private void txtData_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Rebuilds the export text from the current combo selections once the user picks a file,
		/// then saves txtData's contents there. Cancelling the dialog changes nothing.
		/// </summary>
		private void btnTExport_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.SaveFileDialog saveFileDlg = new System.Windows.Forms.SaveFileDialog();
			saveFileDlg.Filter = "Text File(*.txt)|*.txt";
			if (saveFileDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				int			featType = this.cboTFeatType.SelectedIndex;
				int			flank = this.cboTFlank.SelectedIndex;
				int			toothNo = this.cboTToothNo.SelectedIndex;
				// Export only appends, so txtData is emptied first; otherwise text left from an
				// earlier export would be saved too.
				this.txtData.Text = "";
				this.Export(gearType, featType, flank, toothNo);
				string	str = this.txtData.Text;
				// StreamWriter creates the file or overwrites an existing one, and Close flushes
				// the text to disk.
				System.IO.StreamWriter streamW = new System.IO.StreamWriter(saveFileDlg.FileName);
				streamW.Write(str);
				streamW.Close();
			}
		}

		/// <summary>
		/// Redraws the view for the new feature, then rebuilds the tooth combo to match it. Pitch
		/// gets only "All", while profile, helix and topograph get "All" plus one entry per listed
		/// tooth, in list order. The redraw runs before the rebuild, so it still uses the previous
		/// tooth index; setting the rebuilt combo's SelectedIndex to 0 then raises
		/// cboTToothNo_SelectedIndexChanged, which redraws with "All".
		/// </summary>
		private void cboTFeatType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int featType = cboTFeatType.SelectedIndex;
			int flank = cboTFlank.SelectedIndex;
			int toothNo = cboTToothNo.SelectedIndex;

			this.listViewFeatData.Items.Clear();
			this.Display(gearType, featType, flank, toothNo);

			if (gearType == 0)
			{
				switch (this.cboTFeatType.SelectedIndex)
				{
					case 0:
						this.cboTToothNo.Items.Clear();
						this.cboTToothNo.Items.Add("All");
						this.cboTToothNo.SelectedIndex = 0;
						break;
					case 1:
						// Profile labels are parsed from profileTeethList into an array of
						// TeethNum slots, which must be at least the number of entries in the
						// list.
						int[] toothNos = new int[TeethNum];
						string strTemp = profileTeethList;
						int number = FormCYGParamsDef.GetToothNumberFromList(strTemp);
						for (int i = 0; i < number; i ++)
						{
							toothNos[i] = FormCYGParamsDef.GetToothNoFromString(strTemp, i);
						}
						this.cboTToothNo.Items.Clear();
						this.cboTToothNo.Items.Add("All");
						// Adding the teeth in list order makes combo index n match measured set
						// n-1, which is what the overloads' toothNo == i + 1 test expects.
						for (int i = 0; i < number; i ++)	
							this.cboTToothNo.Items.Add(toothNos[i].ToString());
						this.cboTToothNo.SelectedIndex = 0;
						break;
					case 2:
						// Helix labels are read from helixTeethList in the same way.
						toothNos = new int[TeethNum];
						strTemp = helixTeethList;
						number = FormCYGParamsDef.GetToothNumberFromList(strTemp);
						for (int i = 0; i < number; i ++)
						{
							toothNos[i] = FormCYGParamsDef.GetToothNoFromString(strTemp, i);
						}
						this.cboTToothNo.Items.Clear();
						this.cboTToothNo.Items.Add("All");
						for (int i = 0; i < number; i ++)
							this.cboTToothNo.Items.Add(toothNos[i].ToString());
						this.cboTToothNo.SelectedIndex = 0;
						break;
				}
			}
			else if (gearType == 1)
			{
				switch (this.cboTFeatType.SelectedIndex)
				{
					case 0:
						this.cboTToothNo.Items.Clear();
						this.cboTToothNo.Items.Add("All");
						this.cboTToothNo.SelectedIndex = 0;
						break;
					case 1:
						int number;
						// The topograph combo lists topoTeethList directly, so its order must
						// match the order of the measured matrices.
						int[] toothNos = topoTeethList;
						number = toothNos.Length;
						this.cboTToothNo.Items.Clear();
						this.cboTToothNo.Items.Add("All");
						for (int i = 0; i < number; i ++)	
							this.cboTToothNo.Items.Add(toothNos[i].ToString());
						this.cboTToothNo.SelectedIndex = 0;
						break;
				}
			}
		}

		/// <summary>
		/// Redraws with the new flank mode while keeping the current feature and tooth.
		/// </summary>
		private void cboTFlank_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int featType = cboTFeatType.SelectedIndex;
			int flank = cboTFlank.SelectedIndex;
			int toothNo = cboTToothNo.SelectedIndex;

			this.listViewFeatData.Items.Clear();
			this.Display(gearType, featType, flank, toothNo);
		}

		/// <summary>
		/// Redraws for the chosen tooth. Index 0, "All", shows every measured tooth of the feature.
		/// </summary>
		private void cboTToothNo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int featType = cboTFeatType.SelectedIndex;
			int flank = cboTFlank.SelectedIndex;
			int toothNo = cboTToothNo.SelectedIndex;

			this.listViewFeatData.Items.Clear();
			this.Display(gearType, featType, flank, toothNo);
		}
		#endregion
	}
}
