/*
 * Runs the evaluation step for a cylindrical gear measurement and passes its results to the report
 * server. It can open the tip/root parameter dialog filled from the main window's measured
 * features. It can copy this form's evaluation parameters back to the main window, clamp them and
 * run the evaluations. It can also evaluate straight from the main window's stored features.
 * Before any evaluation, both evaluation paths create and initialize the report server on the MDI
 * parent, and two FormMain flags keep this from happening twice. Profile and helix teeth are
 * evaluated in pages of four, and the page state goes into fields just before each EvalProfile or
 * EvalHelix call instead of being passed as arguments.
 */
using System;
using System.Windows.Forms;

namespace RalraNor.Gear
{
	public partial class FormCYGEval : System.Windows.Forms.Form
	{
		private void btnTiprootParams_Click(object sender, System.EventArgs e)
		{
			// The MDI parent must be a FormMain, since every handler here casts it directly.
			FormMain main=(FormMain)this.MdiParent;
			// The open dialog is reused only when the flag is set and an instance exists;
			// otherwise a new one is built with this form as its argument.
			if(main.isModifyDlgOpened && main.frmCYGParams!=null)
				main.frmCYGParams.Show();
			else
				main.frmCYGParams=new FormCYGParamsDef(this);
			main.isModifyDlgOpened=true;

			FormCYGParamsDef	nfrm=main.frmCYGParams;
			nfrm.nCallingDlg=2;
			// Removing all tabs and adding back only the tip/root page limits the dialog to that
			// page.
			nfrm.tabCtrlGearDef.TabPages.Clear();
			nfrm.tabCtrlGearDef.TabPages.Add(nfrm.tabPageTipRoot);
			// Measure-now is forced on and locked so that it cannot be switched off from this
			// path.
			nfrm.chkCYGTipRootMeasureNow.Checked=true;
			nfrm.chkCYGTipRootMeasureNow.Enabled=false;
			nfrm.numTipTeethNo.Value=main.mesCylGear.measFeatures.featTipRoot.TipTeethNumber;
			nfrm.txtTipTeethNo.Text=main.mesCylGear.measFeatures.featTipRoot.TipTeethList;
			nfrm.txtCYGTipDiam.Text=main.mesCylGear.measFeatures.featTipRoot.TipDiamCircle.ToString();
			nfrm.txtCYGTipZCoord.Text=main.mesCylGear.measFeatures.featTipRoot.TipMeasZCoord.ToString();
			nfrm.txtCYGTipUpperTol.Text=main.mesCylGear.measFeatures.featTipRoot.TipUpperTol.ToString();
			nfrm.txtCYGTipLowerTol.Text=main.mesCylGear.measFeatures.featTipRoot.TipLowerTol.ToString();
			nfrm.numRootTeethNo.Value=main.mesCylGear.measFeatures.featTipRoot.RootTeethNumber;
			nfrm.txtRootTeethNo.Text=main.mesCylGear.measFeatures.featTipRoot.RootTeethList;
			nfrm.txtCYGRootDiam.Text=main.mesCylGear.measFeatures.featTipRoot.RootDiamCircle.ToString();
			nfrm.txtCYGRootZCoord.Text=main.mesCylGear.measFeatures.featTipRoot.RootMeasZCoord.ToString();
			nfrm.txtCYGRootUpperTol.Text=main.mesCylGear.measFeatures.featTipRoot.RootUpperTol.ToString();
			nfrm.txtCYGRootLowerTol.Text=main.mesCylGear.measFeatures.featTipRoot.RootLowerTol.ToString();
			// The dialog gets this form's measCYGFeature, whose featTipRoot is what btnOK_Click
			// later copies to the main window.
			nfrm.measFeature=this.measCYGFeature;


			nfrm.Show();
		}

