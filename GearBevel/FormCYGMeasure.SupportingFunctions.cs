/*
 * Reads measured gear data out of the running PC-DMIS part program into the shared cylinder-gear
 * measurement object, and inserts the tip/root best-fit circles and diameter dimensions that those
 * reads later depend on. DoExternalCalculations adds constructions that feed dimensions named
 * DIMMAJ and DIMMIN, and GetDataFromProgram looks up those same names. It also reads pitch,
 * profile and helix/lead hits by command ID. All state is reached through the MDI parent FormMain:
 * the gear definition, the measurement object, the PC-DMIS application and the isSuccessful,
 * isExecuting and isBusyNow flags. The two small wrappers run the part program or the data read,
 * store the result in isSuccessful, and then clear a busy flag.
 */
using System;
using System.Windows.Forms;
using RalraNor.Gear.CylinderGear.Lib;
using RalraNor.Gear.SpiralBevelGear.Lib;
using PCDLRN;
using System.IO;

namespace RalraNor.Gear
{
    public partial class FormCYGMeasure : System.Windows.Forms.Form
    {
        //---------------------------------------------------------------
        #region Supporting Functions

        /// <summary>
		/// Receive data from the part program and store it into data structure.
		/// Not all features are measured for each part, so only the measured
		/// ones are flagged.
		/// </summary>
        private bool GetDataFromProgram()
        {
            //create parameters for the functions
            FormMain gearWindow = (FormMain)this.MdiParent;
            // The form must be an MDI child of FormMain. If MdiParent is null, the cast yields
            // null and this first dereference throws.
            RalraNor.Gear.CylinderGear.Lib.CylGear cylGear = gearWindow.cylinderGear;
            RalraNor.Gear.CylinderGear.Lib.CYGBasicParam basicParam = cylGear.BasicParams;
            CYGMeasure cylGearMeas = gearWindow.mesCylGear;
            RalraNor.Gear.CylinderGear.Lib.CYGMeasParams measParam = cylGearMeas.measParams;
            PCDLRN.Application pcdApp =  gearWindow.pcdApplication;
            PCDLRN.PartPrograms pcdPgrms = pcdApp.PartPrograms;

            PCDLRN.PartProgram pcdPrt = null;
            PCDLRN.Commands pcdCmds = null;
            PCDLRN.PointData ptTmp = null;
            PCDLRN.PointData ptVec = null;
            PCDLRN.Command cmdItem, cmdItemLeft, cmdDiaItem, cmdItemF, cmdItemL;
            PCDLRN.PointData ptEleTita;
            System.Type typeEleTita = null;
            object objEleTita = null;

            // A PointData is created through its COM ProgID and passed by reference to every
            // GetData call below. Its X is read after each call and doubled into the last argument
            // of each DrarenoBevelPoint.
            objEleTita = Microsoft.VisualBasic.Interaction.CreateObject("PCDLRN.PointData");
            ptEleTita = objEleTita as PCDLRN.PointData;

            PCDLRN.FeatCmd featCmd;
            PCDLRN.DimensionCmd dimCmd;

            // These are references into cylGearMeas.measFeatures, so every Clear and Add below
            // changes the measurement object that the rest of the program sees.
            CYGPitch cylPitch = cylGearMeas.measFeatures.featPitch;
			CYGProfile cylProfile=cylGearMeas.measFeatures.featProfile;
			CYGHelix cylHelix=cylGearMeas.measFeatures.featHelix;
			CYGTipRoot cylTipRoot=cylGearMeas.measFeatures.featTipRoot;
            
        
			int[,] segRange = null;

            // The workset name is the alignment file name without its last four characters,
            // repeated around a colon. For example, "ALIGN.aln" becomes "ALIGN:ALIGN". A name
            // shorter than four characters makes Substring throw.
            FileInfo alignFileInfo = new FileInfo(measParam.AlignmentFile);
            string strTmp = alignFileInfo.Name;
            strTmp = strTmp.Substring(0, strTmp.Length - 4);
            string strCmdTmp = strTmp;
            string strWorksetName =strTmp + ":" + strCmdTmp;

            // Commands are looked up in whichever program PC-DMIS has active, while
            // DoExternalCalculations edits prtWrapper.partProgram. The two must be the same
            // program for the DIMMAJ and DIMMIN names to be found.
            pcdPrt = pcdApp.ActivePartProgram;
            pcdCmds = pcdPrt.Commands;

            //get data from part program
			
            //tip/root
            //major diam
            if (cylTipRoot.MeasureNow && cylTipRoot.TipTeethNumber != 0)
            {
                // DIMMAJ is the dimension that DoExternalCalculations creates on the MAJOR_D
                // best-fit circle. Its Measured, Max and Min values are stored as majDiam,
                // actRoundness and actRunout.
                cmdDiaItem = pcdCmds.Item("DIMMAJ");
                if (cmdDiaItem != null)
                {
                    cmdDiaItem.Next();
                    if (cmdDiaItem != null)
                    {
                        //use dimension command to get max and min values
                        dimCmd = cmdDiaItem.DimensionCommand;
                        if (dimCmd != null)
                        {
                            cylTipRoot.majDiam = dimCmd.Measured;
                            cylTipRoot.actRoundness = dimCmd.Max;
                            cylTipRoot.actRunout = dimCmd.Min;

                            //set flag to true to indicate tip/root is measured
                            gearWindow.mesCylGear.IsTipRootMeasured = true;
                            
                        }
                    }
                }
            }
            //minor diam
            if (cylTipRoot.MeasureNow && cylTipRoot.RootTeethNumber != 0)
            {
                // DIMMIN is the dimension on the MINOR_D circle. Either diameter read on its own
                // is enough to set IsTipRootMeasured, because gearWindow.mesCylGear is the same
                // object as cylGearMeas.
                cmdDiaItem = pcdCmds.Item("DIMMIN");
                if (cmdDiaItem != null)
                {
                    cmdDiaItem.Next();
                    if (cmdDiaItem != null)
                    {
                        //use dimension command to get max and min values
                        dimCmd = cmdDiaItem.DimensionCommand;
                        if (dimCmd != null)
                        {
                            cylTipRoot.minDiam = dimCmd.Measured;
                            cylTipRoot.actRCirX = dimCmd.Max;
                            cylTipRoot.actRCirY = dimCmd.Min;

                            //set flag to true to indicate tip/root is measured
                            gearWindow.mesCylGear.IsTipRootMeasured = true;
                        }
                    }
                }
            }

			//pitch
			cmdItemF = pcdCmds.Item("TFR0PNT");
			// TFR0PNT and TFL0PNT hold one feature per measured tooth, addressed from index 1.
			// Both point lists are cleared first, so a repeated read replaces the previous pitch
			// data instead of appending to it.
			cmdItemL = pcdCmds.Item("TFL0PNT");
			cylPitch.LeftPoints.Clear();
			cylPitch.RightPoints.Clear();

            DrarenoBevelPoint measuredPoint;
            // In a segment gear only some teeth are probed, and each unprobed tooth is filled in
            // by rotating a measured point. segRange has one row per segment with start and end
            // tooth, so Length/2 is the row count.
            if (basicParam.IsSegmentGear)
            {
                // Worked case with rows {1,3} and {10,12} and 20 teeth. Segment 0 reads teeth 1–3
                // from feature indices 1–3 and then fills teeth 4–9. Segment 1 reads teeth 10–12
                // from feature indices 4–6 and then fills teeth 13–20.
                segRange = this.GetSegmentRange(basicParam.SegmentIntervalsToothNo);
                int segNo = segRange.Length / 2;
                //index for feature item in pitch command, start from tooth 1
                int nTootIndex = 1;
                for (int i = 0; i < segNo; i++)
                {
                    // Progress steps by whole segments, so it tops out below 100 here. With two
                    // segments it reports 0% and then 50%.
                    nProgValue = (int)((i * 1.0) / segNo * 100.0);
                    strMsgInDlg = string.Format("Receiving Pitch Data from part program({0}%)...",nProgValue);
                    
                    int nSegStart = segRange[i, 0];
                    int nSegEnd = segRange[i, 1];
                    for (int j = nSegStart; j <= nSegEnd; j++)
                    {
                        //get items from the part program
                        cmdItem = cmdItemF.Item(nTootIndex);
                        featCmd = cmdItem.FeatureCommand;
                        // For pitch only hit 1 of each feature is used. GetData takes an empty
                        // workset name, while the XYZ and IJK hits are read in the alignment
                        // workset built above.
                        featCmd.GetData(ref ptEleTita, FDATA_TYPES.PVT_ELETITA,
                            FDATA_DATASET.DS_WORKSET, FDATA_COORDSYS.CS_DEFAULT, "", ENUM_PLANE_TYPE.PLANE_TYPE_IJK);
                        ptTmp = featCmd.GetHit(1, FHITDATA_TYPES.PVT_XYZ,
                            FDATA_DATASET.DS_WORKSET, FDATA_COORDSYS.CS_DEFAULT, strWorksetName, ENUM_PLANE_TYPE.PLANE_TYPE_IJK);
                        ptVec = featCmd.GetHit(1, FHITDATA_TYPES.PVT_IJK,
                            FDATA_DATASET.DS_WORKSET, FDATA_COORDSYS.CS_DEFAULT, strWorksetName, ENUM_PLANE_TYPE.PLANE_TYPE_IJK);
						//add to right array
						measuredPoint = new DrarenoBevelPoint(ptTmp.X, ptTmp.Y, ptTmp.Z, ptVec.I, ptVec.J, ptVec.K, ptEleTita.X * 2);
						cylPitch.RightPoints.Add(measuredPoint);

                        //exactly the same for left point
                        cmdItem = cmdItemL.Item(nTootIndex);
                        featCmd = cmdItem.FeatureCommand;
                        featCmd.GetData(ref ptEleTita, FDATA_TYPES.PVT_ELETITA, 
                            FDATA_DATASET.DS_WORKSET, FDATA_COORDSYS.CS_DEFAULT, "", ENUM_PLANE_TYPE.PLANE_TYPE_IJK);
                        ptTmp = featCmd.GetHit(1, FHITDATA_TYPES.PVT_XYZ,
                            FDATA_DATASET.DS_WORKSET, FDATA_COORDSYS.CS_DEFAULT, strWorksetName, ENUM_PLANE_TYPE.PLANE_TYPE_IJK);
                        ptVec = featCmd.GetHit(1, FHITDATA_TYPES.PVT_IJK,
                            FDATA_DATASET.DS_WORKSET, FDATA_COORDSYS.CS_DEFAULT, strWorksetName, ENUM_PLANE_TYPE.PLANE_TYPE_IJK);
						//add to left array
						measuredPoint = new DrarenoBevelPoint(ptTmp.X, ptTmp.Y, ptTmp.Z, ptVec.I, ptVec.J, ptVec.K, ptEleTita.X * 2);
						cylPitch.LeftPoints.Add(measuredPoint);

                        //increment feature index
                        nTootIndex++;
                    }
                    //create rest points based on cyclical formula
                    //theta only for calculation, dont display it in the results
                    double theta = -360 * DEG2RAD / basicParam.ToothNum;
                    // Every segment rotates from the first right and left point of tooth 1, not
                    // from its own first point. As a result, filled positions are whole multiples
                    // of the tooth pitch away from tooth 1.
                    double xRight = ((DrarenoBevelPoint)(cylPitch.RightPoints[0])).X;
                    double yRight = ((DrarenoBevelPoint)(cylPitch.RightPoints[0])).Y;
                    double xLeft = ((DrarenoBevelPoint)(cylPitch.LeftPoints[0])).X;
                    double yLeft = ((DrarenoBevelPoint)(cylPitch.LeftPoints[0])).Y;
                    // All filled points take the Z of the last left point read.
                    double fZ = ptTmp.Z;
                    //last tooth to fill in this segment
                    int toothNo;
                    // A segment fills up to the tooth just before the next segment starts. The
                    // last segment fills through ToothNum, so the lists end with one entry per
                    // tooth.
                    if (i < segNo - 1)
                    {
                        toothNo = segRange[i + 1, 0] - 1;
                    }
                    else
                    {
                        toothNo = basicParam.ToothNum;
                    }
                    // With 20 teeth, theta is −18° in radians. Tooth 4 is tooth 1's XY rotated by
                    // 3·theta, which is −54°, about the Z axis. I, J and K are zeroed, and TipDiam
                    // takes the last doubled value read.
                    for (int j = nSegEnd + 1; j <= toothNo; j++)
                    {
                        //also save it in point array
                        measuredPoint = new DrarenoBevelPoint(0, 0, 0, 0, 0, 1, 1);

                        // Index j−1 reaches the point just added only while each list held exactly
                        // j−1 entries before the Add. This holds when the first segment starts at
                        // tooth 1 and each read range follows the previous fill directly.
                        cylPitch.RightPoints.Add(measuredPoint);
                        ((DrarenoBevelPoint)(cylPitch.RightPoints[j - 1])).X = xRight * Math.Cos(theta * (j - 1)) - yRight * Math.Sin(theta * (j - 1));
                        ((DrarenoBevelPoint)(cylPitch.RightPoints[j - 1])).Y = xRight * Math.Sin(theta * (j - 1)) + yRight * Math.Cos(theta * (j - 1));
                        ((DrarenoBevelPoint)(cylPitch.RightPoints[j - 1])).Z = fZ;
                        ((DrarenoBevelPoint)(cylPitch.RightPoints[j - 1])).I = 0;
                        ((DrarenoBevelPoint)(cylPitch.RightPoints[j - 1])).J = 0;
                        ((DrarenoBevelPoint)(cylPitch.RightPoints[j - 1])).K = 0;
                        ((DrarenoBevelPoint)(cylPitch.RightPoints[j - 1])).TipDiam = ptEleTita.X * 2;

                        //also save it in point array 
                        measuredPoint = new DrarenoBevelPoint(0, 0, 0, 0, 0, 1, 1);
                        cylPitch.LeftPoints.Add(measuredPoint);
                        ((DrarenoBevelPoint)(cylPitch.LeftPoints[j - 1])).X = xLeft * Math.Cos(theta * (j - 1)) - yLeft * Math.Sin(theta * (j - 1));
                        ((DrarenoBevelPoint)(cylPitch.LeftPoints[j - 1])).Y = xLeft * Math.Sin(theta * (j - 1)) + yLeft * Math.Cos(theta * (j - 1));
                        ((DrarenoBevelPoint)(cylPitch.LeftPoints[j - 1])).Z = fZ;
                        ((DrarenoBevelPoint)(cylPitch.LeftPoints[j - 1])).I = 0;
                        ((DrarenoBevelPoint)(cylPitch.LeftPoints[j - 1])).J = 0;
                        ((DrarenoBevelPoint)(cylPitch.LeftPoints[j - 1])).K = 0;
                        ((DrarenoBevelPoint)(cylPitch.LeftPoints[j - 1])).TipDiam = ptEleTita.X * 2;
                    }
                }
            }
            else
            {
                // Without segments, every tooth is read directly, so feature index and tooth
                // number are the same value j. No points are synthesised.
                for (int j = 1; j <= basicParam.ToothNum; j++)
                {
                    // Here progress uses j rather than j−1, so it reports 100% on the last tooth.
                    nProgValue = (int)((j * 1.0) / basicParam.ToothNum * 100.0);
                    strMsgInDlg = string.Format("Receiving Pitch/Runout Data from part program({0}%)...", nProgValue);
                   
                    //get items from the part program
                    cmdItem = cmdItemF.Item(j);
                    featCmd = cmdItem.FeatureCommand;
                    featCmd.GetData(ref ptEleTita, FDATA_TYPES.PVT_ELETITA,
                        FDATA_DATASET.DS_WORKSET, FDATA_COORDSYS.CS_DEFAULT, "", ENUM_PLANE_TYPE.PLANE_TYPE_IJK);
                    ptTmp = featCmd.GetHit(1, FHITDATA_TYPES.PVT_XYZ,
                        FDATA_DATASET.DS_WORKSET, FDATA_COORDSYS.CS_DEFAULT, strWorksetName, ENUM_PLANE_TYPE.PLANE_TYPE_IJK);
                    ptVec = featCmd.GetHit(1, FHITDATA_TYPES.PVT_IJK,
                        FDATA_DATASET.DS_WORKSET, FDATA_COORDSYS.CS_DEFAULT, strWorksetName, ENUM_PLANE_TYPE.PLANE_TYPE_IJK);
					//add to right array
					measuredPoint = new DrarenoBevelPoint(ptTmp.X, ptTmp.Y, ptTmp.Z, ptVec.I, ptVec.J, ptVec.K, ptEleTita.X * 2);
					cylPitch.RightPoints.Add(measuredPoint);

                    //exactly the same for left point
                    cmdItem = cmdItemL.Item(j);
                    featCmd = cmdItem.FeatureCommand;
                    featCmd.GetData(ref ptEleTita, FDATA_TYPES.PVT_ELETITA,
                        FDATA_DATASET.DS_WORKSET, FDATA_COORDSYS.CS_DEFAULT, "", ENUM_PLANE_TYPE.PLANE_TYPE_IJK);
                    ptTmp = featCmd.GetHit(1, FHITDATA_TYPES.PVT_XYZ,
                        FDATA_DATASET.DS_WORKSET, FDATA_COORDSYS.CS_DEFAULT, strWorksetName, ENUM_PLANE_TYPE.PLANE_TYPE_IJK);
                    ptVec = featCmd.GetHit(1, FHITDATA_TYPES.PVT_IJK,
                        FDATA_DATASET.DS_WORKSET, FDATA_COORDSYS.CS_DEFAULT, strWorksetName, ENUM_PLANE_TYPE.PLANE_TYPE_IJK);
					//add to left array
					measuredPoint = new DrarenoBevelPoint(ptTmp.X, ptTmp.Y, ptTmp.Z, ptVec.I, ptVec.J, ptVec.K, ptEleTita.X * 2);
					cylPitch.LeftPoints.Add(measuredPoint);
                }
            }
            //set flag
            cylGearMeas.IsPitchMeasured = true;

            //profile
            nProgValue = 100;
            // nTemp carries the progress reached at the end of one flank into the next flank's
            // calculation.
            int nTemp = 0;
            // Profile data is read only when this feature is enabled and has teeth. When either
            // profile command is missing, MeasuredData is left empty but IsProfileMeasured is
            // still set to true.
            if(cylProfile.MeasureNow && cylProfile.TeethNumber != 0)
			{
                //reset measured data
                cylProfile.MeasuredData.Clear();

                ToothPoints toothPoints;
                // PROF_R and PROF_L hold one feature per profile tooth. Each feature carries a
                // variable number of hits.
                cmdItemF = pcdCmds.Item("PROF_R");
				cmdItemL = pcdCmds.Item("PROF_L");
				if (cmdItemF != null && cmdItemL != null)
				{
                    for (int j = 1; j <= cylProfile.TeethNumber; j++)
                    {
                        // Each tooth gets an equal share of 0–100, split into halves for the right
                        // and left flank. With 4 teeth and 10 hits, tooth 2 starts at 25. Its
                        // right flank climbs to 25 + (int)(9/10·12.5) = 36, and its left flank
                        // goes from 36 to 47.
                        nProgValue = (int)(((j - 1) * 1.0) / cylProfile.TeethNumber * 100.0);
                        nTemp = nProgValue;
                        // The base value cannot exceed 99 because j−1 < TeethNumber. The per-hit
                        // clamp below is what keeps accumulated values within 100.
                        if (nProgValue > 100)
                            nProgValue = 100;
                        strMsgInDlg =  string.Format("Receiving Profile Data from part program({0}%)...", nProgValue);
						// The ToothPoints entry is added before its hits are read. Every tooth
						// index therefore gets an entry even when its command or feature is null
						// and its flank lists stay empty.
						toothPoints = new ToothPoints();
						toothPoints.ToothIndex = j;

						//add object to measured data array first
						cylProfile.MeasuredData.Add(toothPoints);	
					
						cmdItem = cmdItemF.Item(j);
						cmdItemLeft = cmdItemL.Item(j);
						int nMesCount;
						if (cmdItem != null)
						{
							// The number of hits is taken from the feature's measured-point-count
							// field as text. Convert.ToInt32 throws if that text is not numeric.
							nMesCount=Convert.ToInt32(cmdItem.GetText(ENUM_FIELD_TYPES.LST_MESPOINT_NO,0));
							featCmd = cmdItem.FeatureCommand;
							if (featCmd!=null)
							{
                                for (int ji = 1; ji <= nMesCount; ji++)
                                {
                                    //calculate the progress
                                    int nTempIndividual = nTemp + (int)(((ji - 1) * 1.0) / nMesCount * (50.0 / cylProfile.TeethNumber));
                                    //check if it is the last point
                                    if (nTempIndividual > 100)
                                        nProgValue = 100;
                                    else
                                        nProgValue = nTempIndividual;
                                    strMsgInDlg = string.Format("Receiving Profile Data from part program({0}%)...", nProgValue);
									// ji runs 1..nMesCount as the hit index, so every stored point
									// is one hit of this flank in workset coordinates. The tip
									// diameter is read again for each hit.
									featCmd.GetData(ref ptEleTita,FDATA_TYPES.PVT_ELETITA,
										FDATA_DATASET.DS_WORKSET, FDATA_COORDSYS.CS_DEFAULT, "", ENUM_PLANE_TYPE.PLANE_TYPE_IJK);
									ptTmp = featCmd.GetHit(ji, FHITDATA_TYPES.PVT_XYZ,
										FDATA_DATASET.DS_WORKSET, FDATA_COORDSYS.CS_DEFAULT, strWorksetName, ENUM_PLANE_TYPE.PLANE_TYPE_IJK);
									ptVec = featCmd.GetHit(ji, FHITDATA_TYPES.PVT_IJK,
										FDATA_DATASET.DS_WORKSET, FDATA_COORDSYS.CS_DEFAULT, strWorksetName, ENUM_PLANE_TYPE.PLANE_TYPE_IJK);
									//save to array
                                    measuredPoint = new DrarenoBevelPoint(ptTmp.X, ptTmp.Y, ptTmp.Z, ptVec.I, ptVec.J, ptVec.K, ptEleTita.X * 2);
									toothPoints.RightPoints.Add(measuredPoint);
								}
							}
						}
                        //update flag, saved for next round
                        nTemp = nProgValue;

						// The left flank mirrors the right one, but it starts its progress from
						// the value the right flank reached.
						if (cmdItemLeft != null)
						{
							nMesCount=Convert.ToInt32(cmdItemLeft.GetText(ENUM_FIELD_TYPES.LST_MESPOINT_NO,0));
							featCmd = cmdItemLeft.FeatureCommand;
							if (featCmd!=null)
							{
								for(int ji = 1; ji <= nMesCount; ji++)
								{
                                    //calculate the progress
                                    int nTempIndividual = nTemp + (int)(((ji - 1) * 1.0) / nMesCount * (50.0 / cylProfile.TeethNumber));
                                    //check if it is the last point
                                    if (nTempIndividual > 100)
                                        nProgValue = 100;
                                    else
                                        nProgValue = nTempIndividual;
                                    strMsgInDlg = string.Format("Receiving Profile Data from part program({0}%)...", nProgValue);
                                    featCmd.GetData(ref ptEleTita,FDATA_TYPES.PVT_ELETITA,
										FDATA_DATASET.DS_WORKSET, FDATA_COORDSYS.CS_DEFAULT, "", ENUM_PLANE_TYPE.PLANE_TYPE_IJK);
									ptTmp = featCmd.GetHit(ji, FHITDATA_TYPES.PVT_XYZ,
										FDATA_DATASET.DS_WORKSET, FDATA_COORDSYS.CS_DEFAULT, strWorksetName, ENUM_PLANE_TYPE.PLANE_TYPE_IJK);
									ptVec = featCmd.GetHit(ji, FHITDATA_TYPES.PVT_IJK,
										FDATA_DATASET.DS_WORKSET, FDATA_COORDSYS.CS_DEFAULT, strWorksetName, ENUM_PLANE_TYPE.PLANE_TYPE_IJK);
									//save to array
                                    measuredPoint = new DrarenoBevelPoint(ptTmp.X, ptTmp.Y, ptTmp.Z, ptVec.I, ptVec.J, ptVec.K, ptEleTita.X * 2);
									toothPoints.LeftPoints.Add(measuredPoint);
								}
							}
						}
					}
				}
                //set flag
                cylGearMeas.IsProfileMeasured = true;
			}

            //helix/lead
            nProgValue = 100;
            nTemp = 0;
            // Helix/lead uses the same per-tooth, per-flank structure as profile, with LEAD_R and
            // LEAD_L. The only difference is that the base progress value is not clamped.
            if (cylHelix.MeasureNow && cylHelix.TeethNumber != 0)
			{
                //reset measured data
                cylHelix.MeasuredData.Clear();

                ToothPoints toothPoints;

                // As with profile, a missing lead command leaves MeasuredData empty while
                // IsHelixMeasured is still set.
                cmdItemF = pcdCmds.Item("LEAD_R");
				cmdItemL = pcdCmds.Item("LEAD_L");

				if (cmdItemF != null && cmdItemL != null)
				{
                    //get data from helix in each tooth
                    for (int j = 1; j <= cylHelix.TeethNumber; j++)
                    {
                        // For example, with 3 helix teeth the per-tooth bases are 0, 33 and 66.
                        // Each flank adds at most 50/3 ≈ 16 before truncation.
                        nProgValue = (int)(((j - 1) * 1.0) / cylHelix.TeethNumber * 100.0);
                        nTemp = nProgValue;
                        strMsgInDlg = string.Format("Receiving Helix/Lead Data from part program({0}%)...",nProgValue);
						toothPoints = new ToothPoints();
						toothPoints.ToothIndex = j;

						//add object to measured data array first
						cylHelix.MeasuredData.Add(toothPoints);	
						
						cmdItem = cmdItemF.Item(j);
						cmdItemLeft = cmdItemL.Item(j);
						int nMesCount;
						if (cmdItem != null)
						{
							nMesCount=Convert.ToInt32(cmdItem.GetText(ENUM_FIELD_TYPES.LST_MESPOINT_NO,0));
							featCmd = cmdItem.FeatureCommand;
							if (featCmd!=null)
							{
								// Each hit is stored in workset coordinates as position, direction
								// vector and doubled tip value.
								for(int ji = 1; ji <= nMesCount; ji++)
								{
                                    //calculate the progress
                                    int nTempIndividual = nTemp + (int)(((ji - 1) * 1.0) / nMesCount * (50.0 / cylHelix.TeethNumber));
                                    //check if it is the last point
                                    if (nTempIndividual > 100)
                                        nProgValue = 100;
                                    else
                                        nProgValue = nTempIndividual;
                                    strMsgInDlg = string.Format("Receiving Helix/Lead Data from part program({0}%)...",nProgValue);

									featCmd.GetData(ref ptEleTita,FDATA_TYPES.PVT_ELETITA,
										FDATA_DATASET.DS_WORKSET, FDATA_COORDSYS.CS_DEFAULT, "", ENUM_PLANE_TYPE.PLANE_TYPE_IJK);
									ptTmp = featCmd.GetHit(ji, FHITDATA_TYPES.PVT_XYZ,
										FDATA_DATASET.DS_WORKSET, FDATA_COORDSYS.CS_DEFAULT, strWorksetName, ENUM_PLANE_TYPE.PLANE_TYPE_IJK);
									ptVec = featCmd.GetHit(ji, FHITDATA_TYPES.PVT_IJK,
										FDATA_DATASET.DS_WORKSET, FDATA_COORDSYS.CS_DEFAULT, strWorksetName, ENUM_PLANE_TYPE.PLANE_TYPE_IJK);
									//save to array
                                    measuredPoint = new DrarenoBevelPoint(ptTmp.X, ptTmp.Y, ptTmp.Z, ptVec.I, ptVec.J, ptVec.K, ptEleTita.X * 2);
									toothPoints.RightPoints.Add(measuredPoint);
								}
							}
						}
                        //update flag, saved for next round
                        nTemp = nProgValue;

						if (cmdItemLeft != null)
						{
							nMesCount=Convert.ToInt32(cmdItemLeft.GetText(ENUM_FIELD_TYPES.LST_MESPOINT_NO,0));
							featCmd = cmdItemLeft.FeatureCommand;
							if (featCmd!=null)
							{
								for(int ji = 1; ji <= nMesCount; ji++)
								{
                                    //calculate the progress
                                    int nTempIndividual = nTemp + (int)(((ji - 1) * 1.0) / nMesCount * (50.0 / cylHelix.TeethNumber));
                                    //check if it is the last point
                                    if (nTempIndividual > 100)
                                        nProgValue = 100;
                                    else
                                        nProgValue = nTempIndividual;
                                    strMsgInDlg = string.Format("Receiving Helix/Lead Data from part program({0}%)...", nProgValue);

									featCmd.GetData(ref ptEleTita,FDATA_TYPES.PVT_ELETITA,
										FDATA_DATASET.DS_WORKSET, FDATA_COORDSYS.CS_DEFAULT, "", ENUM_PLANE_TYPE.PLANE_TYPE_IJK);
									ptTmp = featCmd.GetHit(ji, FHITDATA_TYPES.PVT_XYZ,
										FDATA_DATASET.DS_WORKSET, FDATA_COORDSYS.CS_DEFAULT, strWorksetName, ENUM_PLANE_TYPE.PLANE_TYPE_IJK);
									ptVec = featCmd.GetHit(ji, FHITDATA_TYPES.PVT_IJK,
										FDATA_DATASET.DS_WORKSET, FDATA_COORDSYS.CS_DEFAULT, strWorksetName, ENUM_PLANE_TYPE.PLANE_TYPE_IJK);
									//save to array
                                    measuredPoint = new DrarenoBevelPoint(ptTmp.X, ptTmp.Y, ptTmp.Z, ptVec.I, ptVec.J, ptVec.K, ptEleTita.X * 2);
                                    toothPoints.LeftPoints.Add(measuredPoint);
								}
							}
						}
					}
				}
                //set flag
                cylGearMeas.IsHelixMeasured = true;
			}
            // The method returns true on every path that completes. Failures in PC-DMIS or COM
            // surface as exceptions rather than as false.
            return true;
        }

