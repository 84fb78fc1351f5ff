/*
 * Builds the part of a measuring part program, through the PCDLRN automation library, that scans
 * the tooth profile and the tooth lead on the right and left flanks of a cylindrical gear.
 * ScanProfileAndLead drives the work: it computes the point sets, then for each enabled scan it
 * appends optional density and speed commands, an IF block, an approach move, the scan command
 * from CreateProfileAndLead, a retract move and the IF end. Every method reads the gear, the
 * measuring parameters and the features from the MDI parent FormMain, so the form must be an MDI
 * child of FormMain. Commands go through prtWrapper at its insertion point, so the order of calls
 * is the order in the program.
 */
using System;
using RalraNor.Gear.SpiralBevelGear.Lib;
using System.Windows.Forms;
using RalraNor.Gear.CylinderGear.Lib;
using DialogResult = System.Windows.Forms.DialogResult;
using PCDLRN;


namespace RalraNor.Gear
{
    /// <summary>
    /// Измерения цилиндрических колес
    /// </summary>
    public partial class FormCYGMeasure : System.Windows.Forms.Form
	{
        /// <summary>
        /// Создает код измерения профиля или линии зуба,
        /// соответствующий заданному набору точек,
        /// на основе заранее заданного параметра сканирования.
        /// </summary>
        /// <param name="pData">Набор точек</param>
        /// <param name="ScnID">Имя сканирования</param>
        /// <param name="NumHits">Количество точек</param>
        public Command CreateProfileAndLead( point6 [] pData, string ScnID, int NumHits )
		{

			// The cast throws if the MDI parent is another form type; with no parent, fm is null
			// and the next line throws instead.
			FormMain fm = (FormMain)MdiParent;
			CylGear		cg  = fm.cylinderGear;
            CYGBasicParam bpm = cg.BasicParams;
			CYGMeasure mcyg = fm.mesCylGear;
			CYGMeasParams mpm = mcyg.measParams;
            CYGPitch		fp = mcyg.measFeatures.featPitch;
            CYGProfile		fpr = mcyg.measFeatures.featProfile;
            CYGHelix		fh = mcyg.measFeatures.featHelix;
            CYGTipRoot		fff = mcyg.measFeatures.featTipRoot;
            ICommands iCmds = prtWrapper.partProgram.Commands;
            
            Command iCmd;
            // Data index under which the boundary fields are written below, separate from the
            // one-based indexes used for the individual points.
            const int DataNum = 1000004;
            int Scan = 2;
            int Method = 2;
            int NScan = 4;
            int NMethod = 2;
            long Type = 100010L;
            long SubType;
            double nUnits = 1.0;
            bool isLeadScan = false;
            // The probe kind alone picks the scan method, the NScan and NMethod toggles and the
            // command subtype; the defaults above are replaced on both paths.
            if( mpm.UseAnalogProbe )
            {
                Scan = 2;
                Method = 3;
                NScan = 3;
                NMethod = 2;
                SubType = 200060L;
            }
            else
            {
                Scan = 2;
                Method = 2;
                NScan = 4;
                NMethod = 2;
                SubType = 200010L;
            }
            // Any ID containing "LEAD" counts as a lead scan, so "LEAD_R" and "LEAD_L" from
            // ScanProfileAndLead qualify while "PROF_R" and "PROF_L" do not.
            if( ScnID.IndexOf( "LEAD" ) != -1 ) isLeadScan = true;
            // Only a lead scan on a non-spur gear gets command type 100145; profile scans and spur
            // lead scans keep 100010.
            if( isLeadScan && cg.BasicParams.GearType != CYGearType.SpurGear )
            {
                Type = 100145L;
            }

            // Scales the fixed threshold and resolution below: in Mm units 0.1 becomes 2.54 and
            // 0.001 becomes 0.0254, otherwise they stay as written.
            if( bpm.Unit == CYGearUnit.Mm )
            {
                nUnits = 25.4;
            }

            string stNumHits = String.Format("{0}", NumHits );
            // If the wrapper returns null, nothing is filled and the method returns null; the
            // calls in ScanProfileAndLead ignore the result, so the surrounding moves and IF block
            // are still inserted.
            iCmd = prtWrapper.InsertBasicScanCommand( ScnID, Type, SubType );

            if( iCmd != null )
            {
                // For helical lead scans, writes an origin point, the direction (0, 0, 1) and a
                // scan radius equal to half the pitch measuring diameter, with four decimals; for
                // example, MeasDiameter 50 gives "25.0000".
                if( isLeadScan && bpm.HelixDirection != CYGearHelixDirection.Spur )
                {
                    iCmd.PutText( "0.0", ENUM_FIELD_TYPES.F_X1_COORD, 1000001 );
                    iCmd.PutText( "0.0", ENUM_FIELD_TYPES.F_Y1_COORD, 1000001 ); 
                    iCmd.PutText( "0.0", ENUM_FIELD_TYPES.F_Z1_COORD, 1000001 ); 
                    iCmd.PutText( "0.0", ENUM_FIELD_TYPES.F_I1_COSINE, 1000001 ); 
                    iCmd.PutText( "0.0", ENUM_FIELD_TYPES.F_J1_COSINE, 1000001 ); 
                    iCmd.PutText( "1.0", ENUM_FIELD_TYPES.F_K1_COSINE, 1000001 );
                    string sDiameterP = String.Format("{0:F4}", fp.MeasDiameter/2.0 );
                    iCmd.PutText( sDiameterP, ENUM_FIELD_TYPES.F_SCAN_RAD2, 1000001 ); 
                }
                iCmd.SetToggleString( Scan, ENUM_FIELD_TYPES.F_STYLUS_TYPE, 1000006 );
                iCmd.SetToggleString( Method, ENUM_FIELD_TYPES.F_MEASURE_TYPE, 1000003 );
                iCmd.SetToggleString( 1, ENUM_FIELD_TYPES.F_DWELL_EN_FLAG, 0 ); 
                iCmd.SetToggleString( 1, ENUM_FIELD_TYPES.F_REPORT_FLAG, 0 ); 

                // The threshold is set only for the analog probe, and the resolution below only
                // for the other probe, so each command carries exactly one of the two.
                if( mpm.UseAnalogProbe )
                {
                    string att = String.Format( "{0}", 0.1*nUnits );
                    iCmd.PutText( att, ENUM_FIELD_TYPES.F_MEAS_THRESH, 1000006 ); 
                }

                iCmd.SetToggleString( NMethod, ENUM_FIELD_TYPES.F_FLAG_DISCRETE_PTS, 1000005 ); 
                iCmd.PutText( stNumHits, ENUM_FIELD_TYPES.F_NO_OF_DELTA_MEAS, 0 );
                iCmd.PutText( "0", ENUM_FIELD_TYPES.F_TYPE_LAST_MOVE, 0 ); 
                iCmd.PutText( "0", ENUM_FIELD_TYPES.FT_AVERAGING, 1000001 ); 
                iCmd.PutText( ScnID, ENUM_FIELD_TYPES.F_ID, 0 );

                if( !mpm.UseAnalogProbe )
                {
                    string att = String.Format( "{0}", 0.001*nUnits );
                    iCmd.PutText( att, ENUM_FIELD_TYPES.F_MEAS_RESOL, 1000002 ); 
                }

                // Needs at least one point, and each point's xyzijk needs six entries: indices 0
                // to 2 are written as coordinates and 3 to 5 as I, J, K cosines. The first point's
                // XYZ go into the fields given by the raw enum values 10, 11 and 12.
                string stTmp = String.Format("{0}", pData[0].xyzijk[0] );
                iCmd.PutText( stTmp, (ENUM_FIELD_TYPES)10, 1000001 ); 
                stTmp = String.Format("{0}", pData[0].xyzijk[1] );
                iCmd.PutText( stTmp, (ENUM_FIELD_TYPES)11, 1000001 ); 
                stTmp = String.Format("{0}", pData[0].xyzijk[2] );
                iCmd.PutText( stTmp, (ENUM_FIELD_TYPES)12, 1000001 );

                double[] axi = new double[3];
                
                axi[0] = pData[0].xyzijk[3];
                axi[1] = pData[0].xyzijk[4];
                axi[2] = pData[0].xyzijk[5];

                stTmp = String.Format("{0}", axi[0] );
                iCmd.PutText( stTmp, ENUM_FIELD_TYPES.F_APPROACH_I_COSINE, 1000001 ); 
                stTmp = String.Format("{0}", axi[1] );
                iCmd.PutText( stTmp, ENUM_FIELD_TYPES.F_APPROACH_J_COSINE, 1000001 ); 
                stTmp = String.Format("{0}", axi[2] );
                iCmd.PutText( stTmp, ENUM_FIELD_TYPES.F_APPROACH_K_COSINE, 1000001 ); 


                // Index of the last point used. NumHits must be between 1 and pData.Length;
                // NumHits 0 gives -1, and the next line throws.
                int Num = NumHits - 1;

                double[] pXYZ = new double[3];
                pXYZ[0] = pData[Num].xyzijk[0];
                pXYZ[1] = pData[Num].xyzijk[1];
                pXYZ[2] = pData[Num].xyzijk[2];

                stTmp = String.Format("{0}", pXYZ[0] );
                iCmd.PutText( stTmp, ENUM_FIELD_TYPES.F_X2_COORD, 1000001 ); 
                stTmp = String.Format("{0}", pXYZ[1] );
                iCmd.PutText( stTmp, ENUM_FIELD_TYPES.F_Y2_COORD, 1000001 ); 
                stTmp = String.Format("{0}", pXYZ[2] );
                iCmd.PutText( stTmp, ENUM_FIELD_TYPES.F_Z2_COORD, 1000001 );

                double[] axi1 = new double[3];
                
                axi1[0] = pData[Num].xyzijk[3];
                axi1[1] = pData[Num].xyzijk[4];
                axi1[2] = pData[Num].xyzijk[5];

                stTmp = String.Format("{0}", axi1[0] );
                iCmd.PutText( stTmp, ENUM_FIELD_TYPES.F_APPROACH_I_COSINE2, 1000001 ); 
                stTmp = String.Format("{0}", axi1[1] );
                iCmd.PutText( stTmp, ENUM_FIELD_TYPES.F_APPROACH_J_COSINE2, 1000001 ); 
                stTmp = String.Format("{0}", axi1[2] );
                iCmd.PutText( stTmp, ENUM_FIELD_TYPES.F_APPROACH_K_COSINE2, 1000001 ); 

                // The chord from the first point to the last, passed through GearMath.Normalize,
                // is written as the distance vector; for example, first (10,0,0) and last
                // (10,0,20) give the chord (0,0,20).
                double[] Vector = new double[3];

                Vector[0] = pData[Num].xyzijk[0] - pData[0].xyzijk[0];
                Vector[1] = pData[Num].xyzijk[1] - pData[0].xyzijk[1];
                Vector[2] = pData[Num].xyzijk[2] - pData[0].xyzijk[2];
                
                GearMath.Normalize( ref Vector );

                stTmp = String.Format("{0}", Vector[0] );
                iCmd.PutText( stTmp, ENUM_FIELD_TYPES.FH_DIST_VEC_I_COSINE, 1000001 ); 
                stTmp = String.Format("{0}", Vector[1] );
                iCmd.PutText( stTmp, ENUM_FIELD_TYPES.FH_DIST_VEC_J_COSINE, 1000001 ); 
                stTmp = String.Format("{0}", Vector[2] );
                iCmd.PutText( stTmp, ENUM_FIELD_TYPES.FH_DIST_VEC_K_COSINE, 1000001 );
                
                // GearMath.Cross takes Vector by ref with the first point's approach vector, and
                // whatever it leaves in Vector is written as the orientation vector.
                GearMath.Cross( ref Vector, axi );

                stTmp = String.Format("{0}", Vector[0] );
                iCmd.PutText( stTmp, ENUM_FIELD_TYPES.FH_ORIEN_VEC_I_COSINE, 1000001 ); 
                stTmp = String.Format("{0}", Vector[1] );
                iCmd.PutText( stTmp, ENUM_FIELD_TYPES.FH_ORIEN_VEC_J_COSINE, 1000001 ); 
                stTmp = String.Format("{0}", Vector[2] );
                iCmd.PutText( stTmp, ENUM_FIELD_TYPES.FH_ORIEN_VEC_K_COSINE, 1000001 ); 
                
                // The second cross product, with the last point's approach vector, starts from the
                // orientation values just written. Its result feeds the UFACE fields below, so
                // these steps must keep their order.
                GearMath.Cross( ref Vector, axi1 );

                // SetBoundary turns the boundary type from the measuring parameters into the
                // toggle index for which vector the boundary uses.
                int Dir = SetBoundary(mpm.TypeOfBoundary);

                iCmd.SetToggleString( Dir, ENUM_FIELD_TYPES.FH_VECTOR_TO_USE, DataNum );

                // The boundary point is the last scan point, written under DataNum rather than
                // under a point index.
                stTmp = String.Format("{0}", pXYZ[0] );
                iCmd.PutText( stTmp, ENUM_FIELD_TYPES.F_X1_COORD, DataNum ); 
                stTmp = String.Format("{0}", pXYZ[1] );
                iCmd.PutText( stTmp, ENUM_FIELD_TYPES.F_Y1_COORD, DataNum ); 
                stTmp = String.Format("{0}", pXYZ[2] );
                iCmd.PutText( stTmp, ENUM_FIELD_TYPES.F_Z1_COORD, DataNum );

                stTmp = String.Format("{0}", Vector[0] );
                iCmd.PutText( stTmp, ENUM_FIELD_TYPES.FH_ORIEN_UFACE_I, DataNum ); 
                stTmp = String.Format("{0}", Vector[1] );
                iCmd.PutText( stTmp, ENUM_FIELD_TYPES.FH_ORIEN_UFACE_J, DataNum ); 
                stTmp = String.Format("{0}", Vector[2] );
                iCmd.PutText( stTmp, ENUM_FIELD_TYPES.FH_ORIEN_UFACE_K, DataNum );

                // The crossing number is written for every boundary type.
                iCmd.PutText("" + mpm.CrossingNumber, ENUM_FIELD_TYPES.FH_CLOSEST_ITERATION, DataNum); 

                if( mpm.TypeOfBoundary == BoundaryType.SplitLoop4Planes )
                {
                    iCmd.PutText( "" +  mpm.CrossingNumber, ENUM_FIELD_TYPES.FH_CLOSEST_ITERATION, DataNum); 
                }

                // FullP and SplitLoop3Planes take the radius as PR_RADIUS and Cylinder takes it as
                // CYL_RADIUS; other boundary types get no radius.
                if( mpm.TypeOfBoundary == BoundaryType.FullP || mpm.TypeOfBoundary == BoundaryType.SplitLoop3Planes )
                {
                    iCmd.PutText( "" +  mpm.BoundaryRadius, ENUM_FIELD_TYPES.PR_RADIUS, DataNum ); 
                }

                if( mpm.TypeOfBoundary == BoundaryType.Cylinder )
                {
                    iCmd.PutText( "" +  mpm.BoundaryRadius, ENUM_FIELD_TYPES.CYL_RADIUS, DataNum ); 
                }

                // Writes every point from 0 to Num under the one-based index i + 1. NumHits 3, for
                // example, fills indexes 1, 2 and 3 with position and I, J, K.
                for( int i = 0; i <= Num; i++ )
                {
                    iCmd.SetToggleString( NMethod, ENUM_FIELD_TYPES.F_FLAG_DISCRETE_PTS, i + 1 );

                    stTmp = String.Format("{0}", pData[i].xyzijk[0] );
                    iCmd.PutText( stTmp, ENUM_FIELD_TYPES.F_X1_COORD, i + 1 ); 
                    stTmp = String.Format("{0}", pData[i].xyzijk[1] );
                    iCmd.PutText( stTmp, ENUM_FIELD_TYPES.F_Y1_COORD, i + 1 ); 
                    stTmp = String.Format("{0}", pData[i].xyzijk[2] );
                    iCmd.PutText( stTmp, ENUM_FIELD_TYPES.F_Z1_COORD, i + 1 );

                    stTmp = String.Format("{0}", pData[i].xyzijk[3] );
                    iCmd.PutText( stTmp, ENUM_FIELD_TYPES.F_I1_COSINE, i + 1 ); 
                    stTmp = String.Format("{0}", pData[i].xyzijk[4] );
                    iCmd.PutText( stTmp, ENUM_FIELD_TYPES.F_J1_COSINE, i + 1 ); 
                    stTmp = String.Format("{0}", pData[i].xyzijk[5] );
                    iCmd.PutText( stTmp, ENUM_FIELD_TYPES.F_K1_COSINE, i + 1 );
                } 
                // Returns the same command the wrapper inserted, now filled in.
                return ( iCmd );
            }
            else return ( null );
		}