		public void AutoEvaluateGear()
		{
			FormMain main=(FormMain)this.MdiParent;
			// The flags are kept apart, so a server that was created but never initialized still
			// gets Initialize.
			if(!main.isPlotSvrLoaded)
			{
				main.svrBevelReport=new SpiralBevelGear.Plot.BevelReportServer();
				main.isPlotSvrLoaded=true;
			}
			if(!main.isPlotSvrInited)
			{
				main.svrBevelReport.Initialize(Application.StartupPath);
				main.isPlotSvrInited=true;
			}

			// Pitch and runout are evaluated only when the feature is selected and the main gear
			// reports a pitch measurement.
			if(main.mesCylGear.measFeatures.featPitch.MeasureNow && main.mesCylGear.IsPitchMeasured)
			{
				EvalPitchRunout();
			}//피치와 런아웃 계산 
			
			// Ceiling division by four. With 10 teeth, 10/4 gives 2, and 2 < 2.5 raises it to 3
			// pages. With 8 teeth it stays at 2.
			int nProfileEvalPageCount	=main.mesCylGear.measFeatures.featProfile.TeethNumber/4;
			if(nProfileEvalPageCount < main.mesCylGear.measFeatures.featProfile.TeethNumber/4.0) nProfileEvalPageCount++;
			m_numProfilePages=nProfileEvalPageCount;
			int nHelixEvalPageCount		=main.mesCylGear.measFeatures.featHelix.TeethNumber/4;
			if(nHelixEvalPageCount < main.mesCylGear.measFeatures.featHelix.TeethNumber/4.0) nHelixEvalPageCount++;
			m_numHelixPages=nHelixEvalPageCount;
			// The loop runs for the longer of the two page counts. The m_PageNo checks below stop
			// the shorter feature from being evaluated past its last page.
			int numEvalPage=Math.Max(m_numProfilePages, m_numHelixPages);
			m_PageNo=0;
			while(m_PageNo< numEvalPage)
			{
				// The last page holds the remainder. For example, 10 teeth gives 10%4=2, while 8
				// teeth gives 0, which becomes a full page of 4.
				if(m_PageNo==m_numProfilePages -1)
				{
					m_numProfilesInPage=main.mesCylGear.measFeatures.featProfile.TeethNumber%4;
					if(m_numProfilesInPage<1)m_numProfilesInPage=4;
				}
				else
					m_numProfilesInPage=4;


				// With zero teeth the page count is already 0, and the explicit zero check also
				// skips the call.
				if(main.mesCylGear.measFeatures.featProfile.MeasureNow && main.mesCylGear.measFeatures.featProfile.TeethNumber !=0
					&& main.mesCylGear.IsProfileMeasured && m_PageNo < m_numProfilePages)
				{
					EvalProfile();
				}


				// Helix paging mirrors the profile logic but uses its own tooth count, so the two
				// features can end on different pages.
				if(m_PageNo==m_numHelixPages -1)
				{
					m_numHelixsInPage=main.mesCylGear.measFeatures.featHelix.TeethNumber%4;
					if(m_numHelixsInPage<1)m_numHelixsInPage=4;
				}
				else
					m_numHelixsInPage=4;

				if(main.mesCylGear.measFeatures.featHelix.MeasureNow && main.mesCylGear.measFeatures.featHelix.TeethNumber !=0 
					&& main.mesCylGear.IsHelixMeasured && m_PageNo < m_numHelixPages)
				{
					EvalHelix();
				}

				m_PageNo++;
			}
		}
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			FormMain main=(FormMain)this.MdiParent;
			// Only the evaluation parameters are copied for pitch, profile and helix, while the
			// whole featTipRoot object is replaced.
			main.mesCylGear.measFeatures.featPitch.EvaParams=measCYGFeature.featPitch.EvaParams;
			main.mesCylGear.measFeatures.featProfile.EvaParams=measCYGFeature.featProfile.EvaParams;
			main.mesCylGear.measFeatures.featHelix.EvaParams=measCYGFeature.featHelix.EvaParams;
			main.mesCylGear.measFeatures.featTipRoot=measCYGFeature.featTipRoot;
			// A zero bound counts as unset and falls back to the measured start or end of that
			// feature.
			if(main.mesCylGear.measFeatures.featProfile.EvaParams.StartEvalRange==0)
				main.mesCylGear.measFeatures.featProfile.EvaParams.StartEvalRange=main.mesCylGear.measFeatures.featProfile.StartDiameter;
			if(main.mesCylGear.measFeatures.featProfile.EvaParams.EndEvalRange==0)
				main.mesCylGear.measFeatures.featProfile.EvaParams.EndEvalRange=main.mesCylGear.measFeatures.featProfile.EndDiameter;
			if(main.mesCylGear.measFeatures.featHelix.EvaParams.StartEvalRange==0)
				main.mesCylGear.measFeatures.featHelix.EvaParams.StartEvalRange=main.mesCylGear.measFeatures.featHelix.StartZCoord;
			if(main.mesCylGear.measFeatures.featHelix.EvaParams.EndEvalRange==0)
				main.mesCylGear.measFeatures.featHelix.EvaParams.EndEvalRange=main.mesCylGear.measFeatures.featHelix.EndZCoord;

