namespace RalraNor.Gear
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Reflection;
	using System.Resources;

	using RalraNor.Gear.CylinderGear.Lib;
	using PCDLRN;

	public partial class FormCYGAlign : System.Windows.Forms.Form
	{
		/*
		 * The function creates two alignment points on the tooth flanks 
		 * at the pitch diameter of gear and inserts them into the part 
		 * program.
		 *
		 * Returns Boolean	- true if success, false otherwise.
		 */
		public bool CreateAlignPnts(string PntID, bool Man)
		{
			int i;
			string s=null;
			string s1;
			FormMain	 MainF= (FormMain)this.MdiParent;
			ResourceManager  rm = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());

			CylGear			 mg	= MainF.cylinderGear;
			CYGBasicParam	 bp	= mg.BasicParams;

			CYGMeasure		mesGear = MainF.mesCylGear;
			CYGMeasParams	mp		= mesGear.measParams;

			double			hn	= mp.AlignClearanceDist;

			double			GearOutDia	= bp.TipCircleDiam;
			double			hh	= 0.0;

			// hh is the radial X the probe moves to. For a space it sits inside the tip radius,
			// otherwise outside. For example, tip diameter 120 and clearance 5 give 55 for a space
			// and 65 otherwise.
			if (bp.Orientation == CYGearOrientation.HelicalSpace) 
				hh = GearOutDia/2.0 - hn;
			else
				hh = GearOutDia/2.0 + hn;

			// internal vector
			double[]		hi	= new double[6];

			// alignment points around the pitch diameter
			double PitchR	= mesGear.measFeatures.featPitch.MeasDiameter;
			double Alpha	= bp.TransvPressureAngle;
			double Hu	= mesGear.measFeatures.featPitch.MeasZCoord;

			double BeTa	= bp.HelixAngle;
			if (bp.HelixDirection == CYGearHelixDirection.Left)
				BeTa *= -1.0;

			double	Spw;
			if (bp.Orientation == CYGearOrientation.HelicalSpace)
				Spw	= bp.SpaceWidth;
			else
				Spw	= bp.CalcToothThickness;

			// This turns the helix angle into radians. For angles within ±90 degrees the result
			// equals the input angle, with the sign set above for a left-hand helix.
			double	Beta_b	= Math.Atan(Math.Tan(BeTa*DEG2RAD));
			// Math.Acos needs BaseCircleDiam/PitchR in [-1, 1]. A base circle larger than the
			// measured pitch value gives NaN, and NaN then spreads into every coordinate below.
			double	Base_angl	= Math.Acos(bp.BaseCircleDiam/PitchR);
			double	D1;

			// Appluis (2)
			double Invap  = Math.Tan( Alpha * DEG2RAD ) - Alpha * DEG2RAD;

			// Appluis (4)
			double Invab  = Math.Tan( Base_angl ) - Base_angl;

			// Appluis (1)
			double	s2o	= Spw - PitchR * ( Invab - Invap );

			// Appluis (3)
			D1	= s2o / PitchR; // (radius at pitch cylinder);

			// This is half of the measured pitch value. For example, 100 gives a point at X 50
			// when D1 is 0.
			double fD4	= PitchR / 2.0;
			if (bp.Orientation != CYGearOrientation.HelicalSpace)
			{
				hi[5]	= Math.Sin(Beta_b);
				hi[3]	= Math.Sin(Base_angl-D1) * 
						Math.Sqrt(1.0-Math.Pow(hi[5], 2.0));
				hi[4]	= -Math.Cos(Base_angl-D1) * 
						Math.Sqrt(1.0-Math.Pow(hi[5], 2.0));
				hi[0]	= fD4 * Math.Cos(-D1);
				hi[1]	= fD4 * Math.Sin(-D1);
				hi[2]	= Hu;
			}
			else
			{
				hi[5]	= Math.Sin(Beta_b);
				hi[3]	= - Math.Sin(Base_angl-D1) * 
						Math.Sqrt(1.0-Math.Pow(hi[5], 2.0));
				hi[4]	= Math.Cos(Base_angl-D1) * 
						Math.Sqrt(1.0-Math.Pow(hi[5], 2.0));
				hi[0]	= fD4 * Math.Cos(-D1);
				hi[1]	= fD4 * Math.Sin(-D1);
				hi[2]	= Hu;
			}

			// The part program gets "ARRAY(x,y,z,i,j,k)" at 6 decimals. Its expressions index from
			// 1, so IPNT[2] is hi[1] and IPNT[6] is hi[5].
			s = String.Format("ARRAY({0:F6}",hi[0]);
			for (i=1; i<6; i++)
			{
				s1   = String.Format(",{0:F6}",hi[i]);
				s+= s1;
			}
			s+=")";
			prtWrapper.InsertVariableCommand("IPNT",s);

			// The extra approach move is only inserted for an automatic run with PntID "INITPNT".
			// A space with PntID "DCCPNT" is left out as well.
			if (bp.Orientation != CYGearOrientation.HelicalSpace || PntID != "DCCPNT")
			{
				if (Man == false && PntID == "INITPNT")
				{
					// This first move goes to the clearance height in Z. The move inserted after
					// it then goes down to the measuring Z in IPNT[3].
					Command			MoveCommand = prtWrapper.InsertMovePoint(hi);
					// The X value is written as fixed text with 4 decimals. Y and Z are
					// expressions that are evaluated when the program runs.
					s	= string.Format("{0:F4}", hh);
					MoveCommand.SetExpression(s, ENUM_FIELD_TYPES.ENUM_FIELD_GOTO_X,0);
					MoveCommand.SetExpression("IPNT[2]", ENUM_FIELD_TYPES.ENUM_FIELD_GOTO_Y,0);
					MoveCommand.SetExpression(mp.AlignClearanceHeight.ToString(), ENUM_FIELD_TYPES.ENUM_FIELD_GOTO_Z,0);
				}
			}

			// The last move before the hit places the probe at radius hh, at the point's Y and Z.
			if (Man == false)
			{
				Command			MoveCommand = prtWrapper.InsertMovePoint(hi);
				s	= string.Format("{0:F4}", hh);
				MoveCommand.SetExpression(s, ENUM_FIELD_TYPES.ENUM_FIELD_GOTO_X,0);
				MoveCommand.SetExpression("IPNT[2]", ENUM_FIELD_TYPES.ENUM_FIELD_GOTO_Y,0);
				MoveCommand.SetExpression("IPNT[3]", ENUM_FIELD_TYPES.ENUM_FIELD_GOTO_Z,0);
			}

			if (Man == true)
			{
				if (bp.Orientation == CYGearOrientation.HelicalSpace)
					s1	= rm.GetString("MeasureManualLeftSpacePoint");
				else
					s1	= rm.GetString("MeasureManualLeftPoint");

				prtWrapper.InsertOperatorComment(s1);
			}

			// Create first point
			s	= string.Format("{0}{1}", PntID, 1);
			// The same ID is used for both the array point and the vector point. Each vector point
			// field is then tied to IPNT, so that it follows the variable when the program runs.
			prtWrapper.InsertVectorPointArray(hi, s);

			Command	vectorPoint1	= prtWrapper.
									InsertVectorPoint(hi, s);

			vectorPoint1.SetExpression("IPNT[1]", ENUM_FIELD_TYPES.ENUM_FIELD_DISPLAY_X,0);
			vectorPoint1.SetExpression("IPNT[2]", ENUM_FIELD_TYPES.ENUM_FIELD_DISPLAY_Y,0);
			vectorPoint1.SetExpression("IPNT[3]", ENUM_FIELD_TYPES.ENUM_FIELD_DISPLAY_Z,0);
			vectorPoint1.SetExpression("IPNT[4]", ENUM_FIELD_TYPES.ENUM_FIELD_DISPLAY_I,0);
			vectorPoint1.SetExpression("IPNT[5]", ENUM_FIELD_TYPES.ENUM_FIELD_DISPLAY_J,0);
			vectorPoint1.SetExpression("IPNT[6]", ENUM_FIELD_TYPES.ENUM_FIELD_DISPLAY_K,0);
			vectorPoint1.SetExpression("IPNT[1]", ENUM_FIELD_TYPES.ENUM_FIELD_GOTO_X,0);
			vectorPoint1.SetExpression("IPNT[2]", ENUM_FIELD_TYPES.ENUM_FIELD_GOTO_Y,0);
			vectorPoint1.SetExpression("IPNT[3]", ENUM_FIELD_TYPES.ENUM_FIELD_GOTO_Z,0);
			vectorPoint1.SetExpression("IPNT[4]", ENUM_FIELD_TYPES.ENUM_FIELD_VECTOR_I,0);
			vectorPoint1.SetExpression("IPNT[5]", ENUM_FIELD_TYPES.ENUM_FIELD_VECTOR_J,0);
			vectorPoint1.SetExpression("IPNT[6]", ENUM_FIELD_TYPES.ENUM_FIELD_VECTOR_K,0);

			if (bp.Orientation != CYGearOrientation.HelicalSpace)
			{
				hi[5]	= - Math.Sin(Beta_b);
				hi[3]	= Math.Sin(Base_angl-D1) * 
						Math.Sqrt(1.0-Math.Pow(-Math.Sin(Beta_b), 2.0));
				hi[4]	= Math.Cos(Base_angl-D1) * Math.Sqrt(1.0-
						Math.Pow(-Math.Sin(Beta_b), 2.0));
				hi[0]	= fD4 * Math.Cos(-D1);
				hi[1]	= -fD4 * Math.Sin(-D1);
				hi[2]	= Hu;
			}
			else
			{
				hi[5]	= -Math.Sin(Beta_b);
				hi[3]	= -(Math.Sin(Base_angl-D1) * 
						Math.Sqrt(1.0-Math.Pow(hi[5], 2.0)));
				hi[4]	= -(Math.Cos(Base_angl-D1) * 
						Math.Sqrt(1.0-Math.Pow(hi[5], 2.0)));
				hi[0]	= fD4 * Math.Cos(-D1);
				hi[1]	= -fD4 * Math.Sin(-D1);
				hi[2]	= Hu;
			}

			// This move is inserted before IPNT is reassigned, so its Y and Z expressions still
			// read the first point. It works as the retract from the first flank.
			if (Man == false)
			{
				prtWrapper.InsertDocumentComment("Insert a move point here");

				Command MoveCommand = prtWrapper.InsertMovePoint(hi);
				s	= string.Format("{0:F4}", hh);
				MoveCommand.SetExpression(s, ENUM_FIELD_TYPES.ENUM_FIELD_GOTO_X,0);
				MoveCommand.SetExpression("IPNT[2]",  ENUM_FIELD_TYPES.ENUM_FIELD_GOTO_Y,0);
				MoveCommand.SetExpression("IPNT[3]",  ENUM_FIELD_TYPES.ENUM_FIELD_GOTO_Z,0);
			}

			s = String.Format("ARRAY({0:F6}",hi[0]);
			for (i=1; i<6; i++)
			{
				s1   = String.Format(",{0:F6}",hi[i]);
				s+= s1;
			}
			s+=")";
			// From this command on, IPNT holds the second point, so every later IPNT expression
			// refers to it.
			prtWrapper.InsertVariableCommand("IPNT",s);

			if (Man == false)
			{
				// This is the approach to the second point at radius hh.
				Command MoveCommand = prtWrapper.InsertMovePoint(hi);
				s	= string.Format("{0:F4}", hh);
				MoveCommand.SetExpression(s, ENUM_FIELD_TYPES.ENUM_FIELD_GOTO_X,0);
				MoveCommand.SetExpression("IPNT[2]",  ENUM_FIELD_TYPES.ENUM_FIELD_GOTO_Y,0);
				MoveCommand.SetExpression("IPNT[3]", ENUM_FIELD_TYPES.ENUM_FIELD_GOTO_Z,0);
			}

			// The second point ID is PntID with suffix 2. The first used suffix 1.
			s	= string.Format("{0}{1}", PntID, 2);

			if (Man == true)
			{
				if (bp.Orientation == CYGearOrientation.HelicalSpace)
					s1	= rm.GetString("MeasureManualRightSpacePoint");
				else
					s1	= rm.GetString("MeasureManualRightPoint");

				prtWrapper.InsertOperatorComment(s1);
			}

			// Create Second point
			prtWrapper.InsertVectorPointArray(hi, s);

			Command	vectorPoint2	= prtWrapper.
									InsertVectorPoint(hi, s);

			vectorPoint2.SetExpression("IPNT[1]", ENUM_FIELD_TYPES.ENUM_FIELD_DISPLAY_X,0);
			vectorPoint2.SetExpression("IPNT[2]", ENUM_FIELD_TYPES.ENUM_FIELD_DISPLAY_Y,0);
			vectorPoint2.SetExpression("IPNT[3]", ENUM_FIELD_TYPES.ENUM_FIELD_DISPLAY_Z,0);
			vectorPoint2.SetExpression("IPNT[4]", ENUM_FIELD_TYPES.ENUM_FIELD_DISPLAY_I,0);
			vectorPoint2.SetExpression("IPNT[5]", ENUM_FIELD_TYPES.ENUM_FIELD_DISPLAY_J,0);
			vectorPoint2.SetExpression("IPNT[6]", ENUM_FIELD_TYPES.ENUM_FIELD_DISPLAY_K,0);
			vectorPoint2.SetExpression("IPNT[1]", ENUM_FIELD_TYPES.ENUM_FIELD_GOTO_X,0);
			vectorPoint2.SetExpression("IPNT[2]", ENUM_FIELD_TYPES.ENUM_FIELD_GOTO_Y,0);
			vectorPoint2.SetExpression("IPNT[3]", ENUM_FIELD_TYPES.ENUM_FIELD_GOTO_Z,0);
			vectorPoint2.SetExpression("IPNT[4]", ENUM_FIELD_TYPES.ENUM_FIELD_VECTOR_I,0);
			vectorPoint2.SetExpression("IPNT[5]", ENUM_FIELD_TYPES.ENUM_FIELD_VECTOR_J,0);
			vectorPoint2.SetExpression("IPNT[6]", ENUM_FIELD_TYPES.ENUM_FIELD_VECTOR_K,0);

			// This is the retract after the second hit, using the second point's Y and Z.
			if (Man == false)
			{
				prtWrapper.InsertDocumentComment("Insert a move point here");

				Command MoveCommand = prtWrapper.InsertMovePoint(hi);
				s	= string.Format("{0:F4}", hh);
				MoveCommand.SetExpression(s, ENUM_FIELD_TYPES.ENUM_FIELD_GOTO_X,0);
				MoveCommand.SetExpression("IPNT[2]",  ENUM_FIELD_TYPES.ENUM_FIELD_GOTO_Y,0);
				MoveCommand.SetExpression("IPNT[3]",  ENUM_FIELD_TYPES.ENUM_FIELD_GOTO_Z,0);
			}

			return true;
		}

		/*
		 * The function computes a keyway point vector in the 
		 * bore of gear.
		 *
		 * Returns Boolean	- true if success, false otherwise.
		 */
		public bool CreateKeywayPnts(string PntID, bool Man)
		{
			FormMain	 MainF= (FormMain)this.MdiParent;

			CylGear			 mg	= MainF.cylinderGear;
			CYGBasicParam	 bp	= mg.BasicParams;

			CYGMeasure		mesGear = MainF.mesCylGear;
			CYGMeasParams	mp		= mesGear.measParams;

			// internal vector
			double[]		hi	= new double[6];


			// The keyway point is placed at the bore radius plus half the keyway length, offset by
			// half the keyway width. The probe direction is -Y.
			hi[0]	=	boreDiam/2.0 + keywayLength/2.0;
			hi[1]	=	keywayWidth/2.0;
			hi[2]	=	mesGear.measFeatures.featPitch.MeasZCoord;
			hi[3]	=	0;
			hi[4]	=	-1;
			hi[5]	=	0;
			return true;
		}

		/*
		 * This is the event handler which is called whenever a PC-DMIS object is executed.
		 * Here, It is used to monitor if there is an alignment or an active tip.
		 */
		private		void GearHXPartProgram_OnObjectExecuted(Command Command)
		{
			FormMain MainF = (FormMain)this.MdiParent;

			// Each executed alignment overwrites the stored matrix and name, so the last executed
			// alignment wins.
			if (Command.IsAlignment == true)
			{
				AlignCmnd	Alignment = Command.AlignmentCommand;
				MainF.currentMatrix		= Alignment.MachineToPartMatrix;
				MainF.currentCoordName	= Alignment.ID;
			}

			// The active tip name likewise follows the most recently executed tip command.
			if (Command.IsActiveTip == true)
			{
				ActiveTip	ActiveTip = Command.ActiveTipCommand;
				MainF.currentActiveTipName	= ActiveTip.TipID;
			}
		}

		/*
		 * This is the event handler which is called when PC-DMIS updates its status message.
		 * Here, It is used to show the message in the main window.
		 */
		private		void ApplicationEvents_OnUpdateStatusMessage(string Msg)
		{
			FormMain MainF = (FormMain)this.MdiParent;
			MainF.lblMessage.Text = Msg;
			MainF.lblMessage.Refresh();

			MainF.tssMessage.Text	= Msg;
  
			if (MainF.bCreateLogFile) 
			{
				// The message is passed as a format argument, so braces inside Msg are not parsed
				// as placeholders.
				MainF.logWriter.WriteLine("\t\tApplicationEvents_OnUpdateStatusMessage() is called.  " +
										"Message = {0}", Msg);
			}
		}

		/*
		 * This event handler is called when the user presses "OK" button.
		 * This event handler calls the following:
		 *
		 * 1. OnApply() - is used to get the inspection values set by the user.
		 * 2. CalcValues() - calculate the tolerance values based on the standards selected.
		 * 3. CreateExecuteAlignPartProgram() or OpenAlignPartProgram() - build or open the alignment part program.
		 */
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			FormMain		MainF = (FormMain)this.MdiParent;
			ResourceManager rm = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());

			// Hide the align dialog 
			this.Hide();

			// Copy all the current values into the classes
			OnApply();

			// Calculate all the values based on the standards selected.
			CalcValues();

			if (MainF.isPcdmisLoaded == false) 
			{
				FormMessage	pcdStatus = new FormMessage(MainF);

				pcdStatus.lblMessage.Text	= rm.GetString("StartPCDMIS");
				pcdStatus.Show();

				MainF.tssMessage.Text	= rm.GetString("StartPCDMIS");
				MainF.lblMessage.Text	= rm.GetString("StartPCDMIS"); // statpanel0

				// StartPcdmis runs on its own thread. This loop pumps messages until
				// isPcdmisLoading becomes false, which keeps the window responsive.
				MainF.isPcdmisLoading = true;

				System.Threading.ThreadStart pcdStart = new System.Threading.ThreadStart(this.StartPcdmis);
				System.Threading.Thread startThread = new System.Threading.Thread(pcdStart);
				startThread.Start();
				while (MainF.isPcdmisLoading == true)
				{
					System.Windows.Forms.Application.DoEvents();
					if (MainF.failLoadingPcdmis == true)
					{
						pcdStatus.Close();
						startThread.Abort();
						// The failure flag is reset here so that the next OK press starts a fresh
						// attempt.
						MainF.failLoadingPcdmis = false;
						MainF.tssMessage.Text	= rm.GetString("FailLoadPCDMIS");
						this.Show();
						return;
					}			
				}

				// WaitUntilReady(1) is polled repeatedly while pumping messages, until PC-DMIS
				// reports that it is ready.
				while (MainF.pcdApplication.WaitUntilReady(1) != true)
				{
					System.Windows.Forms.Application.DoEvents();
				}

				MainF.tssPCDConnected.Text	= rm.GetString("PCDCONN");

				// Get and Set current PC-DMIS registry values
				MainF.GetCurrentRegistrySettings(MainF.pcdApplication);
				// Registry values are read before they are set, so the current ones are captured
				// first.
				MainF.SetCurrentRegistrySettings(MainF.pcdApplication, true);

				// Let PC-DMIS know that we're operating in remote mode
				MainF.pcdApplication.RemotePanelMode = true;

				// Find out how many machines are available and find the active one 
				MainF.pcdMachine = GetActiveMachine(MainF.pcdApplication);

				// Check to see if we're online or offline
				if ((MainF.pcdMachine != null) && (MainF.pcdMachine.Name != "OFFLINE"))
					MainF.isPcdmisOnline = true;

				pcdStatus.Close();
				MainF.lblMessage.Text	= "";
				MainF.tssMessage.Text	= rm.GetString("");

				if (MainF.bCreateLogFile)
				{
					MainF.logWriter.WriteLine("Loading PC-DMIS...[{0}]",System.DateTime.Now.ToString());
					MainF.logWriter.WriteLine("PC-DMIS version: {0}\tMajor version: {1}\tMinor version: {2}",
							MainF.pcdApplication.VersionString, 
							MainF.pcdApplication.MajorVersion.ToString(),
							MainF.pcdApplication.MinorVersion.ToString());
					MainF.logWriter.WriteLine("");
				}
			}

			// close any opened Part Programs
			MainF.pcdApplication.PartPrograms.CloseAll();

			// make sure the PC-DMIS window is made visible
			MainF.pcdApplication.Visible = MainF.isPcdmisVisible;

			// Check to see if we're online or offline
			MainF.pcdMachine = GetActiveMachine(MainF.pcdApplication);
			if ((MainF.pcdMachine != null) && (MainF.pcdMachine.Name != "OFFLINE"))
				MainF.isPcdmisOnline = true;

			// get the path of the part program so we can set it in the registry
			System.IO.FileInfo pgmFile = new System.IO.FileInfo(txtPartProgramName.Text);
			// The directory is upper-cased and ends in a backslash. It is written before the probe
			// check, so the path stays written even when the probe check stops the run.
			string pgmPath = pgmFile.DirectoryName.ToUpper() + @"\";
			MainF.pcdApplication.WriteRegistryString("Option", "DefaultPartProgram", pgmPath,true);

			// get the path of the probe file so we can set it in the registry
			System.IO.FileInfo prbFile = new System.IO.FileInfo(txtProbeFile.Text);
			string prbPath = prbFile.DirectoryName.ToUpper() + @"\";
			// Check to see if the probe exists, if not - then stop
			if (prbFile.Exists != true)
			{
				txtProbeFile.BackColor = System.Drawing.Color.Orange;
				MessageBox.Show(rm.GetString("PrbFileNotExist"), rm.GetString("Warning"));
				txtProbeFile.BackColor = System.Drawing.SystemColors.Window;
				this.Show();
				return;
			}
			MainF.pcdApplication.WriteRegistryString("Option", "LoadProbeUserSearchDirectory", prbPath, true);

			// get the path of the alignment file so we can set it in the registry
			System.IO.FileInfo alnFile = new System.IO.FileInfo(txtAlignmentFile.Text);
			string alnPath = alnFile.DirectoryName.ToUpper() + @"\";
			MainF.pcdApplication.WriteRegistryString("Option", "RecallAlignUserSearchDirectory", alnPath, true);

			// double-check to make sure that user wants to proceed
			if (MessageBox.Show(rm.GetString("ReadyToAlignGear") , "PC-DMIS Gear",
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
			{
				// execute the ALIGN command button click
				if (rdoCreateNewPP.Checked)
				{
					// delete the part program
					if (System.IO.File.Exists(txtPartProgramName.Text))
					{
						// An existing program at this path is deleted before the build, so a
						// failed build leaves no program file there.
						System.IO.File.Delete(txtPartProgramName.Text);
					}
					if (CreateExecuteAlignPartProgram())
					{
						System.Windows.Forms.MessageBox.Show(rm.GetString("AlignmentBuiltSuccessfully"),
							"PC-DMIS Gear");
						this.Close();
						// isAlignDlgOpened tells the display whether alignment is finished (false)
						// or still pending (true).
						MainF.isAlignDlgOpened = false;	// let display know that alignment action is finished
					}
					else
					{
						this.Show();
						MainF.isAlignDlgOpened = true;	// let display know that alignment action is still going on
					}
				}
				else
				{
					// see if we already have an existing part program
					if (System.IO.File.Exists(txtPartProgramName.Text) == false)
					{
						// Opening an existing program needs the file to be present. The dialog is
						// shown again without trying to open it.
						System.Windows.Forms.MessageBox.Show("The specified file doesn't exist");
						this.Show();
						MainF.isAlignDlgOpened = true;	// let display know that alignment action is still going on
					}
					else
					{
						if (OpenAlignPartProgram(txtPartProgramName.Text))
						{
							System.Windows.Forms.MessageBox.Show(rm.GetString("AlignmentBuiltSuccessfully"),
								"PC-DMIS Gear");
							this.Close();
							MainF.isAlignDlgOpened = false;	// let display know that alignment action is finished
						}
						else
						{
							this.Show();
							MainF.isAlignDlgOpened = true;	// let display know that alignment action is still going on
						}
					}
				}
			}
			else
			{
				this.Show();
				MainF.isAlignDlgOpened = true;	// let display know that alignment action is still going on
			}
		}

		/*
		 * This function retreives the active machine inorder to know which 
		 * device is performing the inspection.
		 */
		private PCDLRN.Machine GetActiveMachine(PCDLRN.Application app)
		{
			// If we don't even have an object - then stop now
			if ((app == null) || 
				(app.Machines == null) || 
				(app.Machines.Count <= 0))
				return null;

			// Machines.Item is indexed from 1 here. Only a machine named "CMM1" is returned. If
			// there is none, the result is null, and callers then leave the online flag unchanged.
			PCDLRN.Machine pcdMach = null;
			int cnt = app.Machines.Count;

			// Instead of relying on PC-DMIS active machine, just set it to CMM1
			for (int i=1; i<=cnt; i++)
			{
				pcdMach = app.Machines.Item(i);
				if (pcdMach.Name == "CMM1")
					return pcdMach;
			}

			pcdMach = null;
			return pcdMach;
		}

		/*
		 * This event handler shows a file dialog when the probe file button is clicked.
		 */
		private void btnProbeBrowse_Click(object sender, System.EventArgs e)
		{
			FormMain		MainF = (FormMain)this.MdiParent;
	    
			System.Windows.Forms.OpenFileDialog	fwin = new System.Windows.Forms.OpenFileDialog();
		  
			fwin.InitialDirectory = MainF.DefProbePath;
			fwin.RestoreDirectory = true;
			fwin.Filter = "Probe File(*.prb)|*.prb";
		  
			if( fwin.ShowDialog() == DialogResult.OK )
			{
				txtProbeFile.Text = fwin.FileName;
			}
		}

		/*
		 * This event handler shows a file dialog when the alignment file button is clicked.
		 */
		private void btnAlignBrowse_Click(object sender, System.EventArgs e)
		{
			FormMain		MainF = (FormMain)this.MdiParent;

			System.Windows.Forms.SaveFileDialog	fwin = new System.Windows.Forms.SaveFileDialog();
		  
			fwin.InitialDirectory = MainF.DefAlignPath;
			fwin.RestoreDirectory = true;
			fwin.Filter = "Alignment File(*.aln)|*.aln";
		  
			if( fwin.ShowDialog() == DialogResult.OK )
			{
				txtAlignmentFile.Text = fwin.FileName;
			}
		}

		/*
		 * This event handler shows a file dialog when the part program button is clicked.
		 */
		private void btnPartProgBrowse_Click(object sender, System.EventArgs e)
		{
			FormMain		MainF = (FormMain)this.MdiParent;

			System.Windows.Forms.SaveFileDialog	fwin = new System.Windows.Forms.SaveFileDialog();
			fwin.Title = "Specify a part program";
			fwin.OverwritePrompt = false;
			fwin.RestoreDirectory = true;
			fwin.Filter = "Part Program(*.prg)|*.prg";
		  
			if( fwin.ShowDialog() == DialogResult.OK )
			{
				txtPartProgramName.Text = fwin.FileName;
			}
		}

		/*
		 * This event handler enables the A angle controls when the multiple tips checkbox is changed.
		 */
		private void chkUseMultipleTips_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckBox chk = (CheckBox)sender;
			if (chk.Checked == true)
			{
				lblAAngle.Enabled	= true;
				txtAAngle.Enabled	= true;
			}
			else
			{
				lblAAngle.Enabled	= false;
				txtAAngle.Enabled	= false;
			}
			// Any change of this option makes Apply available again.
			btnApply.Enabled	= true;
		}

		private void OnApply()
		{
			FormMain		MainF = (FormMain)this.MdiParent;
	    
			MainF.mesCylGear.measParams.AlignType				= cboGearType.SelectedIndex;
			MainF.mesCylGear.measParams.AlignMeasureNow			= chkMeasureNow.Checked;
			MainF.mesCylGear.measParams.CreateNewPartProgram	= rdoCreateNewPP.Checked;
			MainF.mesCylGear.measParams.PartProgramFile			= txtPartProgramName.Text;
			MainF.mesCylGear.measParams.AlignmentFile			= txtAlignmentFile.Text;
			MainF.mesCylGear.measParams.ProbeFile				= txtProbeFile.Text;
			MainF.mesCylGear.measParams.AlignUseMultipleTips	= chkUseMultipleTips.Checked;
			MainF.mesCylGear.measParams.AlignAAngle				= Convert.ToDouble(txtAAngle.Text);
			MainF.mesCylGear.measParams.AlignUseMultipleTipsZPoint = chkUseMultipleTipsZPoint.Checked;
			MainF.mesCylGear.measParams.AlignAAngleZPoint		= Convert.ToDouble(txtAAngleZPoint.Text);
			MainF.mesCylGear.measParams.AlignUseMultipleTipsDccCyl = chkUseMultipleTipsOuterCyl.Checked;
			MainF.mesCylGear.measParams.AlignAAngleDccCyl		= Convert.ToDouble(txtAAngleCyl.Text);
			MainF.mesCylGear.measParams.AlignProbeHasWrist		= chkProbeHasWrist.Checked;
			MainF.mesCylGear.measParams.AlignTouchSpeed			= Convert.ToInt32(txtTouchSpeed.Text);
			MainF.mesCylGear.measParams.AlignMoveSpeed			= Convert.ToInt32(txtMoveSpeed.Text);
			MainF.mesCylGear.measParams.AlignPrehitDist			= Convert.ToDouble(txtPrehitDist.Text);
			MainF.mesCylGear.measParams.AlignRetractDist		= Convert.ToDouble(txtRetractDist.Text);
			MainF.mesCylGear.measParams.AlignClearanceHeight	= Convert.ToDouble(txtClearHeight.Text);
			MainF.mesCylGear.measParams.AlignClearanceDist		= Convert.ToDouble(txtClearDist.Text);
			MainF.mesCylGear.measParams.AlignFlyOn				= chkFlyMode.Checked;
			MainF.mesCylGear.measParams.AlignFlyRad				= Convert.ToDouble(txtFlyRad.Text);

			// These counts come from the numeric controls, so they stay within the range those
			// controls allow.
			MainF.mesCylGear.measParams.alignPlnPointNum		= (int)numPlanePointsNum.Value;
			MainF.mesCylGear.measParams.alignPlnStartAng		= Convert.ToDouble(txtPlaneStartAngle.Text);
			MainF.mesCylGear.measParams.alignPlnEndAng			= Convert.ToDouble(txtPlaneEndAngle.Text);
			MainF.mesCylGear.measParams.alignCirPointNum		= (int)numCirclePointsNum.Value;
			MainF.mesCylGear.measParams.alignCirStartAng		= Convert.ToDouble(txtCircleStartAngle.Text);
			MainF.mesCylGear.measParams.alignCirEndAng			= Convert.ToDouble(txtCircleEndAngle.Text);
			// Index 0 in the type boxes means external. Any other index stores false.
			MainF.mesCylGear.measParams.alignIsCircleExt		= (cboCircleType.SelectedIndex == 0) ? true : false;
			MainF.mesCylGear.measParams.alignCylPointNum		= (int)numCylinderPointsNum.Value;
			MainF.mesCylGear.measParams.alignCylStartAng		= Convert.ToDouble(txtCylinderStartAngle.Text);
			MainF.mesCylGear.measParams.alignCylEndAng			= Convert.ToDouble(txtCylinderEndAngle.Text);
			MainF.mesCylGear.measParams.alignIsCylinderExt		= (cboCylinderType.SelectedIndex == 0) ? true : false;
		}

		/*
		 * This event handler calls OnApply() when the Apply button is clicked.
		 */
		private void btnApply_Click(object sender, System.EventArgs e)
		{
			FormMain		MainF = (FormMain)this.MdiParent;
      
			// Copy all the current values into the classes
			OnApply();

			// do this last to avoid worrying about whether Apply button needs to be enabled
			btnApply.Enabled	= false;

			// update the caption
			MainF.Text = MainF.Product + " v" + MainF.Version + " - [" + MainF.ActiveFileName + "*]";
		}

		/*
		 * This event handler enables the matching controls when the gear type is changed.
		 */
		private void cboGearType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ComboBox cbo = (ComboBox)sender;
			
			// enable the apply button
			btnApply.Enabled	= true;

			// default is written first but only catches indexes other than 0-3. For those, every
			// control keeps its current state.
			switch (cbo.SelectedIndex)
			{
				// filter gear
				default:
					break;
				case 0:
					numPlanePointsNum.Enabled	= true;
					txtPlaneStartAngle.Enabled	= true;
					txtPlaneEndAngle.Enabled	= true;
					numCirclePointsNum.Enabled	= true;
					txtCircleStartAngle.Enabled	= true;
					txtCircleEndAngle.Enabled	= true;
					numCylinderPointsNum.Enabled	= false;
					txtCylinderStartAngle.Enabled	= false;
					txtCylinderEndAngle.Enabled		= false;
					cboCircleType.Enabled		= false;
					cboCylinderType.Enabled		= false;
					// Index 0 forces both type boxes to index 1 and disables them, so their values
					// are fixed for this type.
					cboCircleType.SelectedIndex		= 1;
					cboCylinderType.SelectedIndex	= 1;

					chkUseMultipleTipsZPoint.Enabled = false;
					chkUseMultipleTipsOuterCyl.Enabled = false;
					lblAAngleZPoint.Enabled			= false;
					lblAAngleCyl.Enabled			= false;
					txtAAngleZPoint.Enabled			= false;
					txtAAngleCyl.Enabled			= false;
					break;
				// worm gear
				case 1:
					numPlanePointsNum.Enabled	= true;
					txtPlaneStartAngle.Enabled	= true;
					txtPlaneEndAngle.Enabled	= true;
					numCirclePointsNum.Enabled	= true;
					txtCircleStartAngle.Enabled	= true;
					txtCircleEndAngle.Enabled	= true;
					numCylinderPointsNum.Enabled	= false;
					txtCylinderStartAngle.Enabled	= false;
					txtCylinderEndAngle.Enabled		= false;
					cboCircleType.Enabled		= true;
					cboCylinderType.Enabled		= false;
					// Index 1 sets the circle type to 0 but lets the user change it. The cylinder
					// type is left untouched.
					cboCircleType.SelectedIndex		= 0;

					chkUseMultipleTipsZPoint.Enabled = false;
					chkUseMultipleTipsOuterCyl.Enabled = false;
					lblAAngleZPoint.Enabled			= false;
					lblAAngleCyl.Enabled			= false;
					txtAAngleZPoint.Enabled			= false;
					txtAAngleCyl.Enabled			= false;
					break;
				// helical/spur, race
				case 2:
				case 3:
					numPlanePointsNum.Enabled	= false;
					txtPlaneStartAngle.Enabled	= false;
					txtPlaneEndAngle.Enabled	= false;
					numCirclePointsNum.Enabled	= false;
					txtCircleStartAngle.Enabled	= false;
					txtCircleEndAngle.Enabled	= false;
					numCylinderPointsNum.Enabled	= true;
					txtCylinderStartAngle.Enabled	= true;
					txtCylinderEndAngle.Enabled		= true;
					cboCircleType.Enabled		= false;
					cboCylinderType.Enabled		= true;

					chkUseMultipleTipsZPoint.Enabled = true;
					chkUseMultipleTipsOuterCyl.Enabled = true;
					// For types 2 and 3 the A-angle fields follow their checkboxes, so switching
					// type restores a consistent state.
					if (chkUseMultipleTipsZPoint.Checked == true)
					{
						txtAAngleZPoint.Enabled			= true;
						lblAAngleZPoint.Enabled			= true;
					}
					else
					{
						txtAAngleZPoint.Enabled			= false;
						lblAAngleZPoint.Enabled			= false;
					}

					if (chkUseMultipleTipsOuterCyl.Checked == true)
					{
						lblAAngleCyl.Enabled			= true;
						txtAAngleCyl.Enabled			= true;
					}
					else
					{
						lblAAngleCyl.Enabled			= false;
						txtAAngleCyl.Enabled			= false;
					}
					break;
			}
		}

		/*
		 * This function validates all the values that are set in the controls.
		 */
		private void ValidateAll()
		{
			FormMain		MainF = (FormMain)this.MdiParent;

			// Each Tag is unboxed as bool, so every listed box must have had its Tag set before
			// the first call. OK is enabled only when all of them are non-empty. txtClearDist,
			// txtFlyRad and the A-angle boxes are checked by their text length instead.
			if (((bool)txtProbeFile.Tag	== true) &&
				((bool)txtAlignmentFile.Tag	== true) &&
				((bool)txtPartProgramName.Tag	== true) &&
				((bool)txtPrehitDist.Tag	== true) && 
				((bool)txtRetractDist.Tag	== true) &&
				((bool)txtClearHeight.Tag	== true) &&
				((bool)txtTouchSpeed.Tag	== true) &&
				((bool)txtMoveSpeed.Tag	== true) &&
				((bool)txtPlaneStartAngle.Tag	== true) &&
				((bool)txtPlaneEndAngle.Tag	== true) &&
				((bool)txtCircleStartAngle.Tag	== true) &&
				((bool)txtCircleEndAngle.Tag	== true) &&
				((bool)txtCylinderStartAngle.Tag	== true) &&
				((bool)txtCylinderEndAngle.Tag	== true) &&
				(txtClearDist.Text.Trim().Length != 0) &&
				(txtFlyRad.Text.Trim().Length != 0) &&
				(txtAAngle.Text.Trim().Length != 0) &&
				(txtAAngleZPoint.Text.Trim().Length != 0) &&
				(txtAAngleCyl.Text.Trim().Length != 0))
			{
				this.btnOK.Enabled	= true;
			}
			else
			{
				this.btnOK.Enabled	= false;
			}
		}

		/*
		 * This event handler is called when any text box's text is changed.
		 */
		private void txtControl_TextChanged(object sender, System.EventArgs e)
		{
			FormMain		MainF = (FormMain)this.MdiParent;
			TextBox			txt = (TextBox)sender;

			// Assigning Text inside TextChanged raises the event again whenever trimming changes
			// the text. The second pass then sees text that is already trimmed.
			txt.Text = txt.Text.Trim();

			if (txt.Text.Length != 0 && txt.Text != "")
			{
				txt.BackColor	= System.Drawing.Color.White;
				// Tag records whether the box is non-empty. ValidateAll reads it to decide whether
				// OK is enabled.
				txt.Tag			= true;
				ValidateAll();
				btnApply.Enabled	= true;
			}
			else
			{
				txt.BackColor	= System.Drawing.Color.Orange;
				txt.Tag			= false;
				ValidateAll();
			}
		}
	}
}