        /// <summary>
        /// Вычисление координат перемещения для измерения линии зуба
        /// </summary>
        /// <param name="data">Массив координат</param>
        /// <param name="Dir">Направление обхода</param>
        /// <param name="width">Ширина промежуточной траектории</param>
        /// <param name="depth">Заглубление</param>
		public void CalculateHelixMovePoint( ref double[] data, int Dir, double width, double depth )
		{
            // Same MDI parent requirement as the other methods.
            FormMain	fm = (FormMain)MdiParent;
			CylGear		cg = fm.cylinderGear;
            CYGBasicParam bpm = cg.BasicParams;
			CYGMeasure mcyg = fm.mesCylGear;
			CYGMeasParams mpm = mcyg.measParams;
			CYGPitch		fp = mcyg.measFeatures.featPitch;
			CYGProfile		fpr = mcyg.measFeatures.featProfile;
			CYGHelix		fh = mcyg.measFeatures.featHelix;
			CYGTipRoot		fff = mcyg.measFeatures.featTipRoot;

            double dMeasPD = fp.MeasDiameter;
            double dAlfaX  = bpm.TransvPressureAngle;
            // The offset is first made non-negative; for Space orientation it is then negated, so
            // the X shift points the other way.
            width = Math.Abs( width );
            double dCalcTh;

            // Space orientation works from the space width, and any other orientation from the
            // calculated tooth thickness.
            if( bpm.Orientation == CYGearOrientation.Space )
            {
                dCalcTh = bpm.SpaceWidth;
                width = -1.0*width;
            }
            else dCalcTh = bpm.CalcToothThickness;
            
            double dBEpsilon;

            double dAlfaHel = Math.Atan( Math.Tan( bpm.HelixAngle*DEG2RAD ) );
            // Pressure angle in radians at the pitch measuring diameter; the base diameter must
            // not exceed it, or Acos yields NaN. For example, base 46.985 and measuring 50 give
            // about 0.3491 rad, whose involute at the next line is 0.36397 - 0.34907 = 0.01490.
            double BDiam = Math.Acos( bpm.BaseCircleDiam/dMeasPD );
            dBEpsilon = Math.Tan( BDiam ) - BDiam;
            // The transverse pressure angle is stored in degrees, so it is converted before its
            // involute is taken.
            double dInvAlfaX = Math.Tan( dAlfaX*DEG2RAD ) - (dAlfaX)*DEG2RAD;
            double AngleBetw = dCalcTh - dMeasPD*(dBEpsilon - dInvAlfaX);
            double AngleDif  = AngleBetw/dMeasPD;

            double R = (dMeasPD/2.0);
            // Because RTip equals dMeasPD, the ratio below is 1 and dAlfaSpec is simply the helix
            // angle in radians; it is negated for a right hand and zeroed for spur gears.
            double RTip = dMeasPD; 

            double dAlfaSpec = Math.Atan( RTip/dMeasPD*Math.Tan( bpm.HelixAngle*DEG2RAD ) );
            if( bpm.HelixDirection == CYGearHelixDirection.Right ) dAlfaSpec = -dAlfaSpec;
            if( bpm.HelixDirection == CYGearHelixDirection.Spur ) dAlfaSpec = 0.0;
            AngleBetw = AngleBetw/dMeasPD;
            // The move point lies on the tip circle before the X offset is added.
            double RadBS = bpm.TipCircleDiam/2.0;
            // Rotates the point to follow the helix up to height depth. For example, MeasZCoord 0,
            // depth 10 and a 15 degree left helix with RTip 50 give 2*10*tan(-0.2618)/50 = -0.1072
            // rad.
            double dAddSpecAngle = 2.0*( Math.Abs( fp.MeasZCoord ) + depth )*Math.Tan( -dAlfaSpec )/(RTip); 
            if( bpm.HelixDirection == CYGearHelixDirection.Spur ) dAddSpecAngle = 0.0;

            // Both branches apply the same formulas, so a Space gear differs only through dCalcTh
            // and the negated width set above. Dir 0 uses -AngleBetw; any other Dir uses
            // +AngleBetw.
            if( bpm.Orientation != CYGearOrientation.Space )
            {
                if( Dir == 0 )
                {
                    // For example, RadBS 27.5, AngleBetw 0.05, no twist and width 2 give x =
                    // 27.4656 + 2 = 29.4656 and y = -1.3744; z is the depth passed in.
                    data[0] = RadBS*Math.Cos( -AngleBetw + dAddSpecAngle ) + width;
                    data[1] = RadBS*Math.Sin( -AngleBetw + dAddSpecAngle );
                    data[2] = depth;
                }
                else
                {
                    data[0] = RadBS*Math.Cos(  AngleBetw + dAddSpecAngle ) + width;
                    data[1] = RadBS*Math.Sin(  AngleBetw + dAddSpecAngle );
                    data[2] = depth;
                }
            }
            else
            {
                if( Dir == 0 )
                {
                    data[0] = RadBS*Math.Cos( -AngleBetw + dAddSpecAngle ) + width;
                    data[1] = RadBS*Math.Sin( -AngleBetw + dAddSpecAngle );
                    data[2] = depth;
                }
                else
                {
                    data[0] = RadBS*Math.Cos(  AngleBetw + dAddSpecAngle ) + width;
                    data[1] = RadBS*Math.Sin(  AngleBetw + dAddSpecAngle );
                    data[2] = depth;
                }
            }
		}

