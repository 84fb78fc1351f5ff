/*
 * Evaluates the measured involute profiles of a cylindrical gear for one report page and sends the
 * results to a plot server as text commands. For each profile on the page it works on the left
 * flank and then the right flank. It turns the measured points into pairs of roll length and
 * deviation, fits a line (or a parabola when crown evaluation is on) twice, and derives the angle,
 * total, form, crown and slope deviations. Per-flank results go into eight-slot arrays and
 * page-wide point arrays, and the second half reads these back to draw the fit and measured
 * curves, the scale marks, and the deviation, tolerance and quality tables. Tolerances and quality
 * classes come from GearQual, and a flank with too few usable points ends the method before
 * anything is plotted.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using RalraNor.Gear.SpiralBevelGear.Lib;
using RalraNor.Gear.SpiralBevelGear.Plot;

using RalraNor.Gear.CylinderGear.Lib;

namespace RalraNor.Gear
{
	public partial class FormCYGEval : System.Windows.Forms.Form
	{
		/// <summary>
		/// Takes the gear data, the measured profile and its evaluation settings from the main
		/// window's shared objects. It works on the profiles of page m_PageNo, which start in
		/// MeasuredData at index m_PageNo*4.
		/// </summary>
		public void EvalProfile()
		{
			FormMain fmMain=GetMainWindow();
			CylGear    objCylinderParams=fmMain.cylinderGear;
			CYGBasicParam objCYParams=objCylinderParams.BasicParams;

			CYGMeasure objMeasurementCYParams=fmMain.mesCylGear;

			//server
			SpiralBevelGear.Plot.BevelPlotServer PlotServer=fmMain.svrBevelReport.plotServer;

			//measured profile
			CYGProfile objProfile = objMeasurementCYParams.measFeatures.featProfile;
			// Every per-page loop runs this many times and each profile fills two flank slots, so
			// the eight-slot result arrays need this to be at most four.
			int  numProfilesInPage = m_numProfilesInPage;

			int[] numRightPoints=new int[numProfilesInPage];
			int[] numLeftPoints=new int[numProfilesInPage];
			// Torr is the smallest determinant magnitude a fit accepts before it divides by the
			// determinant; below it the coefficients fall back to zero or to a plain mean.
			const double  Torr=1e-12;
			// e0 keeps the slope-error division away from a zero distance at either end of the
			// evaluation range.
			const double  e0 = 1e-10;
			
			string  dummyString=null;
			dummyString = "";

			//cg parameters
			double  facewidth     = objCYParams.FaceWidth;
			// In inch mode the value becomes 25.4/value, so an input of 10 becomes 2.54 and every
			// diameter below comes out in millimetres.
			double  normdiametpit = objCYParams.NormModule;
			int  unitflag     = (objCYParams.Unit ==CYGearUnit.METRIC) ? 1 : 0;
			if (unitflag == 0) normdiametpit = 25.4/normdiametpit;

			int    numberteeth      = objCYParams.ToothNum;		
			double pressangle       = objCYParams.PressAngle;
			
			int    qualitygrade     = objCYParams.QualityGrade;
			string qualitygradestr  = qualitygrade.ToString();
			int    qualitystandard  = (int)(objCYParams.QualityStandard);
			// hand is 0 for CYG_CONVEX and 1 otherwise; it only feeds gearsign1 below.
			int    hand             = (objCYParams.Orientation==CYGearOrientation.CYG_CONVEX) ? 0 : 1;
			double helixangle       = objCYParams.HelixAngle;
			
			int    helixdirection;
			helixdirection   = 0;
			// Helix direction codes are 0 for none, 1 for left hand and 2 for right hand; they
			// choose headcuttersign and the helix label printed on the report.
			if (objCYParams.HelixDirection == CYGearHelixDirection.NONE) helixdirection=0;
			else if (objCYParams.HelixDirection == CYGearHelixDirection.LeftHand) helixdirection=1;
			else if (objCYParams.HelixDirection == CYGearHelixDirection.RightHand) helixdirection=2;
			
			int    numberteethmeasuredgear = numberteeth;
			// The tooth count is held as a double and multiplied by the module to give diameters;
			// it is also passed to every GearQual call.
			double referencediametgear = numberteeth;
			double ref_pressangle = pressangle;

			double radpressangle 	= ref_pressangle*DEG2RAD;
			double abshelixangle 	= Math.Abs(helixangle);
			double radhelixangle 	= abshelixangle*DEG2RAD;
			
			// headcuttersign is -1 for a left-hand helix and +1 for right hand or none; it sets
			// the sign of the axial normal component and of the lead correction in column 6.
			double headcuttersign=0;
			if (helixdirection==1) {headcuttersign = -1.0;}
			else {headcuttersign =  1.0;}
			
			// gearsign1 is +1 for CYG_CONVEX and -1 otherwise. It flips the computed normals, the
			// probe term in the roll angle, which end of the range is the start, the side of the
			// one-sided window, and the vertical direction of every plotted curve.
			double gearsign1=0;
			if (hand==0) {gearsign1 = 1.0;}
			else {gearsign1 = -1.0;}
			
			// Coordinates are multiplied by conversion to get millimetres, and deviations in
			// millimetres are multiplied by devscale to get report units: mm times 1000, or mm
			// times 10000/25.4 in inch mode. A deviation of 0.0254 mm reads 25.4 in metric mode
			// and 10 in inch mode. mrm scales tolerances given in the input unit to the same
			// report units.
			double conversion, devscale, mrm, maxr;
			if (unitflag==0)
			{
				conversion = 25.4;
				devscale = 10000.0/25.4;
				mrm = 10000.0;
			}
			else
			{
				conversion = 1.0;
				devscale = 1000.0;
				mrm  = 1000.0;
			}
			double scaledfacewidth = conversion*facewidth;
	
			// Labels for the standard code printed on the report; a code outside 0 to 3 keeps the
			// ISO default.
			string gqual = "ISO";
			if (qualitystandard == 0) gqual = "AGMA";
			else if (qualitystandard == 1) gqual = "DIN" ;
			else if (qualitystandard == 2) gqual = "ISO";
			else if (qualitystandard == 3) gqual = "JIN";

			if (qualitygradestr == "") qualitygrade = -2;
			// A grade outside the range its standard accepts becomes -2, which later skips the
			// tolerance lookup and leaves the grade cell empty. AGMA accepts 3 to 15, for example,
			// so grade 2 becomes -2.
			if (qualitystandard == 0)
			      {if ((qualitygrade < 3) || (qualitygrade >15)) qualitygrade = -2;}
			if (qualitystandard == 1)
			      {if ((qualitygrade < 1)  || (qualitygrade >12)) qualitygrade = -2;}
			if (qualitystandard == 2)
			      {if ((qualitygrade < 0)  || (qualitygrade > 12)) qualitygrade = -2;}
			if (qualitystandard == 3)
			      {if ((qualitygrade < 0)  || (qualitygrade > 12)) qualitygrade = -2;}
			
			// feature parameters
			double  evalend_head       = conversion*objProfile.EvaParams.EndEvalRange;
			
			int    crownstr         = objProfile.EvaParams.EvalCrown ? 1 : 0;
			double  crownmagnfdev    = objProfile.EvaParams.MagnDev;
			// A zero magnification is replaced by 100 so that the crown mark width 2/crownmagnfdev
			// and the horizontal scale 10/crownmagnfdev stay finite.
			if (crownmagnfdev  == 0) crownmagnfdev  = 100.0;
			double  domaxminrat      = objProfile.EvaParams.MagnRange;
			double	maxcrown         = objProfile.EvaParams.MaxCrown;
			double	mincrown         = objProfile.EvaParams.MinCrown;
			// The nominal crown height is the mean of the crown limits; limits of 0.006 and 0.002
			// give 0.004.
			double	averagecrown     = 0.5*(maxcrown+mincrown);
			
			int    numteethaval      = objProfile.TeethNumber;
			double  evalstart_head     = conversion*objProfile.EvaParams.StartEvalRange;
			
			// Tolerances from the evaluation settings are scaled to report units. When the quality
			// grade is valid, GearQual overwrites them later through its ref arguments.
			double tolprofdev        = mrm*objProfile.EvaParams.TolTotalDev;
			double tolformdev        = mrm*objProfile.EvaParams.TolFormDev;
			double tolanglealdev     = mrm*objProfile.EvaParams.TolAngleDev;
			double tolprofangleerr   = mrm*objProfile.EvaParams.TolProfError;
			
			// Helical involute relations: the transverse pressure angle is atan(tan an / cos b),
			// the reference diameter is z*m/cos b, the base diameter is the reference diameter
			// times cos at, and the base helix angle is asin(sin b * cos an). For z=20, m=2, an=20
			// degrees and b=0, the reference diameter is 40, the base diameter about 37.59 and the
			// base radius about 18.79.
			double transPressAngle   = Math.Atan(Math.Tan(radpressangle)/Math.Cos(radhelixangle));
			double baseDiam          = referencediametgear*normdiametpit*Math.Cos(transPressAngle)/ Math.Cos(radhelixangle);
			double baseradabs        = 0.5*baseDiam;
			double baseheliangleabs  = Math.Asin(Math.Sin(radhelixangle)*Math.Cos(radpressangle));
			double refDiam              = referencediametgear*normdiametpit/Math.Cos(radhelixangle);
			
			string strCrownEval;
			if (crownstr==1) 
				{strCrownEval = "Y";}
			else 
				{strCrownEval = "N";}

			// With zero or fewer teeth nothing is computed or plotted.
			if (numteethaval <= 0) return;
			int toothNo, pageIndex, toothSide, j, j1, j2;
			int numpointsonprof=0, indx, outputincrement, n, nr, rowindr, rowindl;

			// Sized from the tooth count above, then filled from the parsed tooth list further
			// down.
			int[] iTeethNo=new int[numteethaval];
			int[] NumPointMapRight=new int[numProfilesInPage];
			int[] NumPointMapLeft=new int[numProfilesInPage];

			double flankSign, probeRadius, rad, radindx, arcval, dataarc, arclength, anglevaldiff;
			// Working buffer for one measured point: X, Y and Z in millimetres, the direction
			// cosines I, J and K, and the probe radius.
			double[] fdata=new double[7];	//profile data
			double[,] radfdata=null;

			double axtermroot=0, axtermhead=0, averageaxterm;
			double evalRollMin=0, evalRollMax=0;
			double rd, dfdata, diff, helval, rowval, dummy, phistrich, factor;
			double su, sx, sx2, sx3, sx4, sd, sxd, sx2d, b2, a2, det;
			double midFitDev, midFitAngle;
			double minboundhold, maxboundhold, sideWindowMin, sideWindowMax;
			double abnorm, linear, abs;
			double maxCrownDev, minCrownDev, maxFitDev, minFitDev, dataval;
			double totalDeviation, formDeviation;
			double parameter, val15, val16, val25, val26, datap1, datap2, angleDeviation;
			double crownValue=0;
			double crownPos=0;
			double startFitValue;
			double refleftf, refrightf, middledif, difinter, topDev, slopeErr, maxSlopeErr, datacoidr;
			
			double[] fh=new double[3];
			double[] fitCoef=new double[3];
			double[] crownCoef=new double[3];
			double[] pointVals=new double[6];

			// Per-flank results with one slot per flank on the page: slot 2p is the left flank and
			// slot 2p+1 the right flank of profile p, which follows the left-then-right loop
			// order.
			double[] angleDevs=new double[8];
			double[] totalDevs=new double[8];
			double[] formDevs=new double[8];
			double[] vphiDevs=new double[8];
			double[] crownDevs=new double[8];
			double[] crownLocs=new double[8];
			
			//input number of points at each page
			int pointNum=-1;
			// Finds the largest point count over all flanks on the page. The page arrays are sized
			// by it, so the points of any flank fit.
			for(pageIndex=0; pageIndex < numProfilesInPage; pageIndex++)
			{
				NumPointMapRight[pageIndex] = ((ToothPoints)objProfile.MeasuredData[pageIndex+m_PageNo*4]).RightPoints.Count;
				NumPointMapLeft[pageIndex] = ((ToothPoints)objProfile.MeasuredData[pageIndex+m_PageNo*4]).LeftPoints.Count;
				if(NumPointMapRight[pageIndex] > pointNum) pointNum = NumPointMapRight[pageIndex];
				if(NumPointMapLeft[pageIndex] > pointNum) pointNum = NumPointMapLeft[pageIndex];
			}

			// Fit coefficients per flank slot, stored after the start-of-range offset is removed;
			// the drawing loop rebuilds each fit curve from them.
			double[,] fhfinal=new double[8,3];

			double[,,] prarray=null;
			double[,,] plarray=null;
			// Page-wide copies of each flank's evaluated points, right flanks in prarray and left
			// flanks in plarray, with the same nine columns as radfdata. The evaluation loop fills
			// them at its end and the drawing loop reads them back.
			prarray=new double[numProfilesInPage, pointNum, 9];
			plarray=new double[numProfilesInPage, pointNum, 9];
			
			for(pageIndex=0; pageIndex < numProfilesInPage; pageIndex++)
			{
				for(j1=0; j1 < pointNum; j1++)
				{
					for(j = 0; j <= 8; j++)	prarray[pageIndex,j1,j]=0;
				}
			}

			for(pageIndex=0; pageIndex < numProfilesInPage; pageIndex++)
			{
				for(j1=0; j1 < pointNum; j1++)
				{
					for(j = 0; j <= 8; j++)	plarray[pageIndex,j1,j]=0;
				}
			}
			
			// minrange and maxrange track the smallest and largest compensated radius. They are
			// set only here and never reset between flanks, so each flank sees the extremes of
			// every flank processed so far.
			double minrange	=1e10;
			double maxrange	= -1e10;
			double tempprofile;
			double axisvert	=0;
			int iPageNo=-1;

			//input tooth no. from string
			string itoothxstring=objProfile.TeethList;
			// The tooth count is read again from the text tooth list, and each entry's tooth
			// number is parsed into iTeethNo for the page labels.
			numteethaval=FormCYGParamsDef.GetToothNumberFromList(itoothxstring);
			for(toothNo=0; toothNo < numteethaval; toothNo++)
			{
				iTeethNo[toothNo] = FormCYGParamsDef.GetToothNoFromString(itoothxstring,toothNo);
			}
			
			// iPageNo counts flank slots across both loops, so slot order is left then right for
			// each profile in turn.
			for(pageIndex=0; pageIndex < numProfilesInPage; pageIndex++)
			{
				for(toothSide = -1; toothSide <= 1; toothSide+=2)
				{
					iPageNo++;
					if(toothSide==1)
					{
						flankSign=1;
						numpointsonprof = NumPointMapRight[pageIndex];
					}
					else
					{
						flankSign=-1;
						numpointsonprof = NumPointMapLeft[pageIndex];
					}
					
					// Columns of radfdata: 0 to 2 hold the compensated coordinates, 3 to 5 the
					// computed unit normal, 6 an angle in degrees, 7 the roll length and 8 the
					// deviation, which is filled in later. Only the first indx rows are in use.
					radfdata=new double[numpointsonprof, 9];
					for(j=0; j < numpointsonprof; j++)
					{
						for(j1 = 0; j1 <= 8; j1++)	radfdata[j,j1]=0;
					}
					
					// indx is the index of the last accepted point, so it stays one below the
					// number of points kept until it is incremented after the loop.
					indx=-1;
					for(j=0; j < numpointsonprof; j++)
					{
						if (toothSide==1)
						{
							// Coordinates and probe size are converted to millimetres; the
							// direction cosines are read unchanged.
							fdata[0]= conversion*((DrarenoBevelPoint)((ToothPoints)objProfile.MeasuredData[pageIndex+m_PageNo*4]).RightPoints[j]).X;
							fdata[1]= conversion*((DrarenoBevelPoint)((ToothPoints)objProfile.MeasuredData[pageIndex+m_PageNo*4]).RightPoints[j]).Y;
							fdata[2]= conversion*((DrarenoBevelPoint)((ToothPoints)objProfile.MeasuredData[pageIndex+m_PageNo*4]).RightPoints[j]).Z;
							fdata[3]= (((DrarenoBevelPoint)((ToothPoints)objProfile.MeasuredData[pageIndex+m_PageNo*4]).RightPoints[j])).I;
							fdata[4]= (((DrarenoBevelPoint)((ToothPoints)objProfile.MeasuredData[pageIndex+m_PageNo*4]).RightPoints[j])).J;
							fdata[5]= (((DrarenoBevelPoint)((ToothPoints)objProfile.MeasuredData[pageIndex+m_PageNo*4]).RightPoints[j])).K;

							//head diameter z diff.
							fdata[6] = conversion*((DrarenoBevelPoint)((ToothPoints)objProfile.MeasuredData[pageIndex+m_PageNo*4]).RightPoints[j]).TipDiam/2.0;
							// Half of TipDiam serves as the probe radius, both for the normal
							// offset and in the roll-angle term.
							probeRadius = fdata[6];
						}
						else
						{
							fdata[0]= conversion*((DrarenoBevelPoint)((ToothPoints)objProfile.MeasuredData[pageIndex+m_PageNo*4]).LeftPoints[j]).X;
							fdata[1]= conversion*((DrarenoBevelPoint)((ToothPoints)objProfile.MeasuredData[pageIndex+m_PageNo*4]).LeftPoints[j]).Y;
							fdata[2]= conversion*((DrarenoBevelPoint)((ToothPoints)objProfile.MeasuredData[pageIndex+m_PageNo*4]).LeftPoints[j]).Z;
							fdata[3]= (((DrarenoBevelPoint)((ToothPoints)objProfile.MeasuredData[pageIndex+m_PageNo*4]).LeftPoints[j])).I;
							fdata[4]= (((DrarenoBevelPoint)((ToothPoints)objProfile.MeasuredData[pageIndex+m_PageNo*4]).LeftPoints[j])).J;
							fdata[5]= (((DrarenoBevelPoint)((ToothPoints)objProfile.MeasuredData[pageIndex+m_PageNo*4]).LeftPoints[j])).K;
							
							//head diameter z diff.
							fdata[6] = conversion*((DrarenoBevelPoint)((ToothPoints)objProfile.MeasuredData[pageIndex+m_PageNo*4]).LeftPoints[j]).TipDiam/2.0;
							probeRadius = fdata[6];
						}

						// Radius in the transverse plane. Only points outside the base circle take
						// part, because the roll length sqrt(r^2 - rb^2) has no real value inside
						// it.
						rad = Math.Sqrt(Math.Pow(fdata[0],2.0)+Math.Pow(fdata[1],2.0));
						if (rad > baseradabs)
						{
							indx++;
							radindx = Math.Sqrt(rad*rad - Math.Pow(baseradabs,2.0));
							// Polar angle of the point in degrees; when Y is negative it is
							// mirrored to 360 minus the angle, which maps it onto 0 to 360.
							arcval = Math.Acos(fdata[0]/rad)*RAD2DEG;
							if (fdata[1] < 0.0) {arcval=360.0-arcval;}
							// dataarc adds or subtracts, depending on the flank, the angle
							// acos(rb/r) between the point's radius and its tangent point on the
							// base circle. arclength then removes the roll angle, which is the
							// probe-corrected roll length divided by rb and converted to degrees.
							dataarc = arcval + flankSign*Math.Acos(baseradabs/rad)*RAD2DEG;
							arclength = dataarc-flankSign*(radindx-gearsign1*probeRadius*Math.Cos(baseheliangleabs))/baseradabs*RAD2DEG;
							// The measured I, J and K are replaced by a normal built from dataarc
							// and the base helix angle. It has unit length, since cos^2 of the
							// base helix angle times (sin^2 + cos^2) plus sin^2 of that angle
							// equals 1.
							radfdata[indx,3] = fdata[3] = gearsign1*flankSign*Math.Sin(dataarc*DEG2RAD)*Math.Cos(baseheliangleabs);
							radfdata[indx,4] = fdata[4] = (-gearsign1)*flankSign* Math.Cos(dataarc*DEG2RAD)*Math.Cos(baseheliangleabs);
							radfdata[indx,5] = fdata[5] = gearsign1*flankSign*headcuttersign*Math.Sin(baseheliangleabs);
							// Probe compensation moves each coordinate by the probe radius against
							// the computed normal.
							radfdata[indx,0] = fdata[0] = fdata[0] - probeRadius*fdata[3];
							radfdata[indx,1] = fdata[1] = fdata[1] - probeRadius*fdata[4];
							radfdata[indx,2] = fdata[2] = fdata[2] - probeRadius*fdata[5];

							tempprofile = Math.Sqrt(fdata[0]*fdata[0]+fdata[1]*fdata[1]);
							minrange= Math.Min(tempprofile, minrange);
							maxrange= Math.Max(tempprofile, maxrange);
							axisvert= axisvert+fdata[2];
							// Column 6 removes the turn of the helix over the axial position Z,
							// which is Z*tan(base helix angle)/rb in degrees. Points on an ideal
							// involute flank then give about the same value whatever their radius
							// or height.
							anglevaldiff = arclength - headcuttersign*fdata[2]*Math.Tan(baseheliangleabs)/baseradabs*RAD2DEG;
							radfdata[indx,6]=anglevaldiff;
							radfdata[indx,7]= radindx;
						}
					}
					//quantity check
					indx = indx+1;
					// Fewer than two points outside the base circle ends the whole method, and
					// nothing is plotted for any profile.
					if (indx<2) return;
					axisvert	/= indx;
					// A start diameter below the base diameter is replaced from the measured span:
					// twice the smallest radius when gearsign1 is +1, otherwise twice the largest,
					// and never less than the base diameter. The result stays in the variable, so
					// later flanks keep it.
					if (evalstart_head<baseDiam)
					{
						if(gearsign1>0)
						{
							evalstart_head=Math.Max(2.0*minrange,baseDiam);
						}
						else
						{
							evalstart_head=Math.Max(2.0*maxrange,baseDiam);
						}
					}
					
					// The end diameter fallback takes the other extreme of the span and pulls it
					// toward the start by 8% of the start-to-end distance. With a start of 40 and
					// a measured end of 50, the end becomes 50 - 0.8 = 49.2. The result can fall
					// below the base diameter, and then a later flank computes it again.
					if(evalend_head<baseDiam)
					{
						if (gearsign1>0)
						{
							evalend_head=Math.Max(2.0*maxrange,baseDiam);
							evalend_head=evalend_head-.08*Math.Abs(evalend_head-evalstart_head);
						}
						else
						{
							evalend_head=Math.Max(2.0*minrange,baseDiam);
							evalend_head=evalend_head+.08*Math.Abs(evalend_head-evalstart_head);
						}
					}
					
					// Diameters become roll lengths sqrt((d/2)^2 - rb^2), and Min and Max put them
					// in order whichever sign convention applies. With rb 18.79 and diameters 40
					// and 44 they are about 6.84 and 11.44.
					axtermroot         = Math.Sqrt(Math.Pow(evalstart_head/2.0,2.0)-baseradabs*baseradabs);
					axtermhead         = Math.Sqrt(Math.Pow(evalend_head/2.0,2.0)-baseradabs*baseradabs);
					evalRollMin   = Math.Min(axtermroot,axtermhead);
					evalRollMax   = Math.Max(axtermroot,axtermhead);
					averageaxterm      = 0.5*(axtermroot+axtermhead);
						   
					//point nearest to the middle of the evaluation range
					rd=100000.0;
					// The point whose roll length lies nearest the middle of the evaluation range
					// becomes the reference, and its column 6 angle is phistrich.
					nr=0;
					for(j= 0; j < indx; j++)
					{
						fdata[0]=radfdata[j,0];
						fdata[1]=radfdata[j,1];
						rad=Math.Sqrt(Math.Pow(fdata[0],2.0)+Math.Pow(fdata[1],2.0));
						radindx=Math.Sqrt(rad*rad-Math.Pow(baseradabs,2.0));
						dfdata=Math.Abs(radindx-averageaxterm);
						if (dfdata<rd)
						{
							rd=dfdata;
							nr=j;
						}
					}
					j=nr;
					pointVals[0]=radfdata[j,0];
					pointVals[1]=radfdata[j,1];
					pointVals[2]=radfdata[j,2];
					pointVals[3]=radfdata[j,3];
					pointVals[4]=radfdata[j,4];
					pointVals[5]=radfdata[j,5];
					phistrich = radfdata[j,6];
					// factor turns an angle difference into an arc length on the base circle, with
					// its sign set by the flank and by gearsign1.
					factor = -flankSign*gearsign1*baseradabs;
					
					//round angle dif
					for(j= 0; j < indx; j++)
					{
						dummy=radfdata[j,6];
						rowval=radfdata[j,7];
						// The angle difference is wrapped into -180 to 180 degrees, and the added
						// 360 deals with the negative remainder of C#'s % operator. A difference
						// of 350 gives -10, and -350 gives 10.
						diff = ((dummy - phistrich + 180.0) % 360.0 + 360.0) % 360.0 - 180.0;
						// Column 8 gets the deviation as an arc length: 0.01 degrees on a base
						// radius of 50 is 0.01*0.01745*50, about 0.0087 mm before its sign. The
						// roll length in column 7 is shifted by the same amount.
						helval=diff*DEG2RAD*factor;
						rowval = rowval - helval*gearsign1;

						radfdata[j,7]=rowval;
						radfdata[j,8]=helval;
					}
				
					//first fit
					if (strCrownEval=="N")
					{
						// Without crown evaluation a straight line d = b2*x + a2 is fitted by
						// least squares over the points inside the evaluation roll range. The
						// points (1,2), (2,3) and (3,5) give det 6, b2 1.5 and a2 about 0.333.
						su=0; 
						sx=0;
						sd=0;
						sx2=0;
						sxd=0;
						n=0;
						for(j= 0; j < indx;j++)
						{
							rowval=radfdata[j,7];
							dummy=radfdata[j,8];
							if ((rowval>=evalRollMin) && (rowval<=evalRollMax))
							{
								n=n+1; 
								su=su+1.0; 
								sx=sx+rowval;
								sd=sd+dummy;
								sx2=sx2+rowval*rowval;
								sxd=sxd+rowval*dummy;
							}
						}
						if (n>=2)
						{
							det=su*sx2-sx*sx;
							if (Math.Abs(det)>Torr) {b2=((su*sxd)-(sx*sd))/det;} else {b2=0;}
							a2=(sd-b2*sx)/su;
							fitCoef[0]=0.0;fitCoef[1]=b2;fitCoef[2]=a2;
						}
						else
						{
							// A single point gives a flat line at its own value; no point at all
							// ends the method.
							if (n!=1) return;
							fitCoef[0]=0.0;fitCoef[1]=0.0;fitCoef[2]=sd;
						}
					}
					else
					{
						// With crown evaluation a parabola is fitted. fitCoef holds the squared,
						// linear and constant terms, and every use evaluates (c0*x + c1)*x + c2.
						su  =0.0;  
						sx  =0.0;  
						sx2 =0.0;  
						sx3 =0.0;  
						sx4 =0.0;
						sd  =0.0; 
						sxd =0.0;
						sx2d =0.0;  
						n   =0;
						for(j= 0; j < indx;j++)
						{
							rowval=radfdata[j,7];
							dummy=radfdata[j,8];
							if ((rowval>=evalRollMin) && (rowval<=evalRollMax))
							{
								n    = n+1;
								su   = su+1;
								sx   = sx+rowval;
								sx2  = sx2+rowval*rowval;
								sx3  = sx3+rowval*rowval*rowval;
								sx4  = sx4+rowval*rowval*rowval*rowval;
								sd   = sd+dummy;
								sxd  = sxd+rowval*dummy;
								sx2d = sx2d+rowval*rowval*dummy;
							}
						}
						
						// Fewer than three points in range ends the whole method with no output.
						if (n<3)
						{
							fitCoef[0]=0;fitCoef[1]=0;fitCoef[2]=0;
							return;
						}
						
						// Cramer's rule on the 3x3 normal equations of the parabola: det is the
						// determinant of the matrix of sums, and each fh is that determinant with
						// one column replaced by the data sums.
						det = sx4*sx2*su+sx3*sx*sx2+sx2*sx3*sx-Math.Pow(sx2,3.0)-Math.Pow(sx,2.0)*sx4-su*Math.Pow(sx3,2.0);
						fh[0] = sx2d*sx2*su+sx3*sx*sd+sx2*sxd*sx-sd*Math.Pow(sx2,2.0)-Math.Pow(sx,2.0)*sx2d-su*sxd*sx3;
						fh[1] = sx4*sxd*su+sx2d*sx*sx2+sx2*sx3*sd-sx2*sxd*sx2-sd*sx*sx4-su*sx3*sx2d;
						fh[2] = sx4*sx2*sd+sx3*sxd*sx2+sx2d*sx3*sx-Math.Pow(sx2,2.0)*sx2d-sx*sxd*sx4-sd*Math.Pow(sx3,2.0);
						if (Math.Abs(det)>Torr) 
						{
							fitCoef[0]=fh[0]/det;fitCoef[1]=fh[1]/det;fitCoef[2]=fh[2]/det;
						}
						else {fitCoef[0]=0;fitCoef[1]=0;fitCoef[2]=0;}
					}

					// The first fit's value at the middle roll length is converted to degrees on
					// the base circle and shifts the reference angle, so the second pass centres
					// the deviations on the fit.
					midFitDev=(fitCoef[0]*averageaxterm+fitCoef[1])*averageaxterm+fitCoef[2];
					midFitAngle=midFitDev/baseradabs*RAD2DEG;
								
					phistrich=phistrich-flankSign*midFitAngle;
					factor = -flankSign*gearsign1*baseradabs;
					outputincrement=-1;

					for(j= 0; j < indx; j++)
					{
						dummy=radfdata[j,6];
						rowval=radfdata[j,7];
						diff = ((dummy - phistrich + 180.0) % 360.0 + 360.0) % 360.0 - 180.0;
						helval=diff*DEG2RAD*factor;
						rowval=rowval-helval*gearsign1;
						// Only points with a non-negative roll length are kept. They are moved
						// down to the front of radfdata, and indx becomes their count.
						if (rowval>=0)
						{
							outputincrement=outputincrement+1;
							radfdata[outputincrement,7]=rowval;
							radfdata[outputincrement,8]=helval;
						}
					}
					indx = outputincrement+1;
					// Fewer than two kept points ends the method.
					if (indx < 2) return;
				
					//second fit
					if (strCrownEval=="N")
					{
						// The second fit repeats the first one on the re-referenced deviations,
						// with the same fallbacks and early exits.
						su=0; 
						sx=0;
						sd=0;
						sx2=0;
						sxd=0;
						n=0;
						for(j= 0; j < indx;j++)
						{
							rowval=radfdata[j,7];
							dummy=radfdata[j,8];
							if ((rowval>=evalRollMin) && (rowval<=evalRollMax))
							{
								n=n+1; 
								su=su+1.0; 
								sx=sx+rowval;
								sd=sd+dummy;
								sx2=sx2+rowval*rowval;
								sxd=sxd+rowval*dummy;
							}
						}
						if (n>=2)
						{
							det=su*sx2-sx*sx;
							if (Math.Abs(det)>Torr) {b2=((su*sxd)-(sx*sd))/det;} else {b2=0;}
							a2=(sd-b2*sx)/su;
							fitCoef[0]=0.0;fitCoef[1]=b2;fitCoef[2]=a2;
						}
						else
						{
							if (n!=1) return;
							fitCoef[0]=0.0;fitCoef[1]=0.0;fitCoef[2]=sd;
						}
					}
					else
					{	//strCrownEval=="Y"
						su=0.0;  
						sx=0.0;  
						sx2=0.0;  
						sx3=0.0;  
						sx4=0.0;
						sd=0.0;  
						sxd=0.0;
						sx2d=0.0; 
						n=0;
						for(j= 0; j < indx;j++)
						{
							rowval=radfdata[j,7];
							dummy=radfdata[j,8];
							if ((rowval>=evalRollMin) && (rowval<=evalRollMax))
							{
								n = n+1;
								su   = su+1.0;
								sx   = sx+rowval;
								sx2  = sx2+rowval*rowval;
								sx3  = sx3+rowval*rowval*rowval;
								sx4  = sx4+rowval*rowval*rowval*rowval;
								sd   = sd+dummy;
								sxd  = sxd+rowval*dummy;
								sx2d = sx2d+rowval*rowval*dummy;
							}
						}
						if (n<3)
						{
							fitCoef[0]=0;fitCoef[1]=0;fitCoef[2]=0;
							return;
						}

						det = sx4*sx2*su+sx3*sx*sx2+sx2*sx3*sx-Math.Pow(sx2,3.0)-Math.Pow(sx,2.0)*sx4-su*Math.Pow(sx3,2.0);
						fh[0] = sx2d*sx2*su+sx3*sx*sd+sx2*sxd*sx-sd*Math.Pow(sx2,2.0)-Math.Pow(sx,2.0)*sx2d-su*sxd*sx3;
						fh[1] = sx4*sxd*su+sx2d*sx*sx2+sx2*sx3*sd-sx2*sxd*sx2-sd*sx*sx4-su*sx3*sx2d;
						fh[2] = sx4*sx2*sd+sx3*sxd*sx2+sx2d*sx3*sx-Math.Pow(sx2,2.0)*sx2d-sx*sxd*sx4-sd*Math.Pow(sx3,2.0);
					
						if (Math.Abs(det)>Torr)
						{
							fitCoef[0]=fh[0]/det;
							fitCoef[1]=fh[1]/det;
							fitCoef[2]=fh[2]/det;
						}
						else
						{
							fitCoef[0]=0;
							fitCoef[1]=0;
							fitCoef[2]=0;
						}
					}
				
					// The evaluation window is the roll range itself. The side window used for the
					// maxima is open toward one end: it runs from the range start to 10000 when
					// gearsign1 is +1, and from 0 to the range end otherwise.
					if (gearsign1>0)
					{
						minboundhold = evalRollMin;
						maxboundhold = evalRollMax;
						sideWindowMin = minboundhold;
						sideWindowMax = 10000.0;
					}
					else
					{
						minboundhold = evalRollMin;
						maxboundhold = evalRollMax;
						sideWindowMin = 0.0;
						sideWindowMax = maxboundhold;
					}
				
					if (strCrownEval == "Y")
					{
						// The nominal crown parabola is zero at both ends of the range and
						// averagecrown at the middle. For the range 10 to 30 and a crown of 0.004
						// the coefficients are -4e-5, 0.0016 and -0.012, which give 0 at 10 and at
						// 30 and 0.004 at 20. Without crown evaluation the parabola is zero, so
						// the total deviation is taken against a flat line.
						abnorm=-4.0*averagecrown/Math.Pow(minboundhold-maxboundhold,2.0);
						linear=-abnorm*(minboundhold+maxboundhold);
						abs=abnorm*Math.Pow((minboundhold+maxboundhold)/2.0,2.0)+averagecrown;
						crownCoef[0]=abnorm;
						crownCoef[1]=linear;
						crownCoef[2]=abs;
					}
					else
					{
						crownCoef[0]=0.0;
						crownCoef[1]=0.0;
						crownCoef[2]=0.0;
					}

					// Sentinels start the maxima low and the minima high; rowindr and rowindl stay
					// at -1 while their window has no point.
					maxCrownDev=-1e10;minCrownDev=1e10;maxFitDev=-1e10;minFitDev=1e10;rowindr=-1;rowindl=-1;
					for(j= 0; j< indx;j++)
					{
						fdata[0]= radfdata[j,7];
						fdata[1]= radfdata[j,8];				
						if ((fdata[0]>=sideWindowMin) && (fdata[0]<=sideWindowMax))
						{						
							// The largest deviation from the nominal crown (maxCrownDev) and from the fit
							// (maxFitDev) are collected over the one-sided window. The smallest,
							// below, are collected over the evaluation window.
							dataval=fdata[1]-((crownCoef[0]*fdata[0]+crownCoef[1])*fdata[0]+crownCoef[2]);
							if (dataval>maxCrownDev) {maxCrownDev=dataval;}
							datacoidr=fdata[1]-((fitCoef[0]*fdata[0]+fitCoef[1])*fdata[0]+fitCoef[2]);
							if (datacoidr>maxFitDev) {maxFitDev=datacoidr;}
							rowindr=j;
						}
					
						if ((fdata[0]>=minboundhold) && (fdata[0]<=maxboundhold))
						{
							dataval=fdata[1]-((crownCoef[0]*fdata[0]+crownCoef[1])*fdata[0]+crownCoef[2]);
							if (dataval<minCrownDev) {minCrownDev=dataval;}
						
							datacoidr=fdata[1]-((fitCoef[0]*fdata[0]+fitCoef[1])*fdata[0]+fitCoef[2]);
							if (datacoidr<minFitDev) {minFitDev=datacoidr;}
							rowindl=j;
						}
					}
				
					// The product is negative only when exactly one of the windows received a
					// point, and then both deviations are reported as zero. Otherwise each
					// deviation is the maximum minus the minimum, in report units.
					if ((rowindl*rowindr)>=0)
					{
						totalDeviation=(maxCrownDev-minCrownDev)*devscale;
						formDeviation=(maxFitDev-minFitDev)*devscale;
					}
					else
					{
						totalDeviation=0;
						formDeviation=0;
					}
				
					// The angle deviation is the rise of the fit across the range, times 10 and
					// devscale; a rise of 0.002 mm gives 20 in metric mode.
					parameter=10.0;
					val15=(fitCoef[0]*evalRollMin+fitCoef[1])*evalRollMin+fitCoef[2];
					val16=(fitCoef[0]*evalRollMax+fitCoef[1])*evalRollMax+fitCoef[2];
					angleDeviation=parameter*(val16-val15)*devscale; 
				
					if (strCrownEval=="Y")
					{
						val15=(fitCoef[0]*evalRollMin+fitCoef[1])*evalRollMin+fitCoef[2];
						val16=(fitCoef[0]*evalRollMax+fitCoef[1])*evalRollMax+fitCoef[2];
						val25=0.5*(val15+val16);
						val26=0.5*(evalRollMin+evalRollMax);
						// The crown height is the fit's value at the middle of the range minus the
						// mean of its end values, in report units.
						crownValue=(fitCoef[0]*val26+fitCoef[1])*val26+fitCoef[2]-val25;
						crownValue=devscale*crownValue;
						datap1=2.0*fitCoef[0]*evalRollMin+fitCoef[1];
						datap2=2.0*fitCoef[0]*evalRollMax+fitCoef[1];
						// If the fit's slope changes sign between the two ends, the crown lies at
						// the vertex -c1/(2*c0), so c0 = -1 and c1 = 40 give 20. Otherwise it lies
						// at the end with the higher fit value.
						if (datap1*datap2<0.0)
						{
							crownPos=-0.5*fitCoef[1]/fitCoef[0];
						}
						else
						{
							if (val16>=val15)
							{
								crownPos=evalRollMax;
							}
							else
							{
								crownPos=evalRollMin;
							}
						}
					}

					// The fit value at the start of the range is taken: the low end when gearsign1
					// is +1, the high end otherwise. It is subtracted from every deviation and
					// from the constant term, so the stored curve and the plotted points start at
					// zero there.
					if (gearsign1>0)
					{
						startFitValue=(fitCoef[0]*evalRollMin+fitCoef[1])*evalRollMin+fitCoef[2];
					}
					else
					{
						startFitValue=(fitCoef[0]*evalRollMax+fitCoef[1])*evalRollMax+fitCoef[2];
					}
	
					for(j= 0; j < indx; j++)
					{		
						radfdata[j,8]=radfdata[j,8]-startFitValue;
					}
					fitCoef[2]=fitCoef[2]-startFitValue;

					// fhfinal keeps the shifted coefficients for the fit curve drawn later.
					for(j=0; j <3; j++)
					{
						fhfinal[iPageNo,j]=fitCoef[j];
					}

					//tolerance band
					refleftf        = evalRollMin;
					// For the slope error, each point's drop below the highest deviation in the
					// window is divided by its distance to the far end and scaled to the full
					// width of the range.
					refrightf       = evalRollMax;
					middledif       = 0.5*(refleftf+refrightf);
					difinter        = refrightf - refleftf;
					topDev     = -1e10;
					slopeErr   = 0;
					maxSlopeErr      = 0;
					for(j= 0; j < indx; j++)
					{
						pointVals[0]=radfdata[j,7];
						pointVals[1]=radfdata[j,8];
						if ((pointVals[0]>=minboundhold) && (pointVals[0]<=maxboundhold))
							topDev=Math.Max(pointVals[1],topDev);
					}
					for(j= 0; j < indx; j++)
					{
						pointVals[0]=radfdata[j,7];
						pointVals[1]=radfdata[j,8];
						if ((pointVals[0]>=minboundhold) && (pointVals[0]<=maxboundhold))
						{
							// A point in the upper half divides by its distance from the left end,
							// and a point in the lower half by its distance from the right end.
							// For the range 10 to 30, a point at 25 lying 0.002 below the top
							// gives 20*0.002/15, about 0.00267.
							datacoidr=topDev-pointVals[1];
							if (pointVals[0]>=middledif)
							{
								// A point at the far end would divide by zero. The e0 guard skips
								// that point, and the previous slopeErr is kept.
								if (Math.Abs(pointVals[0]-refleftf)>e0)
								slopeErr=difinter*datacoidr/(pointVals[0]-refleftf);
							}
							else
							{
								if (Math.Abs(refrightf-pointVals[0])>e0)
								slopeErr=datacoidr*difinter/(refrightf-pointVals[0]);
							}
						}
						maxSlopeErr=Math.Max(slopeErr,maxSlopeErr);
					}
				
					// The kept points are copied into the page arrays for drawing, and their count
					// is stored for each profile and side.
					for(j= 0; j < indx; j++)
					{
						for(j1=0; j1 < 9; j1++)
						{
							if (toothSide==1)
							{
								prarray[pageIndex, j, j1]=radfdata[j, j1];
							}
							else
							{
								plarray[pageIndex, j, j1]=radfdata[j, j1];
							}
						}
					}
					if (toothSide==1)
					{
						numRightPoints[pageIndex]=indx;
					}
					else if (toothSide==-1)
					{
						numLeftPoints[pageIndex]=indx;
					}
					// Results go into the flank's slot. The slope error is scaled to report units
					// here; the other values already are.
					angleDevs[iPageNo]=angleDeviation;
					totalDevs[iPageNo]=totalDeviation;
					formDevs[iPageNo]=formDeviation;
					vphiDevs[iPageNo]=maxSlopeErr*devscale;
					crownDevs[iPageNo]=crownValue;
					crownLocs[iPageNo]=crownPos;
				}
			}

			//============================================================
			double rssample=0.0;
			// With a valid grade, GearQual in T mode sets the four tolerances for that grade
			// through their ref arguments and replaces the scaled input values.
			int qg= qualitygrade;
			if (qualitygrade >=0)
			{
				GearQual(qualitystandard,"T","fHA",ref qg,ref tolanglealdev,rssample,normdiametpit,abshelixangle,refDiam,scaledfacewidth,referencediametgear,unitflag);
				GearQual(qualitystandard,"T","FA",ref qg,ref tolprofdev,rssample,normdiametpit,abshelixangle,refDiam,scaledfacewidth,referencediametgear,unitflag);
				GearQual(qualitystandard,"T","ffA",ref qg,ref tolformdev,rssample,normdiametpit,abshelixangle,refDiam,scaledfacewidth,referencediametgear,unitflag);
				GearQual(qualitystandard,"T","Vphi",ref qg,ref tolprofangleerr,rssample,normdiametpit,abshelixangle,refDiam,scaledfacewidth,referencediametgear,unitflag);
			}

			double maxAngleDevRight=0.0;
			double maxAngleDevLeft=0.0;
			double maxTotalDevLeft=0.0;
			double maxVphiRight=0.0;
			double maxFormDevLeft=0.0;
			double maxTotalDevRight=0.0;
			double maxVphiLeft=0.0;
			double maxFormDevRight=0.0;
			int k;
			int k1;
			
			// Finds the worst value for each side over all profiles on the page, with even slots
			// for left flanks and odd slots for right flanks. Angle deviations are compared by
			// magnitude.
			for(j= 0; j < numProfilesInPage;j++)
			{
				maxAngleDevLeft =Math.Max(maxAngleDevLeft,Math.Abs(angleDevs[2*j]));
				maxAngleDevRight  = Math.Max(maxAngleDevRight ,Math.Abs(angleDevs[2*j+1]));
				maxTotalDevLeft  = Math.Max(maxTotalDevLeft ,totalDevs[2*j]);
				maxTotalDevRight =Math.Max(maxTotalDevRight,totalDevs[2*j+1]);
				maxFormDevLeft    = Math.Max(maxFormDevLeft   ,formDevs[2*j]);
				maxFormDevRight   = Math.Max(maxFormDevRight  ,formDevs[2*j+1]);
				maxVphiLeft  = Math.Max(maxVphiLeft ,vphiDevs[2*j]);
				maxVphiRight  = Math.Max(maxVphiRight ,vphiDevs[2*j+1]);
			}
			
			double rs=0;
			// GearQual in Q mode grades each worst value into k to k7, which all start at -2. The
			// report prints a class when it is 0 or more and XX when it is -1, and otherwise
			// leaves the cell empty.
			k=-2;
			k1=-2;
			GearQual(qualitystandard,"Q","fHA",ref k,ref rs, maxAngleDevRight,normdiametpit,abshelixangle,refDiam,scaledfacewidth,referencediametgear,unitflag);
			GearQual(qualitystandard,"Q","fHA",ref k1,ref rs, maxAngleDevLeft,normdiametpit,abshelixangle,refDiam,scaledfacewidth,referencediametgear,unitflag);

			int k2=-2, k3=-2;
			GearQual(qualitystandard,"Q","FA",ref k2,ref rs, maxTotalDevRight,normdiametpit,abshelixangle,refDiam,scaledfacewidth,referencediametgear,unitflag);
			GearQual(qualitystandard,"Q","FA",ref k3,ref rs, maxTotalDevLeft,normdiametpit,abshelixangle,refDiam,scaledfacewidth,referencediametgear,unitflag);

			int k4=-2, k5=-2;
			GearQual(qualitystandard,"Q","ffA",ref k4,ref rs, maxFormDevRight,normdiametpit,abshelixangle,refDiam,scaledfacewidth,referencediametgear,unitflag);
			GearQual(qualitystandard,"Q","ffA",ref k5,ref rs, maxFormDevLeft,normdiametpit,abshelixangle,refDiam,scaledfacewidth,referencediametgear,unitflag);

			int k6=-2, k7=-2;
			GearQual(qualitystandard,"Q","Vphi",ref k6,ref rs, maxVphiRight,normdiametpit,abshelixangle,refDiam,scaledfacewidth,referencediametgear,unitflag);
			GearQual(qualitystandard,"Q","Vphi",ref k7,ref rs, maxVphiLeft,normdiametpit,abshelixangle,refDiam,scaledfacewidth,referencediametgear,unitflag);
			
			////
			string strxmlstring, plotCmd, strscaling, strVScale, strpixel, strColumn, strMarkColumn;
			string outfilepath="";
			// Only zh-CN selects the first layout file; every other culture gets the English
			// layout.
			int cultureId = 1;
			if(fmMain.culture == "zh-CN")
				cultureId = 0;
			else 
				cultureId = 1;
			
			switch(cultureId)
			{
				case 0: outfilepath+="GearProfileHelixLayout_zh.xml";break;
				case 1: outfilepath+="GearProfileHelixLayout_en.xml";break;
				case 2: outfilepath+="GearProfileHelixLayout_fr.xml";break;
				case 3: outfilepath+="GearProfileHelixLayout_de.xml";break;
				case 4: outfilepath+="GearProfileHelixLayout_it.xml";break;
				case 5: outfilepath+="GearProfileHelixLayout_es.xml";break;
			}

			// The layout frame is loaded first, and the margins, curves and strings that follow
			// are sent into it.
			strxmlstring="LoadFrame  ";	strxmlstring+=outfilepath;
			WriteToPlotterServer(strxmlstring);
	
			//layout
			plotCmd = "SetMargins 0, 17, 15, 20, 20";
			WriteToPlotterServer(plotCmd);

			double evaElLength, sampleStep;
			int pointer;

			LPoint pointp;
			ArrayList DrawData=new ArrayList();

			// Per-slot numbers passed to DrawCurve and SetPScale; entry 8 is used for the extra
			// slot of the crown-mark loop.
			double[] profilescale1=new double[9]{18.4,101.48,17.4,102.48,16.4,103.48,15.4,104.48,88.92};
			double[] profilescale2=new double[9]{87.5,12.5,62.5,37.5,37.5,62.5,12.5,87.5,50};
			
			// The drawing pass visits the flank slots in the same order as the evaluation, so
			// iPageNo picks the matching fhfinal row and result slot.
			iPageNo=-1;
			for(pageIndex=0; pageIndex < numProfilesInPage; pageIndex++)
			{
				for(toothSide = -1; toothSide <= 1; toothSide+=2)
				{
					iPageNo++;
					if(toothSide==-1)
					{
						numpointsonprof=numLeftPoints[pageIndex];
 						radfdata=new double[numpointsonprof, 9];
						for(j= 0; j < numpointsonprof; j++)
						{
							for(j1 = 0; j1 <= 8; j1++) radfdata[j, j1] = plarray[pageIndex, j, j1];
						}
					}
					else if(toothSide==1)
					{
						numpointsonprof=numRightPoints[pageIndex];
 						radfdata=new double[numpointsonprof, 9];
						for(j= 0; j < numpointsonprof; j++)
						{
							for(j1 = 0; j1 <= 8; j1++) radfdata[j, j1] = prarray[pageIndex, j, j1];
						}
					}
					strscaling=string.Format("{0:F2}",profilescale1[iPageNo]);
					
					// The fit curve is drawn from 20 evenly spaced samples, so the last one falls
					// on evalRollMax; a range of 10 to 29 gives a step of 1. evalRollMin and
					// evalRollMax hold the values of the last flank evaluated.
					sampleStep=(evalRollMax-evalRollMin)/19.0;
					pointer=20;
					DrawData.Clear();
					for(j2=0;j2 < pointer;j2++)
					{
						pointp=new LPoint();
						evaElLength=evalRollMin+j2*sampleStep;

						// The horizontal axis is the deviation, mirrored for left flanks by
						// toothSide; the vertical axis is the roll length, signed by gearsign1.
						pointp.x=toothSide*((fhfinal[iPageNo,0]*evaElLength+fhfinal[iPageNo,1])*evaElLength+fhfinal[iPageNo,2]);
						pointp.y=gearsign1*evaElLength;
						pointp.p=0;
						pointp.d=0;
						pointp.cls=0;
						pointp.pta=0;
						pointp.dva=0;
						DrawData.Add(pointp);
					}

					PlotServer.DrawCurve(CurveStyle.SIMPLE, "PLOFLD1", Convert.ToSingle(strscaling), 0, "Name2", CurveColors.SIXTHCURVE, DrawData);
		
					strscaling=string.Format("{0:F2}",profilescale1[iPageNo]);
					pointer=numpointsonprof;
					DrawData.Clear();
					for(j2=0;j2 < pointer;j2++)
					{
						pointp=new LPoint();
						// Measured points use the same axes, taking column 8 and column 7 of the
						// stored rows.
						pointp.x=toothSide*radfdata[j2,8];
						pointp.y=gearsign1*radfdata[j2,7];
						pointp.p=0;
						pointp.d=0;
						pointp.cls=0;
						pointp.pta=0;
						pointp.dva=0;
						DrawData.Add(pointp);
					}

					PlotServer.DrawCurve(CurveStyle.SIMPLE, "PLOFLD1", Convert.ToSingle(strscaling), 0, "Name1", CurveColors.FIFTHCURVE, DrawData);
				}
			}
			//
			for(pageIndex=0; pageIndex < numProfilesInPage; pageIndex++)
			{
				// Each profile's tooth number is written twice into T2 row 6, in columns 5-p and
				// 7+p for profile p.
				strxmlstring=string.Format("{0}",iTeethNo[pageIndex+m_PageNo*4]);
				dummyString=string.Format("{0}",5-pageIndex);
				plotCmd = "AddString \"T2\",\""+strxmlstring+"\", 6, "+dummyString;
				WriteToPlotterServer(plotCmd);

				dummyString=string.Format("{0}",7+pageIndex);
				plotCmd = "AddString \"T2\",\""+strxmlstring+"\", 6, "+dummyString;
				WriteToPlotterServer(plotCmd);
			}
						
			//insert box test-crown			
			if(crownmagnfdev<=.10) crownmagnfdev=200.0;
			
			// A magnification of 0.1 or less is replaced by 200 before the crown marks are built.
			double[,] factorcurve=new double[2,2];
			double[,] factorcurve1=new double[2,2];
			
			// Two short horizontal marks run from -2/crownmagnfdev to +2/crownmagnfdev at the
			// start and end roll lengths; with a magnification of 100 each one spans -0.02 to
			// 0.02.
			factorcurve[0,0]=-2.0/crownmagnfdev;
			factorcurve[0,1]=evalRollMin;
			factorcurve[1,0]=2.0/crownmagnfdev;
			factorcurve[1,1]=evalRollMin;

			factorcurve1[0,0]=-2.0/crownmagnfdev;
			factorcurve1[0,1]=evalRollMax;
			factorcurve1[1,0]=2.0/crownmagnfdev;
			factorcurve1[1,1]=evalRollMax;

			// The marks are drawn for each flank slot and for one more slot, which uses entry 8 of
			// profilescale1.
			for(toothSide=0; toothSide <=2*numProfilesInPage; toothSide++)
			{
				if (toothSide==2*numProfilesInPage)
				{
					strscaling=string.Format("{0:F2}",profilescale1[8]);
				}
				else
				{
					strscaling=string.Format("{0:F2}",profilescale1[toothSide]);
				}
				
				for(j1=0; j1 < 2; j1++)
				{
					pointer=2;
					DrawData.Clear();
					for(j2=0; j2 < pointer; j2++)
					{
						pointp=new LPoint();
						if (j1==0)
						{
							pointp.x=factorcurve[j2,0];
							pointp.y=gearsign1*factorcurve[j2,1];
						}
						else
						{
							pointp.x=factorcurve1[j2,0];
							pointp.y=gearsign1*factorcurve1[j2,1];
						}

						pointp.p=0;
						pointp.d=0;
						pointp.cls=0;
						pointp.pta=0;
						pointp.dva=0;
						DrawData.Add(pointp);
					}
					if(j1==0)
					{
						PlotServer.DrawCurve(CurveStyle.SIMPLE, "PLOFLD1", Convert.ToSingle(strscaling), 0, "Name3", CurveColors.FIFTHCURVE, DrawData);
					}
					else if (j1==1) 
					{
						PlotServer.DrawCurve(CurveStyle.SIMPLE, "PLOFLD1", Convert.ToSingle(strscaling), 0, "Name4", CurveColors.FIFTHCURVE, DrawData);
					}
				}
			}

			// Sent after all curves have been added.
			plotCmd = "SetUnifyScale  \"PLOFLD1\", 1, 1, 0";
			WriteToPlotterServer(plotCmd);

			if(crownmagnfdev<=.10) crownmagnfdev=200.0;
			// A vertical ratio of 0.1 or less becomes 45 divided by the last flank's roll range,
			// so a range of 4.6 gives about 9.78.
			if(domaxminrat<=.10)   domaxminrat  	=45.0/Math.Abs(axtermroot-axtermhead);

			// Scale factors for SetPScale; a magnification of 100 gives an hscale of 0.1.
			double hscale=10.0/crownmagnfdev;
			double vscale=10.0/domaxminrat;
			
			for(toothSide=0; toothSide < (2*numProfilesInPage+1); toothSide++)
			{
				// Each slot gets a horizontal scale, whose position argument comes from
				// profilescale2, and a vertical scale.
				strxmlstring=string.Format("{0:F2}",profilescale1[toothSide]);
				strscaling=string.Format("{0:F2}",hscale);
				strVScale=string.Format("{0:F2}",vscale);
				dummyString=string.Format("{0:F2}",profilescale2[toothSide]);
				plotCmd = "SetPScale \"PLOFLD1\","+strxmlstring+", 0, 0,"+strscaling+","+dummyString+", 0";
				WriteToPlotterServer(plotCmd);
				plotCmd = "SetPScale \"PLOFLD1\","+strxmlstring+", 0, 1,"+strVScale+", -1, 0";
				WriteToPlotterServer(plotCmd);
			}
						
			//text1-scaling1
			if(unitflag==1) //mm
			{
				// Metric mode prints hscale*1000 as an integer. Inch mode prints hscale*1000/2.54
				// rounded and divides vscale by 25.4, so an hscale of 0.1 is labelled 100 in
				// metric mode and 39 in inch mode.
				strscaling=string.Format("{0}",(int)(hscale*1000.0));
				strVScale=string.Format("{0:F2}",vscale);
			}
			else
			{
				strscaling=string.Format("{0}",(int)(hscale*1000.0/2.54+0.50));
				strVScale=string.Format("{0:F2}",vscale/25.4);
			}
			dummyString="DrawString \"T2\\HA\", \""+strscaling+"\", 5, 3.5, 0, 0, 0, \"AR\", 2.5, \"Black\", 131074, 0";

			WriteToPlotterServer(dummyString);
			dummyString="DrawString \"T2\\VA\", \""+strVScale+"\", 5, 1, 0, 0, 0, \"AR\", 2.5, \"Black\", 131074, 0";
			WriteToPlotterServer(dummyString);
			//text1'-scaling1'
			strscaling=string.Format("{0}",(int)crownmagnfdev);
			strVScale=string.Format("{0:F1}",domaxminrat);
			// The magnification ratios are printed in the form n:1.
			dummyString="DrawString \"T2\\HA\", \""+strscaling+":1\", 5, 12, 0, 0, 0, \"AR\", 2.5, \"Black\", 131074, 0";
			WriteToPlotterServer(dummyString);
			dummyString="DrawString \"T2\\VA\", \""+strVScale+":1\", 5, -5, 0, 0, 0, \"AR\", 2.5, \"Black\", 131074, 0";
			WriteToPlotterServer(dummyString);

			//text1''-units
			if(unitflag==1) //mm
			{
				// The unit labels follow unitflag.
				dummyString = "DrawString \"T2\\HA\", \""+"@@00B5m"+"\", 3, 6.5, 0, 0, 0, \"AR\", 2.5, \"Black\", 130";
				WriteToPlotterServer(dummyString);
				dummyString="DrawString \"T2\\VA\", \"mm\", 5, 4, 0, 0, 0, \"AR\", 2.5, \"Black\", 131074, 0";
				WriteToPlotterServer(dummyString);
			}
			else
			{
				dummyString= "DrawString \"T2\\HA\", \"10-4 in\", 1.5, 6.5, 0, 0, 0, \"AR\", 2.5, \"Black\", 130";
				WriteToPlotterServer(dummyString);
				dummyString="DrawString \"T2\\VA\", \"in\", 5, 4, 0, 0, 0, \"AR\", 2.5, \"Black\", 131074, 0";
				WriteToPlotterServer(dummyString);
			}	
			//text2-scaling2'
			dummyString = "DrawLine  \"T2\", \"P1\", 2, 25, 12, 25";
			// Fixed line segments drawn in area T2.
			WriteToPlotterServer(dummyString);
			dummyString = "DrawLine  \"T2\", \"P1\", 2, 24, 2, 26";
			WriteToPlotterServer(dummyString);
			dummyString = "DrawLine  \"T2\", \"P1\", 12, 24, 12, 26";
			WriteToPlotterServer(dummyString);
			dummyString = "DrawLine  \"T2\", \"P1\", 11, 45, 11, 55";
			WriteToPlotterServer(dummyString);
			dummyString = "DrawLine  \"T2\", \"P1\", 10, 45, 12, 45";
			WriteToPlotterServer(dummyString);
			dummyString = "DrawLine  \"T2\", \"P1\", 10, 55, 12, 55";
			WriteToPlotterServer(dummyString);
			
			//text4'-information
			plotCmd="AddString  \"T1\",\""+fmMain.evaCylGear.plotInfo.PartNumber+"\", 1, 3";
			// Header fields from the evaluation's plot info go into table T1, row by row, first in
			// column 3 and then in column 9.
			WriteToPlotterServer(plotCmd);
			plotCmd="AddString  \"T1\",\""+fmMain.evaCylGear.plotInfo.Notation+"\", 2, 3";
			WriteToPlotterServer(plotCmd);
			plotCmd="AddString  \"T1\",\""+" "+"\", 3, 3";
			WriteToPlotterServer(plotCmd);
			plotCmd="AddString  \"T1\",\""+fmMain.evaCylGear.plotInfo.SerialNumber+"\", 4, 3";
			WriteToPlotterServer(plotCmd);
			plotCmd="AddString  \"T1\",\""+" "+"\", 5, 3";
			WriteToPlotterServer(plotCmd);
			plotCmd="AddString  \"T1\",\""+fmMain.evaCylGear.plotInfo.MachineID+"\", 6, 3";
			WriteToPlotterServer(plotCmd);

			plotCmd="AddString  \"T1\",\""+fmMain.evaCylGear.plotInfo.Inspector+"\", 1, 9";
			WriteToPlotterServer(plotCmd);
			plotCmd="AddString  \"T1\",\""+fmMain.evaCylGear.plotInfo.DateTime+"\", 2, 9";
			WriteToPlotterServer(plotCmd);
			plotCmd="AddString  \"T1\",\""+gqual+"\", 3, 9";
			WriteToPlotterServer(plotCmd);
			
			//
			strpixel=string.Format("{0}",numberteethmeasuredgear);
			// Gear data goes into T1 column 6: tooth count, the converted module value, pressure
			// angle, absolute helix angle, helix label and face width in the input unit.
			plotCmd="AddString  \"T1\",\""+strpixel+"\", 1, 6";
			WriteToPlotterServer(plotCmd);	

			strpixel=string.Format("{0:F3}",normdiametpit);
			plotCmd="AddString  \"T1\",\""+strpixel+"\", 2, 6";
			WriteToPlotterServer(plotCmd);	
			strpixel=string.Format("{0:F5}",ref_pressangle);
			plotCmd="AddString  \"T1\", \""+ strpixel+"\", 3, 6";
			WriteToPlotterServer(plotCmd);
			strpixel=string.Format("{0:F5}",abshelixangle);
			plotCmd="AddString  \"T1\", \""+ strpixel+"\", 4, 6";
			WriteToPlotterServer(plotCmd);
			// Helix direction 0 prints S, 1 prints LH and any other value prints RH.
			if (helixdirection==0)
			{
				plotCmd="AddString  \"T1\", \"S\", 5, 6";
			}
			else if (helixdirection==1)
			{
				plotCmd="AddString  \"T1\", \"LH\", 5, 6";
			}
			else
			{
				plotCmd="AddString  \"T1\", \"RH\", 5, 6";
			}
			WriteToPlotterServer(plotCmd);
			strpixel=string.Format("{0:F3}",facewidth);
			plotCmd="AddString  \"T1\", \""+strpixel+"\", 6, 6";
			WriteToPlotterServer(plotCmd);
			if (unitflag==0)
			{
				plotCmd="AddString  \"T1\", \""+ "Inch"+"\", 6, 9";
			}
			else
			{
				plotCmd="AddString  \"T1\", \""+ "mm"+"\", 6, 9";
			}
			WriteToPlotterServer(plotCmd);
			//test1	
			for(toothSide=0; toothSide < 2*numProfilesInPage; toothSide++)
			{
				// ia gives the T4 column for each flank slot, and the column after it receives the
				// out-of-tolerance mark.
				int[] ia = new int[8]{8, 14,6, 16,4, 18, 2, 20};
				strColumn=string.Format("{0}",ia[toothSide]);
				strMarkColumn=string.Format("{0}",ia[toothSide]+1);

				strpixel=string.Format("{0:F1}",angleDevs[toothSide]);
				plotCmd="AddString  \"T4\", \""+strpixel+"\", 1,"+strColumn;
				WriteToPlotterServer(plotCmd);
				
				// A mark is written only when a tolerance above 0.01 exists and the value exceeds
				// it; the angle deviation is compared by magnitude.
				if ((tolanglealdev>.010) && (Math.Abs(angleDevs[toothSide])>tolanglealdev))
				{
					plotCmd="AddString  \"T4\", \""+"@@25C4"+"\", 1,"+strMarkColumn;
					WriteToPlotterServer(plotCmd);
				}

				strpixel=string.Format("{0:F1}",totalDevs[toothSide]);
				plotCmd="AddString  \"T4\", \""+strpixel+"\", 2,"+strColumn;
				WriteToPlotterServer(plotCmd);

				if (tolprofdev>.010 && totalDevs[toothSide]>tolprofdev)
				{
					plotCmd="AddString  \"T4\", \""+"@@25C4"+"\", 2,"+strMarkColumn;
					WriteToPlotterServer(plotCmd);
				}
				
				strpixel=string.Format("{0:F1}",formDevs[toothSide]);
				plotCmd="AddString  \"T4\", \""+strpixel+"\", 3,"+strColumn;
				WriteToPlotterServer(plotCmd);

				if (tolformdev>.010 && formDevs[toothSide]>tolformdev)
				{
					plotCmd="AddString  \"T4\", \""+"@@25C4"+"\", 3,"+strMarkColumn;
					WriteToPlotterServer(plotCmd);
				}

				if (unitflag==0)
				{
					// maxr scales the crown limits to the same report units as devscale gives the
					// crown values, so mm limits become mm times 1000 and inch limits inch times
					// 10000.
					maxr=10000.0;
				}
				else
				{
					maxr=1000.0;
				}

				//crown
				if (strCrownEval=="Y")
				{
					strpixel=string.Format("{0:F1}",crownDevs[toothSide]);
					plotCmd="AddString  \"T4\", \""+strpixel+"\", 4,"+strColumn;
					WriteToPlotterServer(plotCmd);

					// The crown is marked when it lies outside the limits scaled to report units.
					if ((crownDevs[toothSide]>maxcrown*maxr) || (crownDevs[toothSide]<mincrown*maxr))
					{
						plotCmd="AddString  \"T4\", \""+"@@25C4"+"\", 4,"+strMarkColumn;
						WriteToPlotterServer(plotCmd);
					}
				}

				// The slope error row is filled only for standard code 0.
				if (qualitystandard==0)
				{
					strpixel=string.Format("{0:F1}",vphiDevs[toothSide]);
					plotCmd="AddString  \"T4\", \""+strpixel+"\", 5,"+strColumn;
					WriteToPlotterServer(plotCmd);

					if (tolprofangleerr>.010 && vphiDevs[toothSide]>tolprofangleerr)
					{
						plotCmd="AddString  \"T4\", \""+"@@25C4"+"\", 5,"+strMarkColumn;
						WriteToPlotterServer(plotCmd);
					}
				}
			}

			//quality def
			double maxrtemp;
			// Column 11 shows each tolerance that is above 0.01.
			if(unitflag==0)
			{
				maxrtemp=10000.0;
			}
			else
			{
				maxrtemp=1000.0;
			}

			if (tolanglealdev>.010)
			{
				strpixel=string.Format("{0:F1}",tolanglealdev);
				plotCmd="AddString  \"T4\", \""+strpixel+"\", 1, 11";
				WriteToPlotterServer(plotCmd);
			}

			if (tolprofdev>.010)
			{
				strpixel=string.Format("{0:F1}",tolprofdev);
				plotCmd="AddString  \"T4\", \""+strpixel+"\", 2, 11";
				WriteToPlotterServer(plotCmd);
			}

			if (tolformdev>.010)
			{
				strpixel=string.Format("{0:F1}",tolformdev);
				plotCmd="AddString  \"T4\", \""+strpixel+"\", 3, 11";
				WriteToPlotterServer(plotCmd);
			}
			
			//crown tolerance
			if (strCrownEval=="Y" && maxcrown*maxrtemp>.010)
			{
				// The crown limits are printed without decimals when either one exceeds 100, and
				// with one decimal otherwise.
				if (maxcrown*maxrtemp >100.0 || mincrown*maxrtemp >100.0)
				{
					strpixel=string.Format("{0:F0}/{1:F0}",maxcrown*maxrtemp,mincrown*maxrtemp);
				}
				else
				{
					strpixel=string.Format("{0:F1}/{1:F1}",maxcrown*maxrtemp,mincrown*maxrtemp);
				}
					plotCmd="AddString  \"T4\", \""+strpixel+"\", 4, 11";
					WriteToPlotterServer(plotCmd);
			}
						
			//
			if (tolprofangleerr>.010)
			{
				strpixel=string.Format("{0:F1}",tolprofangleerr);
				plotCmd="AddString  \"T4\", \""+strpixel+"\", 5, 11";
				WriteToPlotterServer(plotCmd);
			}
		
			//
			if (k1>=0)
			{
				// Left-side classes go to column 10 and right-side classes to column 22, in rows
				// 1, 2, 3 and 5 for angle, total, form and slope.
				strxmlstring=string.Format("{0}",k1);
				plotCmd="AddString  \"T4\", \""+strxmlstring+"\", 1, 10";
				WriteToPlotterServer(plotCmd);
			}
			else if (k1==-1)
			{
				strxmlstring=string.Format("{0}","XX");
				plotCmd="AddString  \"T4\", \""+strxmlstring+"\", 1, 10";
				WriteToPlotterServer(plotCmd);
			}

			if (k3>=0)
			{
				strxmlstring=string.Format("{0}",k3);
				plotCmd="AddString  \"T4\", \""+strxmlstring+"\", 2, 10";
				WriteToPlotterServer(plotCmd);
			}
			else if (k3==-1)
			{
				strxmlstring=string.Format("{0}","XX");
				plotCmd="AddString  \"T4\", \""+strxmlstring+"\", 2, 10";
				WriteToPlotterServer(plotCmd);
			}
			
			if (k5>=0)
			{
				strxmlstring=string.Format("{0}",k5);
				plotCmd="AddString  \"T4\", \""+strxmlstring+"\", 3, 10";
				WriteToPlotterServer(plotCmd);
			}
			else if (k5==-1)
			{
				strxmlstring=string.Format("{0}","XX");
				plotCmd="AddString  \"T4\", \""+strxmlstring+"\", 3, 10";
				WriteToPlotterServer(plotCmd);
			}

			if (k7>=0)
			{
				strxmlstring=string.Format("{0}",k7);
				plotCmd="AddString  \"T4\", \""+strxmlstring+"\", 5, 10";
				WriteToPlotterServer(plotCmd);
			}
			else if (k7==-1)
			{
				strxmlstring=string.Format("{0}","XX");
				plotCmd="AddString  \"T4\", \""+strxmlstring+"\", 5, 10";
				WriteToPlotterServer(plotCmd);
			}

			if (k>=0)
			{
				strxmlstring=string.Format("{0}",k);
				plotCmd="AddString  \"T4\", \""+strxmlstring+"\", 1, 22";
				WriteToPlotterServer(plotCmd);
			}
			else if (k==-1)
			{
				strxmlstring=string.Format("{0}","XX");
				plotCmd="AddString  \"T4\", \""+strxmlstring+"\", 1, 22";
				WriteToPlotterServer(plotCmd);
			}
			
			if (k2>=0)
			{
				strxmlstring=string.Format("{0}",k2);
				plotCmd="AddString  \"T4\", \""+strxmlstring+"\", 2, 22";
				WriteToPlotterServer(plotCmd);
			}
			else if (k2==-1)
			{
				strxmlstring=string.Format("{0}","XX");
				plotCmd="AddString  \"T4\", \""+strxmlstring+"\", 2, 22";
				WriteToPlotterServer(plotCmd);
			}
			
			if (k4>=0)
			{
				strxmlstring=string.Format("{0}",k4);
				plotCmd="AddString  \"T4\", \""+strxmlstring+"\", 3, 22";
				WriteToPlotterServer(plotCmd);
			}
			else if (k4==-1)
			{
				strxmlstring=string.Format("{0}","XX");
				plotCmd="AddString  \"T4\", \""+strxmlstring+"\", 3, 22";
				WriteToPlotterServer(plotCmd);
			}
	
			if (k6>=0)
			{
				strxmlstring=string.Format("{0}",k6);
				plotCmd="AddString  \"T4\", \""+strxmlstring+"\", 5, 22";
				WriteToPlotterServer(plotCmd);
			}
			else if (k6==-1)
			{
				strxmlstring=string.Format("{0}","XX");
				plotCmd="AddString  \"T4\", \""+strxmlstring+"\", 5, 22";
				WriteToPlotterServer(plotCmd);
			}
			//quality type
			if (qualitystandard==0)
			{
				// The standard letter goes into column 12: code 0 fills only row 5, and codes 1 to
				// 3 fill rows 1 to 3.
				plotCmd="AddString  \"T4\", \""+"A"+"\", 5, 12";
				WriteToPlotterServer(plotCmd);
			}
			else if (qualitystandard==1)
			{
				plotCmd="AddString  \"T4\", \""+"D"+"\", 1, 12";
				WriteToPlotterServer(plotCmd);
				plotCmd="AddString  \"T4\", \""+"D"+"\", 2, 12";
				WriteToPlotterServer(plotCmd);
				plotCmd="AddString  \"T4\", \""+"D"+"\", 3, 12";
				WriteToPlotterServer(plotCmd);				
			}
			else if (qualitystandard==2)
			{
				plotCmd="AddString  \"T4\", \""+"I"+"\", 1, 12";
				WriteToPlotterServer(plotCmd);
				plotCmd="AddString  \"T4\", \""+"I"+"\", 2, 12";
				WriteToPlotterServer(plotCmd);
				plotCmd="AddString  \"T4\", \""+"I"+"\", 3, 12";
				WriteToPlotterServer(plotCmd);
			}
			else if (qualitystandard==3)
			{
				plotCmd="AddString  \"T4\", \""+"J"+"\", 1, 12";
				WriteToPlotterServer(plotCmd);
				plotCmd="AddString  \"T4\", \""+"J"+"\", 2, 12";
				WriteToPlotterServer(plotCmd);
				plotCmd="AddString  \"T4\", \""+"J"+"\", 3, 12";
				WriteToPlotterServer(plotCmd);
			}
			
			// A valid grade goes into column 13, in the same rows as the letter.
			if (qualitygrade>=0)
			{
				strxmlstring=string.Format("{0}",qualitygrade);
				if (qualitystandard==0)
				{
					plotCmd="AddString  \"T4\", \""+strxmlstring+"\", 5, 13";
					WriteToPlotterServer(plotCmd);
				}
				else
				{
					if (qualitystandard==1 || qualitystandard==2 || qualitystandard==3)
					{
						plotCmd="AddString  \"T4\", \""+strxmlstring+"\", 1, 13";
						WriteToPlotterServer(plotCmd);
						plotCmd="AddString  \"T4\", \""+strxmlstring+"\", 2, 13";
						WriteToPlotterServer(plotCmd);
						plotCmd="AddString  \"T4\", \""+strxmlstring+"\", 3, 13";
						WriteToPlotterServer(plotCmd);
					}
				}
			}
		}
	}
}