        /// <summary>
		/// Execute the part program.
		/// </summary>
        private void ExecutingPartProgram()
        {
            //create parameters for the functions
            FormMain gearWindow = (FormMain)this.MdiParent;

            // isExecuting is cleared only after Execute returns. If Execute throws, the flag is
            // not changed here.
            gearWindow.isSuccessful = prtWrapper.Execute();

            //already done here, change flags
            gearWindow.isExecuting = false;
        }

        /// <summary>
        /// Runs the data read and records its outcome in gearWindow.isSuccessful. Because
        /// GetDataFromProgram returns true whenever it completes, isBusyNow is cleared only when no
        /// exception occurs.
        /// </summary>
        private void GetDataFromPartProgram()
        {
            //create parameters for the functions
            FormMain gearWindow = (FormMain)this.MdiParent;

            // This is true on every completed read, so isSuccessful separates completion from an
            // exception, not the quality of the data.
            gearWindow.isSuccessful = GetDataFromProgram();

            //already done here, change flags
            gearWindow.isBusyNow = false;
        }

        /// <summary>
		/// Inserts best fit circle constructions and diameter dimensions
		/// for the tip/root features into the part program.
		/// </summary>
        private bool DoExternalCalculations()
        {
            //create parameters for the functions
            FormMain gearWindow = (FormMain)this.MdiParent;
            // The same MDI-parent state as in GetDataFromProgram is used, but commands are
            // inserted into the wrapper's part program instead of the active one.
            RalraNor.Gear.CylinderGear.Lib.CylGear cylGear = gearWindow.cylinderGear;
            RalraNor.Gear.CylinderGear.Lib.CYGBasicParam basicParam = cylGear.BasicParams;
            CYGMeasure cylGearMeas = gearWindow.mesCylGear;
            RalraNor.Gear.CylinderGear.Lib.CYGMeasParams measParam = cylGearMeas.measParams;
            PCDLRN.Application pcdApp = gearWindow.pcdApplication;
            PCDLRN.PartPrograms pcdPgrms = pcdApp.PartPrograms;

            // The best-fit and dimension commands are created in prtWrapper.partProgram. They must
            // exist before a program run, so that GetDataFromProgram can later find DIMMAJ and
            // DIMMIN.
            PCDLRN.PartProgram pcdPrt = prtWrapper.partProgram;
            PCDLRN.Commands pcdCmds = pcdPrt.Commands;
            PCDLRN.Command cmdBestFit;
            PCDLRN.Command cmdBestFitR;
            PCDLRN.FeatCmd featCmd;

            string strTemp = "";
            string name;
            string specAxis;
            string dimName;
            string diameterMeasuredName;
            
            //unit
            string strUnit = "IN";
            // The unit string defaults to inches and changes only for the Millimeters unit. It is
            // passed to both diameter dimensions.
            if (cylGear.BasicParams.Unit == RalraNor.Gear.CylinderGear.Lib.CYGearUnit.Millimeters)
                strUnit = "MM";

            // MAJOR_D and MINOR_D name the two constructed circles. DIMMAJ and DIMMIN are the
            // dimension names that GetDataFromProgram looks up to read back tip and root
            // diameters.
            specAxis = "MAJOR_D";
            name = "MINOR_D";
            diameterMeasuredName = "DIMMAJ";
            dimName = "DIMMIN";

            //4.Tip and Root
            if (cylGearMeas.measFeatures.featTipRoot.MeasureNow)
            {
                //call the wrapper function to insert best fit command
                cmdBestFit = (cylGearMeas.measFeatures.featTipRoot.TipTeethNumber > 0) ? prtWrapper.InsertBestFitCircle() : null;
                // The tip circle is inserted only when TipTeethNumber is positive. The settings
                // below make it a computed construction with the nominal diameter TipDiamCircle,
                // and they enable best-fit and roundness output.
                if (cmdBestFit != null)
                {
                    //turn off move control
                    cmdBestFit.PutText("0", ENUM_FIELD_TYPES.LST_MOVE_CONTROL, 0);
                    //turn off sample control
                    cmdBestFit.PutText("0", ENUM_FIELD_TYPES.LST_SAMPLE_CONTROL, 0);
                    //turn off measurement on (for touch points)
                    cmdBestFit.PutText("0", ENUM_FIELD_TYPES.LST_TP_TEACH_MODE, 0);
                    //turn off measurement on (for scan points)
                    cmdBestFit.PutText("0", ENUM_FIELD_TYPES.LST_SP_TEACH_MODE, 0);
                    //turn off relative measure
                    cmdBestFit.PutText("0", ENUM_FIELD_TYPES.LST_RMEAS_MODE, 0);
                    //turn on measure mode
                    cmdBestFit.PutText("1", ENUM_FIELD_TYPES.LST_DIRECT_COMPUTATION, 0);
                    //put constructed diameter value
                    cmdBestFit.PutText(cylGearMeas.measFeatures.featTipRoot.TipDiamCircle.ToString(), ENUM_FIELD_TYPES.LST_D, 0);
                    //set construction name
                    cmdBestFit.PutText(specAxis, ENUM_FIELD_TYPES.LST_INPUT1_FEATURE, 0);
                    //set enable checkbox
                    cmdBestFit.SetToggleString(1, ENUM_FIELD_TYPES.LST_SHOW_BESTFIT_VALUES, 0);
                    // The two show toggles and the roundness toggle are all set to 1.
                    cmdBestFit.SetToggleString(1, ENUM_FIELD_TYPES.LST_SHOWZERO_BESTFIT_VALUES, 0);
                    cmdBestFit.SetToggleString(1, ENUM_FIELD_TYPES.LST_CALCULATE_ROUNDNESS, 0);

                    int teethNo = cylGearMeas.measFeatures.featTipRoot.TipTeethNumber;
                    featCmd = cmdBestFit.FeatureCommand;
                    // The input range covers tip points 1..TipTeethNumber. With 5 teeth the string
                    // is "RODPNT[1..5]". It is added as an input feature of the construction.
                    strTemp = string.Format("RODPNT[1.." + cylGearMeas.measFeatures.featTipRoot.TipTeethNumber.ToString()
                                            + "]");
                    featCmd.AddInputFeat(strTemp);

                    //based on this construction, insert a dimension for deviation from spec dia
                    prtWrapper.InsertLocationDDim(diameterMeasuredName, specAxis, strUnit,
                                                  cylGearMeas.measFeatures.featTipRoot.TipDiamCircle.ToString());
                }
                
                //call the wrapper function to insert best fit command
                //for minor diameter
                cmdBestFitR = prtWrapper.InsertBestFitCircle();
                // The root circle is inserted whenever tip/root is enabled, without checking
                // RootTeethNumber. It is configured like the tip circle, with RootDiamCircle as
                // its nominal diameter.
                if (cmdBestFitR != null)
                {
                    //turn off move control
                    cmdBestFitR.PutText("0", ENUM_FIELD_TYPES.LST_MOVE_CONTROL, 0);
                    //turn off sample control
                    cmdBestFitR.PutText("0", ENUM_FIELD_TYPES.LST_SAMPLE_CONTROL, 0);
                    //turn off measurement on (for touch points)
                    cmdBestFitR.PutText("0", ENUM_FIELD_TYPES.LST_TP_TEACH_MODE, 0);
                    //turn off measurement on (for scan points)
                    cmdBestFitR.PutText("0", ENUM_FIELD_TYPES.LST_SP_TEACH_MODE, 0);
                    //turn off relative measure
                    cmdBestFitR.PutText("0", ENUM_FIELD_TYPES.LST_RMEAS_MODE, 0);
                    //turn on measure mode
                    cmdBestFitR.PutText("1", ENUM_FIELD_TYPES.LST_DIRECT_COMPUTATION, 0);
                    //put constructed diameter value
                    cmdBestFitR.PutText(cylGearMeas.measFeatures.featTipRoot.RootDiamCircle.ToString(), ENUM_FIELD_TYPES.LST_D, 0);
                    //set construction name
                    cmdBestFitR.PutText(name, ENUM_FIELD_TYPES.LST_INPUT1_FEATURE, 0);
                    //set enable checkbox
                    cmdBestFitR.SetToggleString(1, ENUM_FIELD_TYPES.LST_SHOW_BESTFIT_VALUES, 0);
                    cmdBestFitR.SetToggleString(1, ENUM_FIELD_TYPES.LST_SHOWZERO_BESTFIT_VALUES, 0);
                    cmdBestFitR.SetToggleString(1, ENUM_FIELD_TYPES.LST_CALCULATE_ROUNDNESS, 0);
                    //set ranges
                    int teethNo = cylGearMeas.measFeatures.featTipRoot.RootTeethNumber;
                    // The root range is written as text into the first input-feature field at
                    // index 1. For 3 teeth it reads "RRRPNT[1..3]". The tip range goes through
                    // AddInputFeat instead.
                    strTemp = string.Format("RRRPNT[1.." + cylGearMeas.measFeatures.featTipRoot.RootTeethNumber.ToString()
                                             + "]");
                    cmdBestFitR.PutText(strTemp, ENUM_FIELD_TYPES.LST_INPUT_FEATURE1, 1);

                    //based on this construction, insert a dimension for deviation from spec dia
                    prtWrapper.InsertLocationDDim(dimName, name, strUnit,
                                                  cylGearMeas.measFeatures.featTipRoot.RootDiamCircle.ToString());
                }
            }

            // The method returns true once tip/root is skipped or both insertions are attempted. A
            // null from InsertBestFitCircle just skips that circle and its dimension.
            return true;
        }
        #endregion
        //---------------------------------------------------------------
    }
}