        /// <summary>
        /// Построение программы измерения 
        /// </summary>
		public bool ScanProfileAndLead()
		{
			// Same MDI parent requirement as the other methods.
			FormMain	fm = (FormMain)MdiParent;
			CylGear		cg = fm.cylinderGear;
            CYGBasicParam bpm = cg.BasicParams;
			CYGMeasure mcyg = fm.mesCylGear;
			CYGMeasParams mpm = mcyg.measParams;
			CYGPitch		fp = mcyg.measFeatures.featPitch;
			CYGProfile		fpr = mcyg.measFeatures.featProfile;
			CYGHelix		fh = mcyg.measFeatures.featHelix;
			CYGTipRoot		fff = mcyg.measFeatures.featTipRoot;

		    point6[]	ptsr = null, ptsl = null;
            point6[]    hptsr = null, hptsl = null;
            double[] data, data1;
            string If_str;

            data = new double[3];
            data1 = new double[3];

            // The arrays are sized from the feature point counts even when a feature is off; their
            // entries are filled only by the calculations below.
            ptsr = new point6[fpr.PointsNumber];
            ptsl = new point6[fpr.PointsNumber];
            hptsr = new point6[fh.PointsNumber];
            hptsl = new point6[fh.PointsNumber];
            // Points are computed under the same conditions that guard the scan blocks, so
            // unfilled arrays are never scanned.
            if( fpr.MeasureNow && fpr.TeethNumber != 0 ) CalculateProfilePoints( ref ptsr, ref ptsl );
            if( fh.MeasureNow && fh.TeethNumber != 0 ) CalculateLeadPoints( ref hptsr, ref hptsl );
   
            // Later commands are appended after the existing program; each insert is followed by
            // SetInsertionAtEnd so the next one lands after it.
            prtWrapper.SetInsertionAtEnd();
            #region Скан профиля по правому боку
            // The four blocks run in a fixed order, right profile, right lead, left profile, left
            // lead, and that order is the order in the program.
            if( fpr.MeasureNow && fpr.TeethNumber != 0 )
		    {
                // Density and speed commands are added only when an analog probe is used and
                // analog scanning is on; otherwise the scan runs with whatever settings are
                // already in effect.
                if( mpm.UseAnalogProbe && mpm.IsAnalogScan )
                {
                    prtWrapper.InsertPointDensityCommand( fpr.ScanDensity.ToString() );
                    prtWrapper.SetInsertionAtEnd();
                    prtWrapper.InsertScanSpeedCommand( fpr.ScanSpeed.ToString() );
                    prtWrapper.SetInsertionAtEnd();
                }

                // The IF block limits the scan to the teeth chosen in the feature's tooth list,
                // out of the gear's ToothNum teeth.
                If_str = CreateIfString( true, fpr.TeethNumber, fpr.TeethList, bpm.ToothNum );
                prtWrapper.InsertIfCommand( If_str );
                // Approach and retract call CalculatePitchMovePoint with the same arguments, so
                // the probe enters and leaves through the same point; Dir 0 is used for the right
                // flank and 1 for the left.
                CalculatePitchMovePoint( ref data1, 0, mpm.ClearanceDistance, -9999.0 );
                prtWrapper.InsertMovePoint( data1 );
                prtWrapper.SetInsertionAtEnd();
                // The returned command is not checked, so a failed insert still leaves the moves
                // and the IF end in place.
                CreateProfileAndLead( ptsr, "PROF_R", fpr.PointsNumber );

                CalculatePitchMovePoint( ref data1, 0, mpm.ClearanceDistance, -9999.0 );
                prtWrapper.InsertMovePoint( data1 );
                prtWrapper.SetInsertionAtEnd();
                prtWrapper.InsertIfEndCommand();
            }
            #endregion
            
            #region Скан линии по правому боку
            if( fh.TeethNumber != 0 && fh.MeasureNow )
		    {
                if( mpm.UseAnalogProbe && mpm.IsAnalogScan )
                {
                    prtWrapper.InsertPointDensityCommand( fh.ScanDensity.ToString() );
                    prtWrapper.SetInsertionAtEnd();
                    prtWrapper.InsertScanSpeedCommand( fh.ScanSpeed.ToString() );
                    prtWrapper.SetInsertionAtEnd();
                }

                If_str = CreateIfString( true, fh.TeethNumber, fh.TeethList, bpm.ToothNum );
                prtWrapper.InsertIfCommand( If_str );
                // The lead move points differ only in height: approach at StartZCoord and retract
                // at EndZCoord, both at the clearance distance.
                CalculateHelixMovePoint( ref data1, 0, mpm.ClearanceDistance, fh.StartZCoord );
                prtWrapper.InsertMovePoint( data1 );
                prtWrapper.SetInsertionAtEnd();
                CreateProfileAndLead( hptsr, "LEAD_R", fh.PointsNumber );

                CalculateHelixMovePoint( ref data1, 0, mpm.ClearanceDistance, fh.EndZCoord );
                prtWrapper.InsertMovePoint( data1 );
                prtWrapper.InsertIfEndCommand();
            }
            #endregion

            #region Скан профиля по левому боку
            if( fpr.MeasureNow && fpr.TeethNumber != 0 )
		    {
                if( mpm.UseAnalogProbe && mpm.IsAnalogScan)
                {
                    prtWrapper.InsertPointDensityCommand( fpr.ScanDensity.ToString() );
                    prtWrapper.SetInsertionAtEnd();
                    prtWrapper.InsertScanSpeedCommand( fpr.ScanSpeed.ToString() );
                    prtWrapper.SetInsertionAtEnd();
                }
                If_str = CreateIfString( true, fpr.TeethNumber, fpr.TeethList, bpm.ToothNum );
                prtWrapper.InsertIfCommand( If_str );
                // The left profile uses data, while the other blocks reuse data1; each array is
                // filled fresh before every use.
                CalculatePitchMovePoint( ref data, 1, mpm.ClearanceDistance, -9999.0 );
                prtWrapper.InsertMovePoint( data );
                prtWrapper.SetInsertionAtEnd();
                
                CreateProfileAndLead( ptsl, "PROF_L", fpr.PointsNumber );
                CalculatePitchMovePoint( ref data, 1, mpm.ClearanceDistance, -9999.0 );
                prtWrapper.InsertMovePoint( data );
                prtWrapper.SetInsertionAtEnd();
                prtWrapper.InsertIfEndCommand();
            }
            #endregion

            #region Скан линии по левому боку
            if( fh.TeethNumber != 0 && fh.MeasureNow )
		    {
                if( mpm.UseAnalogProbe && mpm.IsAnalogScan )
                {
                    prtWrapper.InsertPointDensityCommand( fh.ScanDensity.ToString() );
                    prtWrapper.SetInsertionAtEnd();
                    prtWrapper.InsertScanSpeedCommand( fh.ScanSpeed.ToString() );
                    prtWrapper.SetInsertionAtEnd();
                }
                If_str = CreateIfString( true, fh.TeethNumber, fh.TeethList, bpm.ToothNum );
                prtWrapper.InsertIfCommand( If_str );
                CalculateHelixMovePoint( ref data1, 1, mpm.ClearanceDistance, fh.StartZCoord );
                prtWrapper.InsertMovePoint( data1 );
                prtWrapper.SetInsertionAtEnd();
                
                CreateProfileAndLead( hptsl, "LEAD_L", fh.PointsNumber );

                prtWrapper.SetInsertionAtEnd();
                CalculateHelixMovePoint( ref data1, 1, mpm.ClearanceDistance, fh.EndZCoord );
                prtWrapper.InsertMovePoint( data1 );
                prtWrapper.SetInsertionAtEnd();
                prtWrapper.InsertIfEndCommand();
            }
            #endregion
		    // Always returns true; failures inside are not reported.
		    return ( true );
        }