			// For right-hand gears, a profile bound outside [StartDiameter, EndDiameter] is reset
			// to the matching measured bound. For example, start 30, end 50 and StartEvalRange 25
			// gives 30.
			if(main.cylinderGear.BasicParams.Orientation== CylinderGear.Lib.CYGearOrientation.RightHand)
			{
				if(main.mesCylGear.measFeatures.featProfile.EvaParams.StartEvalRange < main.mesCylGear.measFeatures.featProfile.StartDiameter
					|| main.mesCylGear.measFeatures.featProfile.EvaParams.StartEvalRange > main.mesCylGear.measFeatures.featProfile.EndDiameter) 
					main.mesCylGear.measFeatures.featProfile.EvaParams.StartEvalRange=main.mesCylGear.measFeatures.featProfile.StartDiameter;
				if(main.mesCylGear.measFeatures.featProfile.EvaParams.EndEvalRange > main.mesCylGear.measFeatures.featProfile.EndDiameter
					|| main.mesCylGear.measFeatures.featProfile.EvaParams.EndEvalRange < main.mesCylGear.measFeatures.featProfile.StartDiameter) 
					main.mesCylGear.measFeatures.featProfile.EvaParams.EndEvalRange=main.mesCylGear.measFeatures.featProfile.EndDiameter;

			}
			else
			{
				// For other orientations the checks are mirrored, with StartDiameter as the upper
				// limit and EndDiameter as the lower one. For example, start 50, end 30 and
				// EndEvalRange 25 gives 30.
				if(main.mesCylGear.measFeatures.featProfile.EvaParams.StartEvalRange > main.mesCylGear.measFeatures.featProfile.StartDiameter
					|| main.mesCylGear.measFeatures.featProfile.EvaParams.StartEvalRange < main.mesCylGear.measFeatures.featProfile.EndDiameter) 
					main.mesCylGear.measFeatures.featProfile.EvaParams.StartEvalRange=main.mesCylGear.measFeatures.featProfile.StartDiameter;
				if(main.mesCylGear.measFeatures.featProfile.EvaParams.EndEvalRange < main.mesCylGear.measFeatures.featProfile.EndDiameter
					|| main.mesCylGear.measFeatures.featProfile.EvaParams.EndEvalRange > main.mesCylGear.measFeatures.featProfile.StartDiameter) 
					main.mesCylGear.measFeatures.featProfile.EvaParams.EndEvalRange=main.mesCylGear.measFeatures.featProfile.EndDiameter;
			}

			// Helix bounds are clamped to [StartZCoord, EndZCoord] whatever the orientation.
			if(main.mesCylGear.measFeatures.featHelix.EvaParams.StartEvalRange < main.mesCylGear.measFeatures.featHelix.StartZCoord
				|| main.mesCylGear.measFeatures.featHelix.EvaParams.StartEvalRange > main.mesCylGear.measFeatures.featHelix.EndZCoord) 
				main.mesCylGear.measFeatures.featHelix.EvaParams.StartEvalRange=main.mesCylGear.measFeatures.featHelix.StartZCoord;
			if(main.mesCylGear.measFeatures.featHelix.EvaParams.EndEvalRange < main.mesCylGear.measFeatures.featHelix.StartZCoord
				|| main.mesCylGear.measFeatures.featHelix.EvaParams.EndEvalRange > main.mesCylGear.measFeatures.featHelix.EndZCoord) 
				main.mesCylGear.measFeatures.featHelix.EvaParams.EndEvalRange=main.mesCylGear.measFeatures.featHelix.EndZCoord;

			// This is the same one-time server creation as in AutoEvaluateGear, needed because
			// this button can run first.
			if(!main.isPlotSvrLoaded)
			{
				main.svrBevelReport=new SpiralBevelGear.Plot.BevelReportServer();
				main.isPlotSvrLoaded=true;
			}
			if(!main.isPlotSvrInited)
			{
				main.svrBevelReport.Initialize(Application.StartupPath);
				main.isPlotSvrInited=true;
			}

