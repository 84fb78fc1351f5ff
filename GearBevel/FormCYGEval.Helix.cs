/*
 * Evaluates measured helix traces of a cylindrical gear for one report page and sends the results
 * as drawing commands to a plot server. For each tooth on the page, the left and then the right
 * flank's points are moved onto the base cylinder and unrolled, so an ideal helix becomes a
 * straight line of deviation against axial position. That line is fitted with a straight line or,
 * when crown is evaluated, a parabola. Slope, total, form, Vpsi and crown values are derived from
 * the fit. GearQual then turns tolerances and page maxima into quality grades. Curves, scales,
 * tooth numbers and a result table are written last, through plotServer and WriteToPlotterServer.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using RalraNor.Gear.CylinderGear.Lib;

using RalraNor.Gear.SpiralBevelGear.Plot;
using RalraNor.Gear.SpiralBevelGear.Lib;

namespace RalraNor.Gear
{
	public partial class FormCYGEval : Form
	{
		#region Evaluation
		/// <summary>
		/// Runs setup, per-flank evaluation, grading and output in a single pass. It returns early,
		/// before any plot command is sent, when the helix has no teeth, when a flank keeps fewer
		/// than two points outside the base radius, or when a flank has too few points inside the
		/// evaluation range for its fit.
		/// </summary>
		public void EvalHelix()
		{
			// The gear definition, the measurement, its helix feature and the plot server are all
			// read from the main window's fields.
			FormMain fm = GetMainWindow( );  
			
			CylGear cgear          = fm.cylinderGear;
            CYGBasicParam basicP   = cgear.BasicParams;
			CYGMeasure cyMeas      = fm.mesCylGear;
			CYGMeasParams mparm = cyMeas.measParams;
			CYGHelix helix         = cyMeas.measFeatures.featHelix;

			// num is the number of teeth on this page, each with two flanks. The eight-slot result
			// arrays and the MeasuredData offset m_PageNo*4 assume at most four teeth per page.
			int num = m_numHelixsInPage;
			int textnum = 0;

			BevelPlotServer plotServer = fm.svrBevelReport.plotServer;
			System.Text.Encoding enc = new System.Text.ASCIIEncoding();

			// Threshold below which a normal-equation determinant is treated as zero and the fit
			// falls back to fixed coefficients.
			double dirat=1e-13;

			double var = cgear.BasicParams.AddendumModifier;
			string qlt;
			double faceWidth     = cgear.BasicParams.FaceWidth;
			// Lunit is 1 for millimetres and 0 otherwise. In the inch case the stored value is
			// replaced by 25.4 divided by it, so 10 becomes 2.54.
			int Lunit            = (cgear.BasicParams.Unit == CYGearUnit.CYG_MM?1:0);
			double dMod          = cgear.BasicParams.NormModule;
			if (Lunit==0)
				dMod=25.4/dMod; 
			int    teethnumber   = cgear.BasicParams.ToothNum;
			double dPressAngle   = cgear.BasicParams.PressAngle;
			int    qlevel        = cgear.BasicParams.QualityGrade;
			qlt                  = qlevel.ToString();
			int    qstd;
			// qstd is the numeric code passed to GearQual and used to lay out the table. Any
			// standard not listed maps to 1, the same code as ISO1328_1975.
			switch(cgear.BasicParams.QualityStandard)
			{
				case CYGQualityStandard.CYG_AGMA2000_B88:
					qstd=0;
					break;
				case CYGQualityStandard.CYG_ISO1328_1975:
					qstd=1;
					break;
				case CYGQualityStandard.CYG_ISO1328_1997:
					qstd=2;
					break;
				case CYGQualityStandard.CYG_BEVELMTWZ_STD:
					qstd=3;
					break;
				default:
					qstd=1;
					break;					
			}

			int orient           = (cgear.BasicParams.Orientation==CYGearOrientation.CYG_CONVEX?0:1);
			double hAngle        = cgear.BasicParams.HelixAngle;
			int    hDirection;
			// The left-and-right hand maps to 2. It is later treated like a left hand, because
			// only code 1 flips the direction sign.
			switch(cgear.BasicParams.HelixDirection)
			{
				case CYGearHelixDirection.CYG_LEFT_HELIXDIR:
					hDirection=0;
					break;
				case CYGearHelixDirection.CYG_RIGHT_HELIXDIR:
					hDirection=1;
					break;
				case CYGearHelixDirection.CYG_LEFT_RIGHT_HELIXDIR:
					hDirection=2;
					break;
				default:
					hDirection=0;
					break;
			}
			double toothnum=teethnumber;
			double press_angle=dPressAngle;
 
			double alpha=press_angle*DEG2RAD;  //rad
			// The sign of the helix angle is dropped here, so the hand comes only from hDirection.
			double dhangle=System.Math.Abs(hAngle);             //helix angle,deg
			double beta=dhangle*DEG2RAD;       //rad

			double orientmode,direction;

			if (hDirection==1)
				direction=-1.0;
			else
				direction=1.0;
		
			if (orient==0)
				orientmode=1.0;   //convex
			else
				orientmode=-1.0;  //concave

			//unit factors: length to mm, deviation to display unit, tolerance to display unit
			double unitFactor,devScale,tolScale;
			// In inch mode, lengths are multiplied by 25.4 into millimetres. 393.7007874015748 is
			// 10000/25.4, so a deviation held in millimetres is shown in the 10-4 inch unit used
			// for the scale label. Tolerances are scaled by 10000 instead of 1000.
			if (Lunit==0)
			{
				unitFactor=25.4;
				devScale=393.7007874015748;
				tolScale=10000.0;
			}
			else
			{
				unitFactor=1.0;
				devScale=1000.0;
				tolScale=1000.0;
			}

			faceWidth *= unitFactor;

			if (qlt=="")
				qlevel=-2;
			// Each standard has its own accepted grade range: 3 to 15 for code 0, 1 to 12 for code
			// 1, and 0 to 12 for codes 2 and 3. Any grade outside it becomes -2, which skips the
			// tolerance lookup and leaves the required grade out of the table.
			if (qstd==0)
			{
				if ((qlevel<3)||(qlevel>15))
					qlevel=-2;
			}
			if (qstd==1)
			{
				if ((qlevel<1)||(qlevel>12))
					qlevel=-2;
			}
			if (qstd==2)
			{
				if ((qlevel<0)||(qlevel>12))
					qlevel=-2;
			}
			if (qstd==3)
			{
				if ((qlevel<0)||(qlevel>12))
					qlevel=-2;
			}

			//helix parameters
			double mdev,mrng,ucrwn,lcrwn,amcrwn,sdr,edr,tlr,tlra,svbr,soq;
			int nteeth;

			// Evaluation range ends and the mean nominal crown are turned into millimetres. A zero
			// deviation magnification falls back to 100.
			edr=unitFactor*helix.EvaParams.EndEvalRange; 
			int evalCrown=(helix.EvaParams.EvalCrown?1:0);
			mdev=helix.EvaParams.MagnDev;
			if (mdev==0.0)
				mdev=100.0;
			mrng=helix.EvaParams.MagnRange;
			ucrwn=helix.EvaParams.MaxCrown;
			lcrwn=helix.EvaParams.MinCrown;
			// amcrwn is the middle of the crown limits. For example, limits of 0.012 and 0.008
			// give a nominal crown of 0.010 in millimetre mode.
			amcrwn=unitFactor*0.5*(ucrwn+lcrwn);
			nteeth=helix.TeethNumber;
			sdr=unitFactor*helix.EvaParams.StartEvalRange;
			// The four tolerances are scaled into the same display unit as the computed
			// deviations, so they can be compared directly in the table.
			tlr=tolScale*helix.EvaParams.TolTotalDev;
			tlra=tolScale*helix.EvaParams.TolFormDev;    //Form dev
			svbr=tolScale*helix.EvaParams.TolAngleDev;
			soq=tolScale*helix.EvaParams.TolHelixError;

			double gamma;
			double baseDiam,m,diameter_0,phi;

			// gamma is the transverse pressure angle, and m is the base radius. For example, with
			// 20 teeth, module 2, alpha 20° and beta 0: gamma is 20°, baseDiam is 40*cos20° ≈ 37.59
			// and m ≈ 18.79. phi is the base helix angle.
			gamma=System.Math.Atan(System.Math.Tan(alpha)/System.Math.Cos(beta));
			baseDiam=(toothnum)*dMod*System.Math.Cos(gamma)/System.Math.Cos(beta);
			m=0.5*baseDiam;
			phi=System.Math.Asin(System.Math.Sin(beta)*System.Math.Cos(alpha));
			// diameter_0 is the reference diameter used by GearQual. With 20 teeth, module 2 and
			// beta 0 it is 40.
			diameter_0=(toothnum)*dMod/System.Math.Cos(beta);
	
			string strCrownEval;

			if (evalCrown==1)
				strCrownEval="Y";    //crown evaluated
			else
				strCrownEval="N";

			// With no teeth to evaluate, nothing is computed or drawn.
			if (nteeth<=0)
			{
				return;
			}	

			// The per-flank result arrays are indexed by slot, where slot 2*i is tooth i's left
			// flank and 2*i+1 its right flank.
			int[]    toothno = new int[nteeth];
			int[]    npt_r   = new int[num];
			int[]    npt_l   = new int[num];
			int[]    ptn_r   = new int[num];
			int[]    ptn_l   = new int[num];

			int    numPoints=0;
			int    max=0;
			double drs=0.0;
			double xt=0.0;
			double crownPos=0.0;
			double crown=0.0;

			double[] gridbuf       = new double[7];
			double[] cramerNum     = new double[3];
			double[] par1          = new double[3];
			double[] par3          = new double[3];
			double[] refPoint      = new double[6];
			double[] fHBdev        = new double[8];
			double[] FBdev         = new double[8];
			double[] ffBdev        = new double[8];
			double[] vpsidev       = new double[8];
			double[] crowndev      = new double[8];
			double[] crownloc      = new double[8];

			// Ordering the range ends lets the start and end be entered either way round. amid is
			// later used to choose the reference point.
			double ai=System.Math.Min(edr,sdr);
			double bi=System.Math.Max(edr,sdr);
			double amid=0.5*(ai+bi);

			// maxpgrid is the largest point count over both flanks of every tooth on the page. It
			// sizes the trace stores, so any flank's accepted points fit.
			int maxpgrid=-1;
			for (int u=0;u<num;u++)
			{
				npt_r[u]=((ToothPoints)helix.MeasuredData[u+m_PageNo*4]).RightPoints.Count;
				npt_l[u]=((ToothPoints)helix.MeasuredData[u+m_PageNo*4]).LeftPoints.Count;
				if (npt_r[u]>maxpgrid)
					maxpgrid=npt_r[u];
				if (npt_l[u]>maxpgrid)
					maxpgrid=npt_l[u];
			}

			// One row of fitted coefficients a, b and c per flank slot, for a*z*z + b*z + c.
			double[,] fitCoefs     = new double[8,3];

			double[,] gridcpy      = null;
			double[,,] leftTraces  = null;
			double[,,] rightTraces = null;

			leftTraces              = new double[num,maxpgrid,9];
			rightTraces             = new double[num,maxpgrid,9];
			
			for (int jc=0; jc<num; jc++)
			{
				for (int jd=0; jd<maxpgrid; jd++)
				{
					for (int je=0; je<9; je++)
					{
						leftTraces[jc,jd,je]=0.0;
					}
				}
			}

			for (int jc=0; jc<num; jc++)
			{
				for (int jd=0; jd<maxpgrid; jd++)
				{
					for (int je=0; je<9; je++)
					{
						rightTraces[jc,jd,je]=0.0;
					}
				}
			}

			// ixx advances once per flank. Because k runs -1 then 1, left flanks land in even
			// slots and right flanks in odd slots.
			int ixx   = -1;
			string teethStr  = helix.TeethList;
			// toothno is filled from the tooth list string and read later at index ixx+m_PageNo*4
			// for the tooth labels.
			int numTeeth  = FormCYGParamsDef.GetToothNumberFromList(teethStr);
			for (int u=0;u<numTeeth;u++)
			{
				toothno[u]=FormCYGParamsDef.GetToothNoFromString(teethStr,u);
			}
				
			for (int i=0;i<num;i++)         
			{
				for (int k=-1;k<=1;k=k+2)
				{
					ixx++;

					if (k==1)     //evaluation for right part
					{
						drs=1.0;
						numPoints = npt_r[i];
					}
					else          //evaluation for left part
					{
						drs=-1.0;
						numPoints = npt_l[i];
					}

					// Columns per point: 0 to 2 are the corrected position, 3 to 5 the rebuilt
					// unit normal, 6 the unrolled angle fai in degrees, 7 the axial coordinate,
					// and 8 the deviation as arc length.
					gridcpy = new double[numPoints,9];
					for (int ia=0;ia<numPoints;ia++)
					{
						for (int ib=0;ib<9;ib++)
						{
							gridcpy[ia,ib]=0.0;
						}
					}
					
					// max holds the index of the last accepted row. It starts at -1 and becomes
					// the count after the loop.
					max=-1;
					for (int ii=0;ii<numPoints;ii++)
					{
						if (k==1)  //right
						{
							DrarenoBevelPoint meaP = (DrarenoBevelPoint)((ToothPoints)helix.MeasuredData[i+m_PageNo*4]).RightPoints[ii];
							// Coordinates and half of TipDiam are scaled into millimetres. The
							// measured I, J and K are read but later replaced by a normal computed
							// from the geometry.
							gridbuf[0] = unitFactor*meaP.X;
							gridbuf[1] = unitFactor*meaP.Y;
							gridbuf[2] = unitFactor*meaP.Z;
							gridbuf[3] = meaP.I;
							gridbuf[4] = meaP.J;
							gridbuf[5] = meaP.K;
							gridbuf[6] = unitFactor*meaP.TipDiam/2.0;
							xt = gridbuf[6];
						}
						else
						{
							DrarenoBevelPoint meaP = (DrarenoBevelPoint)((ToothPoints)helix.MeasuredData[i+m_PageNo*4]).LeftPoints[ii];
							gridbuf[0] = unitFactor*meaP.X;
							gridbuf[1] = unitFactor*meaP.Y;
							gridbuf[2] = unitFactor*meaP.Z;
							gridbuf[3] = meaP.I;
							gridbuf[4] = meaP.J;
							gridbuf[5] = meaP.K;
							gridbuf[6] = unitFactor*meaP.TipDiam/2.0;
							xt = gridbuf[6];
						}

						// rsifa is the point's distance from the gear axis. Points on or inside
						// the base radius m are skipped, because the square root and Acos(m/rsifa)
						// below need rsifa > m.
						double rsifa=System.Math.Sqrt(System.Math.Pow(gridbuf[0],2.0)+System.Math.Pow(gridbuf[1],2.0));
						if (rsifa>m)
						{
							max++;
							
							// afa is the tangent length from the base circle to the point. With
							// rsifa 20 and m 18.79 it is about sqrt(400-353.1), roughly 6.85.
							double afa=System.Math.Sqrt(rsifa*rsifa-System.Math.Pow(m,2.0));

							// Acos only returns 0 to 180 degrees, so points with negative y are
							// mirrored to give a polar angle from 0 to 360.
							double thetawi=(System.Math.Acos(gridbuf[0]/rsifa))*RAD2DEG;
							if (gridbuf[1]<0.0)
								thetawi=(360.0-thetawi);

							// thetafi adds the angle of the base-circle tangent point. drs puts it
							// on opposite sides for the two flanks.
							double thetafi=thetawi+drs*(System.Math.Acos(m/rsifa))*RAD2DEG;
								
							// The tangent length, corrected by xt*cos(phi), is turned into an
							// angle at radius m and removed. Points on one ideal involute then
							// share the same theta.
							double theta=(thetafi-drs*(afa-orientmode*xt*System.Math.Cos(phi))/m*RAD2DEG);
								
							// The normal is rebuilt from thetafi and the base helix angle phi. Its
							// sign follows the flank (drs) and orientation, and its axial part
							// also follows the hand.
							gridcpy[max,3]=gridbuf[3]=orientmode*drs*System.Math.Sin(thetafi*DEG2RAD)*System.Math.Cos(phi);
							gridcpy[max,4]=gridbuf[4]=-orientmode*drs*System.Math.Cos(thetafi*DEG2RAD)*System.Math.Cos(phi);
							gridcpy[max,5]=gridbuf[5]=orientmode*drs*direction*System.Math.Sin(phi);
								
							// The point is moved back by xt along the rebuilt normal, and the
							// corrected point is what the row keeps.
							gridcpy[max,0]=gridbuf[0]=gridbuf[0]-xt*gridbuf[3];
							gridcpy[max,1]=gridbuf[1]=gridbuf[1]-xt*gridbuf[4];
							gridcpy[max,2]=gridbuf[2]=gridbuf[2]-xt*gridbuf[5];
	
							// Removing z*tan(phi)/m from the angle undoes the helical twist, so an
							// ideal helix gives the same fai at every axial position.
							double fai=theta-direction*gridbuf[2]*System.Math.Tan(phi)/m*RAD2DEG;
							gridcpy[max,6]=fai;
							gridcpy[max,7]=gridbuf[2];
						}
					}
					// Turns the last index into a count. Fewer than two usable points on any flank
					// ends the whole evaluation.
					max += 1;
					if (max<2)
					{
						return;
					}

					double lfj;
					// Picks the row whose column 1 value is closest to amid as the reference.
					// Because dj starts at 100000, row 0 stays chosen if no row is nearer than
					// that.
					double dj=100000.0;
					int id=0;
					for (int ii2=0;ii2<max;ii2++)
					{
						lfj=System.Math.Abs(gridcpy[ii2,1]-amid);
						if (lfj<dj)
						{
							dj=lfj;
							id=ii2;
						}
					}

					int nij=id;
					
					refPoint[0]=gridcpy[nij,0];
					refPoint[1]=gridcpy[nij,1];
					refPoint[2]=gridcpy[nij,2];
					refPoint[3]=gridcpy[nij,3];
					refPoint[4]=gridcpy[nij,4];
					refPoint[5]=gridcpy[nij,5];
		
					// theta0 is the zero of the deviation axis: every point's unrolled angle is
					// measured from it.
					double theta0=gridcpy[nij,6];

					//angular deviation to arc length on the base cylinder
					double arcScale=-drs*orientmode*m*DEG2RAD;
					for (int ii=0;ii<max;ii++)
					{
						double thetai=gridcpy[ii,6];
						// The difference is wrapped into [-180, 180). For example, thetai 359 and
						// theta0 1 give 178, which stays 178 after adding 360 mod 360, and then -2
						// after subtracting 180.
						double dAng=((thetai-theta0+180.0)%360.0+360.0)%360.0-180.0;
						gridcpy[ii,7]=gridcpy[ii,2];
						gridcpy[ii,8]=dAng*arcScale;
					}

					// Sums for the least-squares normal equations. Only points whose axial
					// position lies in [ai, bi] contribute, and nest counts them.
					double pgsum=0.0;
					double px1sum=0.0;
					double px2sum=0.0;
					double px3sum=0.0;
					double px4sum=0.0;
					double py1sum=0.0;
					double pxysum=0.0;
					double px2ysum=0.0;
					int nest=0;

					if (strCrownEval=="N")
					{
						//linear fit of the helix trace
						for (int ia=0;ia<max;ia++)
						{
							double xv=gridcpy[ia,7];
							double yv=gridcpy[ia,8];
							if ((xv>=ai)&&(xv<=bi))
							{
								nest++;
								pgsum+=1.0;
								px1sum+=xv;
								py1sum+=yv;
								px2sum+=xv*xv;
								pxysum+=xv*yv;
							}
						}

						// Straight-line least squares. If every point has nearly the same z, the
						// determinant falls below dirat and the slope is 0, leaving the mean
						// deviation as the intercept. One point gives a constant line, and no
						// point ends the evaluation.
						if (nest>=2)
						{
							double detd=pgsum*px2sum-px1sum*px1sum;
							double slope;
							if (System.Math.Abs(detd)>dirat)
								slope=(pgsum*pxysum-px1sum*py1sum)/detd;
							else
								slope=0.0;
							par1[0]=0.0;
							par1[1]=slope;
							par1[2]=(py1sum-slope*px1sum)/pgsum;
						}
						else if (nest==1)
						{
							par1[0]=0.0;
							par1[1]=0.0;
							par1[2]=py1sum;
						}
						else
						{
							return;
						}
					}
					else
					{
						//quadratic fit of the helix trace
						for (int ia=0;ia<max;ia++)
						{
							double xv=gridcpy[ia,7];
							double yv=gridcpy[ia,8];
							if ((xv>=ai)&&(xv<=bi))
							{
								nest++;
								pgsum+=1.0;
								px1sum+=xv;
								px2sum+=xv*xv;
								px3sum+=xv*xv*xv;
								px4sum+=xv*xv*xv*xv;
								py1sum+=yv;
								pxysum+=xv*yv;
								px2ysum+=xv*xv*yv;
							}
						}

						// A parabola needs at least three in-range points. The 3x3 normal
						// equations are solved by Cramer's rule into a, b and c. A near-zero
						// determinant gives an all-zero curve, and fewer points end the
						// evaluation.
						if (nest>=3)
						{
							double detd=px4sum*px2sum*pgsum+
								px3sum*px1sum*px2sum+
								px2sum*px3sum*px1sum-System.Math.Pow(px2sum,3.0)-
								System.Math.Pow(px1sum,2.0)*px4sum-pgsum*System.Math.Pow(px3sum,2.0);
							cramerNum[0]=px2ysum*px2sum*pgsum+
								px3sum*px1sum*py1sum+
								px2sum*pxysum*px1sum-py1sum*System.Math.Pow(px2sum,2.0)-
								System.Math.Pow(px1sum,2.0)*px2ysum-pgsum*pxysum*px3sum;
							cramerNum[1]=px4sum*pxysum*pgsum+
								px2ysum*px1sum*px2sum+
								px2sum*px3sum*py1sum-px2sum*pxysum*px2sum-
								py1sum*px1sum*px4sum-pgsum*px3sum*px2ysum;
							cramerNum[2]=px4sum*px2sum*py1sum+
								px3sum*pxysum*px2sum+
								px2ysum*px3sum*px1sum-System.Math.Pow(px2sum,2.0)*px2ysum-
								px1sum*pxysum*px4sum-py1sum*System.Math.Pow(px3sum,2.0);

							if (System.Math.Abs(detd)>dirat)
							{
								par1[0]=cramerNum[0]/detd;
								par1[1]=cramerNum[1]/detd;
								par1[2]=cramerNum[2]/detd;
							}
							else
							{
								par1[0]=0.0;
								par1[1]=0.0;
								par1[2]=0.0;
							}
						}
						else
						{
							par1[0]=0.0;
							par1[1]=0.0;
							par1[2]=0.0;
							return;
						}
					}

					//nominal crown parabola
					if (strCrownEval=="Y")
					{
						// The nominal crown parabola is zero at ai and bi and equals amcrwn at
						// mid-range. For example, ai 0, bi 20 and amcrwn 0.01 give coefficients
						// -0.0001, 0.002 and 0.
						par3[0]=-4.0*amcrwn/System.Math.Pow(ai-bi,2.0);
						par3[1]=-par3[0]*(ai+bi);
						par3[2]=par3[0]*System.Math.Pow((ai+bi)/2.0,2.0)+amcrwn;
					}
					else
					{
						par3[0]=0.0;
						par3[1]=0.0;
						par3[2]=0.0;
					}

					//helix dev eval
					double maxyl=-1e+10;
					double minyl=1e+10;
					double maxylf=-1e+10;
					double minylf=1e+10;
					int ss=-1;
					int sq=-1;
					for (int j=0;j<max;j++)
					{
						gridbuf[0]=gridcpy[j,7];
						gridbuf[1]=gridcpy[j,8];
						// Maxima and minima are both collected only inside [ai,bi].
						if ((gridbuf[0]>=ai)&&(gridbuf[0]<=bi))
						{
							double dyc=gridbuf[1]-((par3[0]*gridbuf[0]+par3[1])*gridbuf[0]+par3[2]);
							if (dyc>maxyl)
								maxyl=dyc;
							double dyf=gridbuf[1]-((par1[0]*gridbuf[0]+par1[1])*gridbuf[0]+par1[2]);
							if (dyf>maxylf)
								maxylf=dyf;
							ss=j;
						}
						if ((gridbuf[0]>=ai)&&(gridbuf[0]<=bi))
						{
							double dyc=gridbuf[1]-((par3[0]*gridbuf[0]+par3[1])*gridbuf[0]+par3[2]);
							if (dyc<minyl)
								minyl=dyc;
							double dyf=gridbuf[1]-((par1[0]*gridbuf[0]+par1[1])*gridbuf[0]+par1[2]);
							if (dyf<minylf)
								minylf=dyf;
							sq=j;
						}
					}

					double totaldev,formdev;
					if (ss*sq>=0)
					{
						totaldev=(maxyl-minyl)*devScale;
						formdev=(maxylf-minylf)*devScale;
					}
					else
					{
						totaldev=0.0;
						formdev=0.0;
					}

					//helix slope deviation
					double hsgn=-drs*direction*orientmode;
					double dxj1=(par1[0]*ai+par1[1])*ai+par1[2];
					double dxj2=(par1[0]*bi+par1[1])*bi+par1[2];
					double slopedev=hsgn*(dxj2-dxj1)*devScale;

					// The crown is the fitted curve's height at mid-range above the chord between
					// its ends. crownPos is the vertex when the slope changes sign inside the
					// range, and otherwise the higher end. For example, a=-0.0001, b=0.002, c=0
					// over 0 to 20 gives a crown of 0.01 mm at position 10.
					if (strCrownEval=="Y")
					{
						dxj1=(par1[0]*ai+par1[1])*ai+par1[2];
						dxj2=(par1[0]*bi+par1[1])*bi+par1[2];
						double dmid=0.5*(dxj1+dxj2);
						double xmid=0.5*(ai+bi);
						crown=(par1[0]*xmid+par1[1])*xmid+par1[2]-dmid;
						crown=devScale*crown;
						double s1=2.0*par1[0]*ai+par1[1];
						double s2=2.0*par1[0]*bi+par1[1];
						if (s1*s2<0.0)
							crownPos=-0.5*par1[1]/par1[0];
						else if (dxj2>=dxj1)
							crownPos=bi;
						else
							crownPos=ai;
						crownPos *= unitFactor;
					}

					//shift the trace to zero at the start of the evaluation range
					double offset=(par1[0]*ai+par1[1])*ai+par1[2];
					for (int j=0;j<max;j++)
					{
						gridcpy[j,8] -= offset;
					}
					// The intercept is shifted with the trace, so the coefficients stored in
					// fitCoefs draw a curve that also starts at zero at ai.
					par1[2] -= offset;
					for (int c=0;c<3;c++)
					{
						fitCoefs[ixx,c]=par1[c];
					}

					//helix form error relative to the highest point
					double rangeMid=0.5*(ai+bi);
					double rangeLen=bi-ai;
					double topdev=-1e+09;
					double slopeerr=0.0;
					double maxslope=0.0;
					for (int j=0;j<max;j++)
					{
						gridbuf[0]=gridcpy[j,7];
						gridbuf[1]=gridcpy[j,8];
						if ((gridbuf[0]>=ai)&&(gridbuf[0]<=bi))
						{
							topdev=System.Math.Max(gridbuf[1],topdev);
						}
					}
					for (int j=0;j<max;j++)
					{
						gridbuf[0]=gridcpy[j,7];
						gridbuf[1]=gridcpy[j,8];
						if ((gridbuf[0]>=ai)&&(gridbuf[0]<=bi))
						{
							double dv=topdev-gridbuf[1];
							if (gridbuf[0]>=rangeMid)
							{
								if (System.Math.Abs(gridbuf[0]-ai)>1e-10)
									slopeerr=rangeLen*dv/(gridbuf[0]-ai);
							}
							else if (System.Math.Abs(bi-gridbuf[0])>1e-10)
							{
								slopeerr=dv*rangeLen/(bi-gridbuf[0]);
							}
						}
						// slopeerr keeps its previous value for points outside the range, and
						// maxslope never falls below zero.
						maxslope=System.Math.Max(slopeerr,maxslope);
					}
					double vpsi=maxslope*devScale;

					// The shifted trace is kept per tooth and flank, and ptn_r or ptn_l records
					// its length for the drawing pass.
					for (int j=0;j<max;j++)
					{
						for (int c=0;c<9;c++)
						{
							if (k==1)
								rightTraces[i,j,c]=gridcpy[j,c];
							else
								leftTraces[i,j,c]=gridcpy[j,c];
						}
					}
					if (k==1)
						ptn_r[i]=max;
					else if (k==-1)
						ptn_l[i]=max;

					fHBdev[ixx]=slopedev;
					FBdev[ixx]=totaldev;
					ffBdev[ixx]=formdev;
					vpsidev[ixx]=vpsi;
					crowndev[ixx]=crown;
					crownloc[ixx]=crownPos;
				}
			}

			// Tolerances are passed by ref in "T" mode, so GearQual can replace svbr, tlr, tlra
			// and soq before they are printed and compared in the table. This happens only for a
			// valid required grade.
			double tlfnow=0.0;
			int qgrade=qlevel;

			if (qlevel>=0)
			{
				GearQual(qstd, "T", "fHB", ref qgrade, ref svbr, tlfnow, dMod, dhangle, diameter_0,
					faceWidth, toothnum, Lunit);

				GearQual(qstd, "T", "FB", ref qgrade, ref tlr, tlfnow, dMod, dhangle, diameter_0, 
					faceWidth, toothnum, Lunit);

				GearQual(qstd, "T", "ffB", ref qgrade, ref tlra, tlfnow, dMod, dhangle, diameter_0,
					faceWidth, toothnum, Lunit);

				GearQual(qstd, "T", "Vpsi", ref qgrade, ref soq, tlfnow, dMod, dhangle, diameter_0,
					faceWidth, toothnum, Lunit);
			}

			double maxfHB_r=0.0;
			double maxfHB_l=0.0;
			double maxFB_r=0.0;
			double maxFB_l=0.0;
			double maxffB_r=0.0;
			double maxffB_l=0.0;
			double maxVpsi_r=0.0;
			double maxVpsi_l=0.0;
			// Page maxima: even slots are left flanks and odd slots right flanks. Slope deviations
			// are compared by absolute value because they carry a sign.
			for (ixx=0;ixx<m_numHelixsInPage;ixx++)
			{
				maxfHB_l=System.Math.Max(maxfHB_l,System.Math.Abs(fHBdev[2*ixx]));
				maxfHB_r=System.Math.Max(maxfHB_r,System.Math.Abs(fHBdev[2*ixx+1]));
				maxFB_l=System.Math.Max(maxFB_l,FBdev[2*ixx]);
				maxFB_r=System.Math.Max(maxFB_r,FBdev[2*ixx+1]);
				maxffB_l=System.Math.Max(maxffB_l,ffBdev[2*ixx]);
				maxffB_r=System.Math.Max(maxffB_r,ffBdev[2*ixx+1]);
				maxVpsi_l=System.Math.Max(maxVpsi_l,vpsidev[2*ixx]);
				maxVpsi_r=System.Math.Max(maxVpsi_r,vpsidev[2*ixx+1]);
			}

			// Achieved grades start at -2 and are set by GearQual in "Q" mode from each maximum.
			// tolDummy only receives its tolerance output.
			double tolDummy=0.0;
			int qfHB_r=-2;
			int qfHB_l=-2;
			int qFB_r=-2;
			int qFB_l=-2;
			int qffB_r=-2;
			int qffB_l=-2;
			int qVpsi_r=-2;
			int qVpsi_l=-2;
			GearQual(qstd, "Q", "fHB", ref qfHB_r, ref tolDummy, maxfHB_r, dMod, dhangle, diameter_0, faceWidth, toothnum, Lunit);
			GearQual(qstd, "Q", "fHB", ref qfHB_l, ref tolDummy, maxfHB_l, dMod, dhangle, diameter_0, faceWidth, toothnum, Lunit);
			GearQual(qstd, "Q", "FB", ref qFB_r, ref tolDummy, maxFB_r, dMod, dhangle, diameter_0, faceWidth, toothnum, Lunit);
			GearQual(qstd, "Q", "FB", ref qFB_l, ref tolDummy, maxFB_l, dMod, dhangle, diameter_0, faceWidth, toothnum, Lunit);
			GearQual(qstd, "Q", "ffB", ref qffB_r, ref tolDummy, maxffB_r, dMod, dhangle, diameter_0, faceWidth, toothnum, Lunit);
			GearQual(qstd, "Q", "ffB", ref qffB_l, ref tolDummy, maxffB_l, dMod, dhangle, diameter_0, faceWidth, toothnum, Lunit);
			GearQual(qstd, "Q", "Vpsi", ref qVpsi_r, ref tolDummy, maxVpsi_r, dMod, dhangle, diameter_0, faceWidth, toothnum, Lunit);
			GearQual(qstd, "Q", "Vpsi", ref qVpsi_l, ref tolDummy, maxVpsi_l, dMod, dhangle, diameter_0, faceWidth, toothnum, Lunit);

			//Now produce the measure report

			string str,str2,str3,strLoc,cmd;

			// The layout frame and margins are sent only when helix is measured and profile is
			// not. textnum is 0 for zh-CN and 1 otherwise, which selects the Chinese or English
			// layout file.
			if (!fm.mesCylGear.measFeatures.featProfile.MeasureNow && 
				fm.mesCylGear.measFeatures.featHelix.MeasureNow)
			{
				string strz;
				textnum=1;
				if (fm.culture=="zh-CN")
				{
					textnum=0;
				}
				else 
				{
					textnum=1;
				}

				string backfilename = "";
				switch (textnum)
				{
					case 0:				 
						backfilename +="GearProfileHelixLayout_zh.xml";
						break;
					case 1:
						backfilename +="GearProfileHelixLayout_en.xml";
						break;
					case 2:
						backfilename +="GearProfileHelixLayout_fr.xml";
						break;
					case 3:
						backfilename +="GearProfileHelixLayout_de.xml";
						break;
					case 4:
						backfilename +="GearProfileHelixLayout_it.xml";
						break;
					case 5:
						backfilename +="GearProfileHelixLayout_es.xml";
						break;
					default:
						break;				
				}

				strz="LoadFrame  ";
				strz+=backfilename;
				WriteToPlotterServer(strz);

				strz="SetMargins 0, 17, 15, 20, 20";
				WriteToPlotterServer(strz);
			}

			// graList is cleared and refilled for each curve before being handed to DrawCurve.
			ArrayList graList = new ArrayList();

			// One plot position per flank slot, in ixx order, plus a ninth entry for the extra
			// pass over the range marks and scales. boxlineLoc2 is paired with it entry by entry
			// in SetPScale.
			double[] boxlineLoc = new double[]{18.4,
														101.48,
														17.4,
														102.48,
														16.4,
														103.48,
														15.4,
														104.48,
														88.92};
				
			double[] boxlineLoc2 = new double[]{87.5,
				12.5,
				62.5,
				37.5,
				37.5,
				62.5,
				12.5,
				87.5,
				50.0};

			ixx=-1;
			// For each flank, the fitted curve and the measured trace are drawn in the same plot
			// box. The x values are multiplied by k, so left-flank deviations are mirrored.
			for (int i=0;i<num;i++)
			{
				for (int k=-1;k<=1;k=k+2)
				{
					ixx++;
					if (k==-1)
					{
						numPoints=ptn_l[i];
						gridcpy=new double[numPoints,9];
						for (int j=0;j<numPoints;j++)
						{
							for (int p=0;p<9;p++)
							{
								gridcpy[j,p]=leftTraces[i,j,p];
							}
						}
					}
					if (k==1)
					{
						numPoints=ptn_r[i];
						gridcpy=new double[numPoints,9];
						for (int j=0;j<numPoints;j++)
						{
							for (int q=0;q<9;q++)
							{
								gridcpy[j,q]=rightTraces[i,j,q];
							}
						}
					}

					str=System.String.Format("{0:F2}",boxlineLoc[ixx]);

					// Twenty samples with a step of (bi-ai)/19 put the first sample on ai and the
					// last on bi.
					double sampleStep=(bi-ai)/19.0;
					uint fillnum=20;
					graList.Clear();
					for (int j=0;j<(int)(fillnum);j++)
					{
						LPoint point1 = new LPoint();
						double y1=ai+j*sampleStep;
						point1.x=k*((fitCoefs[ixx,0]*y1+fitCoefs[ixx,1])*y1+fitCoefs[ixx,2]);
						point1.y=y1;
						point1.p=0.0;
						point1.d=0.0;
						point1.cls=0;
						point1.pta=0;
						point1.dva=0;

						graList.Add(point1);
					}

					plotServer.DrawCurve(CurveStyle.CS_SOLID_LINES,"PLOFLD2",Convert.ToSingle(str),
						0.0f,"Name2",(CurveColors)(512),graList);

					str=String.Format("{0:F2}",boxlineLoc[ixx]);

					fillnum=(uint)numPoints;
					graList.Clear();

					for (int gind=0;gind<(int)(fillnum);gind++)
					{
						LPoint gpoint = new LPoint();
						gpoint.x=k*gridcpy[gind,8];
						gpoint.y=gridcpy[gind,7];
						gpoint.p=0.0;
						gpoint.d=0.0;
						gpoint.cls=0;
						gpoint.pta=0;
						gpoint.dva=0;
						graList.Add(gpoint);
					}
					plotServer.DrawCurve(CurveStyle.CS_SOLID_LINES,"PLOFLD2",
						Convert.ToSingle(str),0.0f,"Name1",(CurveColors)(312),graList);
				}
			}		

			// Fallback magnifications. A range of 20 gives mrng 2.5. hscale and vscale are 10
			// divided by each magnification.
			if (mdev<=0.1)
				mdev=100.0;
			if (mrng<=0.1)
				mrng=50.0/System.Math.Abs(bi-ai);

			double hscale=10.0/mdev;
			double vscale=10.0/mrng;

			//tooth numbers
			for (ixx=0;ixx<num;ixx++)
			{
				// Each tooth number is written twice in column 6, at rows 5-ixx and 7+ixx.
				strLoc=String.Format("{0}",toothno[ixx+m_PageNo*4]);
				str=String.Format("{0}",5-ixx);
				cmd="AddString \"T5\",\""+strLoc+"\", 6, "+str;
				WriteToPlotterServer(cmd);
				str=String.Format("{0}",7+ixx);
				cmd="AddString \"T5\",\""+strLoc+"\", 6, "+str;
				WriteToPlotterServer(cmd);
			}

			//marks at start and end of the evaluation range
			double[,] startMark = new double[2,2];
			double[,] endMark   = new double[2,2];
			startMark[0,0]=-2.0/mdev;
			startMark[0,1]=ai;
			startMark[1,0]=2.0/mdev;
			startMark[1,1]=ai;
			endMark[0,0]=-2.0/mdev;
			endMark[0,1]=bi;
			endMark[1,0]=2.0/mdev;
			endMark[1,1]=bi;

			for (ixx=0;ixx<2*num+1;ixx++)
			{
				if (ixx==2*num)
					str=String.Format("{0:F2}",boxlineLoc[8]);
				else
					str=String.Format("{0:F2}",boxlineLoc[ixx]);

				for (int side=0;side<2;side++)
				{
					uint fillnum=2;
					graList.Clear();
					for (int j=0;j<(int)(fillnum);j++)
					{
						LPoint mpoint = new LPoint();
						if (side==0)
						{
							mpoint.x=startMark[j,0];
							mpoint.y=startMark[j,1];
						}
						else
						{
							mpoint.x=endMark[j,0];
							mpoint.y=endMark[j,1];
						}
						mpoint.p=0.0;
						mpoint.d=0.0;
						mpoint.cls=0;
						mpoint.pta=0;
						mpoint.dva=0;
						graList.Add(mpoint);
					}
					if (side==0)
					{
						plotServer.DrawCurve(CurveStyle.CS_SOLID_LINES,"PLOFLD2",Convert.ToSingle(str),
							0.0f,"Name3",(CurveColors)(312),graList);
					}
					else if (side==1)
					{
						plotServer.DrawCurve(CurveStyle.CS_SOLID_LINES,"PLOFLD2",Convert.ToSingle(str),
							0.0f,"Name4",(CurveColors)(312),graList);
					}
				}
			}

			cmd="SetUnifyScale  \"PLOFLD2\", 1, 1, 0";
			WriteToPlotterServer(cmd);

			// Every box gets its horizontal scale, with the boxlineLoc2 entry, and its vertical
			// scale, over 2*num+1 positions.
			for (ixx=0;ixx<2*num+1;ixx++)
			{
				strLoc=String.Format("{0:F2}",boxlineLoc[ixx]);
				str=String.Format("{0:F2}",hscale);
				str2=String.Format("{0:F2}",vscale);
				str3=String.Format("{0:F2}",boxlineLoc2[ixx]);
				cmd="SetPScale \"PLOFLD2\","+strLoc+", 0, 0,"+str+","+str3+", 0";
				WriteToPlotterServer(cmd);
				cmd="SetPScale \"PLOFLD2\","+strLoc+", 0, 1,"+str2+", -1, 0";
				WriteToPlotterServer(cmd);
			}

			//scale bars
			if (Lunit==1)
			{
				str=String.Format("{0}",(int)(hscale*1000.0));
				str2=String.Format("{0:F2}",vscale);
			}
			else
			{
				str=String.Format("{0}",(int)(hscale*1000.0/2.54+0.5));
				str2=String.Format("{0:F2}",vscale/25.4);
			}
			cmd="DrawString \"T5\\HA\", \""+str+"\", 5, 3.5, 0, 0, 0, \"AR\", 2.5, \"Black\", 131074, 0";
			WriteToPlotterServer(cmd);
			cmd="DrawString \"T5\\VA\", \""+str2+"\", 5, 1, 0, 0, 0, \"AR\", 2.5, \"Black\", 131074, 0";
			WriteToPlotterServer(cmd);

			// The magnifications are printed as ratios, for example 100:1 and 2.5:1.
			str=String.Format("{0}",(int)mdev);
			str2=String.Format("{0:F1}",mrng);
			cmd="DrawString \"T5\\HA\", \""+str+":1\", 5, 12, 0, 0, 0, \"AR\", 2.5, \"Black\", 131074, 0";
			WriteToPlotterServer(cmd);
			cmd="DrawString \"T5\\VA\", \""+str2+":1\", 5, -5, 0, 0, 0, \"AR\", 2.5, \"Black\", 131074, 0";
			WriteToPlotterServer(cmd);

			if (Lunit==1)
			{
				cmd="DrawString \"T5\\HA\", \"@@00B5m\", 3, 6.5, 0, 0, 0, \"AR\", 2.5, \"Black\", 130";
				WriteToPlotterServer(cmd);
				cmd="DrawString \"T5\\VA\", \"mm\", 5, 4, 0, 0, 0, \"AR\", 2.5, \"Black\", 131074, 0";
				WriteToPlotterServer(cmd);
			}
			else
			{
				cmd="DrawString \"T5\\HA\", \"10-4 in\", 1.5, 6.5, 0, 0, 0, \"AR\", 2.5, \"Black\", 130";
				WriteToPlotterServer(cmd);
				cmd="DrawString \"T5\\VA\", \"in\", 5, 4, 0, 0, 0, \"AR\", 2.5, \"Black\", 131074, 0";
				WriteToPlotterServer(cmd);
			}

			cmd="DrawLine  \"T5\", \"P1\", 2, 25, 12, 25";
			WriteToPlotterServer(cmd);
			cmd="DrawLine  \"T5\", \"P1\", 2, 24, 2, 26";
			WriteToPlotterServer(cmd);
			cmd="DrawLine  \"T5\", \"P1\", 12, 24, 12, 26";
			WriteToPlotterServer(cmd);
			cmd="DrawLine  \"T5\", \"P1\", 11, 45, 11, 55";
			WriteToPlotterServer(cmd);
			cmd="DrawLine  \"T5\", \"P1\", 10, 45, 12, 45";
			WriteToPlotterServer(cmd);
			cmd="DrawLine  \"T5\", \"P1\", 10, 55, 12, 55";
			WriteToPlotterServer(cmd);

			//result table
			int[] rowIdx = new int[]{8, 14, 6, 16, 4, 18, 2, 20};
			for (ixx=0;ixx<2*num;ixx++)
			{
				str2=String.Format("{0}",rowIdx[ixx]);
				str3=String.Format("{0}",rowIdx[ixx]+1);

				str=String.Format("{0:F1}",fHBdev[ixx]);
				cmd="AddString  \"T6\", \""+str+"\", 1,"+str2;
				WriteToPlotterServer(cmd);
				if ((svbr>0.01)&&(System.Math.Abs(fHBdev[ixx])>svbr))
				{
					cmd="AddString  \"T6\", \"@@25C4\", 1,"+str3;
					WriteToPlotterServer(cmd);
				}

				str=String.Format("{0:F1}",FBdev[ixx]);
				cmd="AddString  \"T6\", \""+str+"\", 2,"+str2;
				WriteToPlotterServer(cmd);
				if ((tlr>0.01)&&(FBdev[ixx]>tlr))
				{
					cmd="AddString  \"T6\", \"@@25C4\", 2,"+str3;
					WriteToPlotterServer(cmd);
				}

				str=String.Format("{0:F1}",ffBdev[ixx]);
				cmd="AddString  \"T6\", \""+str+"\", 3,"+str2;
				WriteToPlotterServer(cmd);
				if ((tlra>0.01)&&(ffBdev[ixx]>tlra))
				{
					cmd="AddString  \"T6\", \"@@25C4\", 3,"+str3;
					WriteToPlotterServer(cmd);
				}

				if (strCrownEval=="Y")
				{
					str=String.Format("{0:F1}",crowndev[ixx]);
					cmd="AddString  \"T6\", \""+str+"\", 4,"+str2;
					WriteToPlotterServer(cmd);
					if ((crowndev[ixx]>ucrwn*tolScale)||(crowndev[ixx]<lcrwn*tolScale))
					{
						cmd="AddString  \"T6\", \"@@25C4\", 4,"+str3;
						WriteToPlotterServer(cmd);
					}
				}

				if (qstd==0)
				{
					str=String.Format("{0:F1}",vpsidev[ixx]);
					cmd="AddString  \"T6\", \""+str+"\", 5,"+str2;
					WriteToPlotterServer(cmd);
					if ((soq>0.01)&&(vpsidev[ixx]>soq))
					{
						cmd="AddString  \"T6\", \"@@25C4\", 5,"+str3;
						WriteToPlotterServer(cmd);
					}
				}
			}

			// Crown limits are shown in the same unit as the crown values. Limits above 100 are
			// printed without a fixed number of decimals, others with one decimal.
			double crownScale;
			if (Lunit==0)
				crownScale=10000.0;
			else
				crownScale=1000.0;

			//tolerances
			if (svbr>0.01)
			{
				str=String.Format("{0:F1}",svbr);
				cmd="AddString  \"T6\", \""+str+"\", 1, 11";
				WriteToPlotterServer(cmd);
			}
			if (tlr>0.01)
			{
				str=String.Format("{0:F1}",tlr);
				cmd="AddString  \"T6\", \""+str+"\", 2, 11";
				WriteToPlotterServer(cmd);
			}
			if (tlra>0.01)
			{
				str=String.Format("{0:F1}",tlra);
				cmd="AddString  \"T6\", \""+str+"\", 3, 11";
				WriteToPlotterServer(cmd);
			}
			if ((strCrownEval=="Y")&&(ucrwn*crownScale>0.01))
			{
				if ((ucrwn*crownScale>100.0)||(lcrwn*crownScale>100.0))
					str=String.Format("{0}/{1}",ucrwn*crownScale,lcrwn*crownScale);
				else
					str=String.Format("{0:F1}/{1:F1}",ucrwn*crownScale,lcrwn*crownScale);
				cmd="AddString  \"T6\", \""+str+"\", 4, 11";
				WriteToPlotterServer(cmd);
			}
			if (soq>0.01)
			{
				str=String.Format("{0:F1}",soq);
				cmd="AddString  \"T6\", \""+str+"\", 5, 11";
				WriteToPlotterServer(cmd);
			}

			//quality classes: left flank in row 10, right flank in row 22
			int[] qclass = new int[]{qfHB_l, qFB_l, qffB_l, qVpsi_l, qfHB_r, qFB_r, qffB_r, qVpsi_r};
			int[] qcol   = new int[]{1, 2, 3, 5, 1, 2, 3, 5};
			int[] qrow   = new int[]{10, 10, 10, 10, 22, 22, 22, 22};
			for (int q=0;q<8;q++)
			{
				if (qclass[q]>=0)
					str=String.Format("{0}",qclass[q]);
				else if (qclass[q]==-1)
					str="XX";
				else
					continue;
				cmd="AddString  \"T6\", \""+str+"\", "+qcol[q]+", "+qrow[q];
				WriteToPlotterServer(cmd);
			}

			//quality standard
			if (qstd==0)
			{
				cmd="AddString  \"T6\", \"A\", 5, 12";
				WriteToPlotterServer(cmd);
			}
			else if (qstd==1)
			{
				cmd="AddString  \"T6\", \"D\", 1, 12";
				WriteToPlotterServer(cmd);
				cmd="AddString  \"T6\", \"D\", 2, 12";
				WriteToPlotterServer(cmd);
				cmd="AddString  \"T6\", \"D\", 3, 12";
				WriteToPlotterServer(cmd);
			}
			else if (qstd==2)
			{
				cmd="AddString  \"T6\", \"I\", 1, 12";
				WriteToPlotterServer(cmd);
				cmd="AddString  \"T6\", \"I\", 2, 12";
				WriteToPlotterServer(cmd);
				cmd="AddString  \"T6\", \"I\", 3, 12";
				WriteToPlotterServer(cmd);
			}
			else if (qstd==3)
			{
				cmd="AddString  \"T6\", \"J\", 1, 12";
				WriteToPlotterServer(cmd);
				cmd="AddString  \"T6\", \"J\", 2, 12";
				WriteToPlotterServer(cmd);
				cmd="AddString  \"T6\", \"J\", 3, 12";
				WriteToPlotterServer(cmd);
			}

			//required quality grade
			if (qlevel>=0)
			{
				str=String.Format("{0}",qlevel);
				if (qstd==0)
				{
					cmd="AddString  \"T6\", \""+str+"\", 5, 13";
					WriteToPlotterServer(cmd);
				}
				else if ((qstd==1)||(qstd==2)||(qstd==3))
				{
					cmd="AddString  \"T6\", \""+str+"\", 1, 13";
					WriteToPlotterServer(cmd);
					cmd="AddString  \"T6\", \""+str+"\", 2, 13";
					WriteToPlotterServer(cmd);
					cmd="AddString  \"T6\", \""+str+"\", 3, 13";
					WriteToPlotterServer(cmd);
				}
			}

			// Ends the command sequence for this page.
			cmd="Sync 2";
			WriteToPlotterServer(cmd);
		}
		#endregion
	}
}