        /// <summary>
        /// Вычисление набора точек, необходимого для измерения
        /// профиля зуба цилиндрического колеса
        /// </summary>
        /// <param name="pDataR">Точки правого бока</param>
        /// <param name="pDataL">Точки левого бока</param>
		public bool CalculateProfilePoints( ref point6[] pDataR, ref	point6[] pDataL )
        {
			// Same MDI parent requirement as the other methods.
			FormMain	fm = (FormMain)MdiParent;
			CylGear		cg = fm.cylinderGear;
            CYGBasicParam bpm = cg.BasicParams;
			CYGMeasure mcyg = fm.mesCylGear;
			CYGMeasParams mpm = mcyg.measParams;
			CYGPitch		fp = mcyg.measFeatures.featPitch;
			CYGProfile		fpr = mcyg.measFeatures.featProfile;
			CYGHelix		fh = mcyg.measFeatures.featHelix;
			CYGTipRoot		fff = mcyg.measFeatures.featTipRoot;

            double dInc, dHelixAngle, dAlfaX, dhBeta, dRadTS, dAlfaT, AngleBetw, Rad, AngXtra, HelAng;
            int i, Num;

            double dMeasPD = fp.MeasDiameter;
            dAlfaX  = bpm.TransvPressureAngle;
            // Diameter step between points. For example, start 40, end 60 and 21 points give 1.0;
            // with one point the double division yields infinity instead of throwing.
            dInc      = (fpr.EndDiameter - fpr.StartDiameter)/(fpr.PointsNumber - 1);
            // Num is the one-based index of the grid point nearest the measuring diameter. With
            // measuring 50, start 40 and step 1, Num is 11. With measuring 50.6 the fraction .6
            // rounds Num up to 12, so index 11 is set to 50.6 instead of 51.
            Num = (int)((dMeasPD - fpr.StartDiameter)/dInc) + 1;
             AngXtra = (dMeasPD - fpr.StartDiameter)/dInc;
            if( ( AngXtra - (int)AngXtra ) >= 0.5 ) Num += 1;

             if( bpm.Orientation == CYGearOrientation.Space )
            {
                dRadTS = bpm.SpaceWidth;
            }
            else dRadTS = bpm.CalcToothThickness; 
             // Fills PointsNumber entries of both arrays, so each array must be at least that
             // long.
             for( i = 0; i < fpr.PointsNumber; i++ )
            {
                Rad = fpr.StartDiameter + i*dInc;
                 if( i == (Num - 1) ) Rad = dMeasPD;
                
                // Helix angle at this diameter, tan scaled by Rad/dMeasPD and negated for a
                // right-hand helix.
                dhBeta = Math.Atan( Rad/dMeasPD*Math.Tan( bpm.HelixAngle*DEG2RAD ) );
                // Pressure angle at this diameter; Rad below the base circle diameter gives NaN.
                dAlfaT = Math.Acos( bpm.BaseCircleDiam/Rad );
                HelAng = dhBeta;
                if( bpm.HelixDirection == CYGearHelixDirection.Right ) HelAng = -1.0*HelAng;
                 double dInvAlfaX = Math.Tan( dAlfaX*DEG2RAD ) - (dAlfaX)*DEG2RAD;
                double dInvAlfaT = Math.Tan( dAlfaT ) - dAlfaT;
                // Tooth thickness scaled to this diameter and corrected by the involute
                // difference; dividing by Rad turns it into the angle that places the point on the
                // flank.
                double dAllAngle =  dRadTS*(Rad/dMeasPD) - Rad*(dInvAlfaT - dInvAlfaX);
                double dAddAngle = dAllAngle/Rad;
                double RadBS = Rad/2.0;
                
                pDataL[i] =  new point6();    
                pDataR[i] =  new point6();

                // In this branch the left point mirrors the right one across the X axis (Y sign
                // flipped) at the same Z; their vectors differ in the signs of J and K.
                if( bpm.Orientation != CYGearOrientation.Space )
                {    
                    pDataR[i].xyzijk[5] = -Math.Sin( HelAng );
                    pDataR[i].xyzijk[3] =  Math.Sin( dAlfaT - dAddAngle )*Math.Sqrt( 1.0 - Math.Pow( pDataR[0].xyzijk[5], 2.0 ) );
                    pDataR[i].xyzijk[4] = -Math.Cos( dAlfaT - dAddAngle )*Math.Sqrt( 1.0 -  Math.Pow( pDataR[0].xyzijk[5], 2.0 ) );
                    pDataR[i].xyzijk[0] =  RadBS*Math.Cos( -dAddAngle );
                    pDataR[i].xyzijk[1] =  RadBS*Math.Sin( -dAddAngle );
                    pDataR[i].xyzijk[2] =  fpr.ZCoordMeas;
                    
                    pDataL[i].xyzijk[5] =  Math.Sin( HelAng );
                    pDataL[i].xyzijk[3] =  Math.Sin( dAlfaT - dAddAngle  )*Math.Sqrt( 1.0 - Math.Pow( pDataR[0].xyzijk[5], 2.0 ) );
                    pDataL[i].xyzijk[4] =  Math.Cos( dAlfaT - dAddAngle )*Math.Sqrt( 1.0 - Math.Pow( pDataR[0].xyzijk[5], 2.0 ) );
                    pDataL[i].xyzijk[0] =  RadBS*Math.Cos( -dAddAngle );
                    pDataL[i].xyzijk[1] =  -RadBS*Math.Sin( -dAddAngle );
                    pDataL[i].xyzijk[2] =  fpr.ZCoordMeas;
                }
                else 
                {
                    pDataL[i].xyzijk[5] = -Math.Sin( HelAng );
                    pDataL[i].xyzijk[3] = -Math.Sin( dAlfaT - dAddAngle )*Math.Sqrt( 1.0 - Math.Pow( pDataL[0].xyzijk[5], 2.0 ) );
                    pDataL[i].xyzijk[4] = -Math.Cos( dAlfaT - dAddAngle )*Math.Sqrt( 1.0 - Math.Pow( pDataL[0].xyzijk[5], 2.0 ) );
                    pDataL[i].xyzijk[0] =  RadBS*Math.Cos( -dAddAngle );
                     pDataL[i].xyzijk[1] = -RadBS*Math.Sin( -dAddAngle );
                    pDataL[i].xyzijk[2] =  fpr.ZCoordMeas;
                    
                    pDataR[i].xyzijk[0] =  RadBS*Math.Cos( -dAddAngle );
                    pDataR[i].xyzijk[1] =  RadBS*Math.Sin( -dAddAngle );
                    pDataR[i].xyzijk[2] =  fpr.ZCoordMeas;
                    pDataR[i].xyzijk[5] =  Math.Sin( HelAng );
                    pDataR[i].xyzijk[3] = -Math.Sin( dAlfaT - dAddAngle )*Math.Sqrt( 1.0 - Math.Pow( pDataR[0].xyzijk[5], 2.0 ) );
                    pDataR[i].xyzijk[4] =  Math.Cos( dAlfaT - dAddAngle )*Math.Sqrt( 1.0 - Math.Pow( pDataR[0].xyzijk[5], 2.0 ) );
                }
            }
            // Always returns true; NaN from diameters below the base circle passes through
            // unchecked.
            return ( true );
		}
	}
}