			// The checkbox alone decides this evaluation, and no measured flag is checked here.
			if(chkPitch.Checked)
			{
				EvalPitchRunout();
			}//피치와 런아웃 계산 
			
			if(chkProfileHelix.Checked)
			{
				// This path takes tooth counts and MeasureNow from this form's measCYGFeature, not
				// from the main gear, and it does not check the IsProfileMeasured or
				// IsHelixMeasured flags.
				int nProfileEvalPageCount	=measCYGFeature.featProfile.TeethNumber/4;
				if(nProfileEvalPageCount < measCYGFeature.featProfile.TeethNumber/4.0) nProfileEvalPageCount++;
				m_numProfilePages=nProfileEvalPageCount;
				int nHelixEvalPageCount		=measCYGFeature.featHelix.TeethNumber/4;
				if(nHelixEvalPageCount < measCYGFeature.featHelix.TeethNumber/4.0) nHelixEvalPageCount++;
				m_numHelixPages=nHelixEvalPageCount;
				int numEvalPage=Math.Max(m_numProfilePages, m_numHelixPages);
				m_PageNo=0;
				while(m_PageNo< numEvalPage)
				{
					if(m_PageNo==m_numProfilePages -1)
					{
						m_numProfilesInPage=measCYGFeature.featProfile.TeethNumber%4;
						if(m_numProfilesInPage<1)m_numProfilesInPage=4;
					}
					else
						m_numProfilesInPage=4;


					if(measCYGFeature.featProfile.MeasureNow && m_PageNo< m_numProfilePages)
					{
						EvalProfile();
					}


					if(m_PageNo==m_numHelixPages -1)
					{
						m_numHelixsInPage=measCYGFeature.featHelix.TeethNumber%4;
						if(m_numHelixsInPage<1)m_numHelixsInPage=4;
					}
					else
						m_numHelixsInPage=4;

					if(measCYGFeature.featHelix.MeasureNow && m_PageNo < m_numHelixPages)
					{
						EvalHelix();
					}

					m_PageNo++;
				}
			}

			// Index 1 of the output selector sends "PrintAllPages" to the plotter server after all
			// evaluations have run.
			if(cboOutputTo.SelectedIndex ==1)
			{
				//자동출력
				string strParam="PrintAllPages";
				WriteToPlotterServer(strParam);
			}
			
			// Clears the main window's status message once evaluation has finished.
			main.lblMessage.Text="";
			
		}

		/// <summary>
		/// Modulo that stays non-negative for a positive a2. For example, Imod(-1,4) gives -1%4=-1,
		/// then +4=3, then 3%4=3. An a2 of zero throws DivideByZeroException.
		/// </summary>
		private int Imod(int a1, int a2)
		{
			return (a1 % a2 + a2) % a2;
		}

		private FormMain GetMainWindow()
		{
			return ((FormMain)this.MdiParent);
		}

		/// <summary>
		/// Parses text such as "1-3, 7-9" into rows {1,3} and {7,9}, and Trim allows spaces around
		/// the numbers.
		/// </summary>
		private int[,] GetSegmentRange(string strRange)
		{
			FormMain main=(FormMain)this.MdiParent;
			CylinderGear.Lib.CylGear gear=main.cylinderGear;
			CylinderGear.Lib.CYGBasicParam basicParam=gear.BasicParams;
			int ToothN=basicParam.ToothNum;

			char[] delimiter1={','};
			// Splitting stops at ToothN pieces, so any further commas stay inside the last piece.
			string[] strSplit1=strRange.Split(delimiter1, ToothN);
			int nSegment=strSplit1.Length;

			int[,] nRet=new int[nSegment,2];
			for(int i=0;i<nSegment;i++)
			{
				string str=strSplit1[i];
				char[] delimiter2={'-'};
				// Each segment must have the form a-b. A lone number leaves strSplit2 with one
				// element, and the second index then throws IndexOutOfRangeException.
				string[] strSplit2=str.Split(delimiter2, 2);
				// Convert.ToInt32 throws FormatException on text that is not numeric.
				nRet[i,0]=Convert.ToInt32(strSplit2[0].Trim());
				nRet[i,1]=Convert.ToInt32(strSplit2[1].Trim());
			}
			return nRet;
		}
	}
}
