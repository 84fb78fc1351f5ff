/*
 * Drives an external plot server process to build spiral bevel gear inspection report pages:
 * topography pages with flank deviation grids, and pitch and runout pages with bar charts and
 * tolerance tables. A BevelReportServer holds one BevelPlotServer. The path-taking constructor or
 * Initialize points that server at Plosrv.exe in a given folder and connects, and the same folder
 * is later combined with the layout XML file names when each page is loaded. Each report call
 * loads a layout frame, sets margins, fills the shared title table T1 through FillTittle,
 * increments PageNumber, and then issues draw and table-cell calls into fields and tables
 * addressed by name. The remaining public methods pass page management and focus requests straight
 * through to the plot server.
 */
namespace RalraNor.Gear.SpiralBevelGear.Plot
{
    using System;
    using System.Collections;
    using RalraNor.Gear.SpiralBevelGear.Lib;

    /// <summary>
    /// The class BevelReportServer for printing spiral bevel gear engineering
    /// reports by the communication with the plotter server routine 
    /// "Plosrv.exe".
    /// </summary>
    public class BevelReportServer
    {
        /// <summary>
        /// Count of report pages this object has started. Each generated report page adds one.
        /// Initialize, the path constructor and DeleteAllPages set it to 0, and DeletePage leaves
        /// it unchanged.
        /// </summary>
        public int PageNumber;// The current page number;
        /// <summary>
        /// Created by both constructors, so it is set once construction finishes; every drawing and
        /// table call in this class goes through it.
        /// </summary>
        public BevelPlotServer plotServer;//The class for managing the communication with plotter server routine;
        /// <summary>
        /// Folder holding Plosrv.exe and the layout XML files. The report methods combine it with
        /// the layout file names, so it has to be set through the path constructor or Initialize
        /// before any report is created.
        /// </summary>
        public string pathPlotServer;// The program path where plotterServer routine in;

        /// <summary>
        /// Constructor of BevelReportServer
        /// </summary>
        public BevelReportServer()
        {
            // Only creates the server wrapper. No file name is set, no connection is made and
            // pathPlotServer stays null, so Initialize has to run before any report or page call.
            this.plotServer=new BevelPlotServer();
        }

        /// <summary>
        /// Constructor of BevelReportServer
        /// </summary>
        public BevelReportServer(string pathPlotServer)
        {
            this.pathPlotServer=pathPlotServer;
            this.plotServer=new BevelPlotServer();
            // The executable is looked for directly inside the given folder, under the fixed name
            // Plosrv.exe.
            this.plotServer.ServerFileName=System.IO.Path.Combine(pathPlotServer,"Plosrv.exe");
            // ConnectServer runs after ServerFileName is assigned, the same order that initialize
            // uses.
            plotServer.ConnectServer();
            // Page counting starts over with each connection made here.
            PageNumber=0;
        }

        /// <summary>
        /// Write string inString to the server program.
        /// </summary>
        public void WriteToPlotterServer(string inString)
        {
            // Sends the text unchanged to the plot server; no formatting is applied and PageNumber
            // is not touched.
            plotServer.WriteToPlotterServer(inString);
        }

       
        /// <summary>
        /// Initialize the BevelReports class.
        /// </summary>
        public void Initialize(string pathPlotServer)
        {
            // Public entry that delegates to initialize. It is the way to give an object built
            // with the parameterless constructor its folder and connection.
            this.initialize(pathPlotServer);
        }
        /// <summary>
        /// Same steps as the path constructor, but it reuses the existing plotServer object: store
        /// the folder, set the executable path, connect, and reset PageNumber to 0.
        /// </summary>
        private void initialize(string pathPlotServer)
        {
            this.pathPlotServer=pathPlotServer;
            this.plotServer.ServerFileName=System.IO.Path.Combine(pathPlotServer,"Plosrv.exe");
            plotServer.ConnectServer();
            PageNumber=0;

        }

        /// <summary>
        /// Close the server.
        /// </summary>
        /// <returns> Return true if successful.</returns>
        public bool CloseServer()
        {
            // Returns whatever closeServer reports, which is true on every path that returns.
            return this.closeServer();
        }
        /// <summary>
        /// Asks the plot server to close and then returns true unconditionally. The bool does not
        /// reflect how the close went; a caller only sees a problem if plotServer.CloseServer
        /// throws.
        /// </summary>
        private bool closeServer()
        {
            this.plotServer.CloseServer();
            return true;
        }


        /// <summary>
        /// Fills the title table T1, used by both the topography and pitch layouts, with gear data
        /// and the report header fields. The last two AddString arguments place each value in T1:
        /// gear data uses positions whose second number is 3 or 6, and the informationPlot texts
        /// use 9. Multi-part values such as tooth thickness and cone data are joined with commas,
        /// and each part is rounded by the 0.### format, so 12.34567 shows as 12.346 and 5.0 as 5.
        /// </summary>
        private void FillTittle(BevelGear bevelgearSpiral,PlotInformation informationPlot)
        {
            this.plotServer.AddString("T1",bevelgearSpiral.BasicParams.Orientation.ToString(),1,3);
            this.plotServer.AddString("T1",bevelgearSpiral.BasicParams.ToothNum.ToString(),2,3);
            this.plotServer.AddString("T1",bevelgearSpiral.BasicParams.NormModule.ToString(),3,3);
            this.plotServer.AddString("T1",bevelgearSpiral.BasicParams.MeanSpiralAngle.ToString(),4,3);
            this.plotServer.AddString("T1",String.Format("{0:0.###},{1:0.###},{2:0.###},{3:0.###},{4:0.###}",
                bevelgearSpiral.BasicParams.ToothThickness.DistToApex,
                bevelgearSpiral.BasicParams.ToothThickness.ChordalThick,
                bevelgearSpiral.BasicParams.ToothThickness.CircularThick,
                bevelgearSpiral.BasicParams.ToothThickness.RadCircularThick,
                bevelgearSpiral.BasicParams.ToothThickness.ZCoordCircularThick),5,3);
            this.plotServer.AddString("T1",String.Format("{0:0.###},{1:0.###}",bevelgearSpiral.BasicParams.ConePitch.halfAngle,bevelgearSpiral.BasicParams.ConePitch.zCoordOfApex),6,3);
            this.plotServer.AddString("T1",String.Format("{0:0.###},{1:0.###}",bevelgearSpiral.BasicParams.ConeFace.halfAngle,bevelgearSpiral.BasicParams.ConeFace.zCoordOfApex),2,6);
            this.plotServer.AddString("T1",String.Format("{0:0.###},{1:0.###}",bevelgearSpiral.BasicParams.ConeRoot.halfAngle,bevelgearSpiral.BasicParams.ConeRoot.zCoordOfApex),1,6);
            this.plotServer.AddString("T1",bevelgearSpiral.BasicParams.OuterPitchConeDist.ToString(),3,6);
            this.plotServer.AddString("T1",bevelgearSpiral.BasicParams.ToothWidth.ToString(),4,6);
            this.plotServer.AddString("T1",String.Format("{0:0.###},{1:0.###}",bevelgearSpiral.BasicParams.MountingDist,bevelgearSpiral.BasicParams.CorrectionValue),5,6);
            // tmp stays empty when EvalStandard is none of the three listed values, which leaves
            // only the commas before the quality number and the unit.
            string tmp="";
            switch(bevelgearSpiral.BasicParams.EvalStandard)
            {
                case EvaluationStandards.AGMA2009: tmp="AGMA 2009";break;
                case EvaluationStandards.AGMA390: tmp="AGMA 390.03a";break;
                case EvaluationStandards.DIN3965: tmp="DIN 3965";break;
            }
            // The {1:0} format rounds the quality number to a whole number, so 7.6 prints as 8;
            // Unit is printed through its ToString.
            this.plotServer.AddString("T1",String.Format("{0},{1:0},{2}",tmp,bevelgearSpiral.BasicParams.QualityNumber,bevelgearSpiral.BasicParams.Unit),6,6);

            // The header texts from informationPlot are passed on as given; none of them are
            // formatted or checked here.
            this.plotServer.AddString("T1",informationPlot.PartNumber,1,9);
            this.plotServer.AddString("T1",informationPlot.MachineID,2,9);
            this.plotServer.AddString("T1",informationPlot.SerialNumber,3,9);
            this.plotServer.AddString("T1",informationPlot.Notation,4,9);
            this.plotServer.AddString("T1",informationPlot.Inspector,5,9);      
            this.plotServer.AddString("T1",informationPlot.DateTime,6,9);         
        }
        /// <summary>
        /// Delete all page in the plotter server.
        /// </summary>
        public void DeleteAllPages()
        {
            // Clears the server's pages and resets the local counter, so PageNumber again matches
            // an empty document.
            this.plotServer.DelAllPages();
            this.PageNumber=0;
        }

        /// <summary>
        /// Delete one page in the plotter server.
        /// </summary>
        public void DeletePage(int index)
        {
            // Only the server page is removed. PageNumber is not decremented, so afterwards it
            // counts pages created rather than pages present.
            this.plotServer.DelPage(index);
        }

        /// <summary>
        /// SetFocus, SelPage, Sync and SetContainerProps only forward their arguments unchanged to
        /// plotServer and keep no state in this class.
        /// </summary>
        public void SetFocus()
        {
            this.plotServer.SetFocus();
        }

        ///<summary>
        /// Select one page in the plotter server.
        ///</summary>
        public void SelPage(int PageNo,int mode)
        {
            this.plotServer.SelPage(PageNo,mode);
        }
        public void Sync(int tag)
        {
            this.plotServer.Sync(tag);
        }

        public void SetContainerProps(int contNr,int pageCount,int rotateLeft)
        {
            this.plotServer.SetContainerProps(contNr,pageCount,rotateLeft);
        }

        /// <summary>
        /// Connect the driver and print the topography measurement result of gear in selected plotter.
        /// </summary>
        public void CreateReports(BevelGear bevelgearSpiral,PlotInformation informationPlot,Topograph topo,int index)
        {
            // Draws a single topography page. index picks one entry of topo.TeethNumbers, or is -1
            // for the averaged page.
            this.createReports(bevelgearSpiral,informationPlot,topo,index);
        }
        /// <summary>
        /// Builds one topography page, either for the tooth at position index in topo.TeethNumbers
        /// or for the averaged data when index is -1. The chosen position i selects the first
        /// dimension of Spikes_R, Spikes_L and DevTol, so those arrays hold TeethNumbers.Length + 1
        /// slices, with the last one used for the average. Drawing order: layout and title, nominal
        /// grid, flank profile and helix lines, per-point spikes, reference marks, grid numbering,
        /// corner values, scale bar, the T5 table, the caption and the mode line.
        /// </summary>
        private void createReports(BevelGear bevelgearSpiral,PlotInformation informationPlot,Topograph topo,int index)
        {
            FlankMode flankMode=topo.Flank;

            // Any index other than -1 must be a valid position in teeth, otherwise the lookup
            // throws IndexOutOfRangeException.
            int[] teeth=topo.TeethNumbers;
            int lengthTeeth=teeth.Length;
            int i=index;
            int tmpNumber=0;
            if(i!=-1)
                tmpNumber=teeth[i];
            else
            {
                // For the average page the data slice is the one after the last tooth. With 3
                // teeth, i becomes 3 while the real teeth use 0 to 2, and tmpNumber 0 later
                // selects the Average Tooth caption.
                tmpNumber=0;
                i=lengthTeeth;
            }
            // Loading the layout comes first, because every later call addresses fields such as
            // PLOFLD1, T1 and T5 by name.
            this.plotServer.LoadFrame(System.IO.Path.Combine(pathPlotServer,"SpiralBevelTopographyLayout_en.XML"));
            this.plotServer.SetMargins(0,17.0f,15.0f,12.0f,9.0f);
            this.FillTittle(bevelgearSpiral,informationPlot);

            // The page is counted as soon as the frame is loaded, before any data is drawn.
            PageNumber++;
            // Both flanks are drawn with the concave grid size. Spikes_R and Spikes_L must
            // therefore each hold at least ConcaveLinesNum by ConcaveColumnsNum points in slice i.
            int ColumnsNum = topo.ConcaveColumnsNum;
            int LinesNum=topo.ConcaveLinesNum;
            ArrayList[] profileROfR = new ArrayList[LinesNum];
            ArrayList[] helixROfL= new ArrayList[ColumnsNum];
            // One straight segment per NomGrid row, 2*((L-2)+(C-2)) in all; for example, 5 lines
            // and 9 columns give 2*(3+7) = 20. Each row holds the two endpoints as x0, y0, x1, y1.
            ArrayList[] nominalGridPoints=new ArrayList[2*(LinesNum-2+(ColumnsNum-2))];
            ArrayList[] pointROfR=new ArrayList[LinesNum*ColumnsNum];
            ArrayList[] pointROfL=new ArrayList[LinesNum*ColumnsNum];
            ArrayList[] markROfR=new ArrayList[5];
            ArrayList[] markROfL=new ArrayList[5];

            // A single LPoint serves as a scratch value for every point added below; its x and y
            // are overwritten before each Add.
            LPoint point=new LPoint();
            for(int i0=0;i0<2*(LinesNum-2+(ColumnsNum-2));i0++)
            {
                nominalGridPoints[i0]=new ArrayList();
            }
            // Each segment is sent as its own black curve named Prof1, Prof2 and so on. The {0:#}
            // format prints the 1-based number with no padding.
            for(int i0=0;i0<2*(LinesNum-2+(ColumnsNum-2));i0++)
            {
                point.x=topo.DeviationData.NomGrid[i0,0];
                point.y=topo.DeviationData.NomGrid[i0,1];
                nominalGridPoints[i0].Add(point);
                point.x=topo.DeviationData.NomGrid[i0,2];
                point.y=topo.DeviationData.NomGrid[i0,3];
                nominalGridPoints[i0].Add(point);
                this.plotServer.DrawCurve(CurveStyle.DrawCurve,"PLOFLD1",0,0,"Prof"+String.Format("{0:#}",i0+1),CurveColors.black,nominalGridPoints[i0]);
            }
            // Decides whether the block drawn from Spikes_R runs. It runs for FlankMode.Both;
            // otherwise it runs only for Concave when IsConvexOnRightSide is true, or for Convex
            // when it is false. The Spikes_L block below uses the opposite mapping, so a
            // single-flank mode draws exactly one of the two blocks.
            if(flankMode==FlankMode.Both || flankMode==(bevelgearSpiral.BasicParams.IsConvexOnRightSide?FlankMode.Concave:FlankMode.Convex))
            {
                for(int i0=0;i0<LinesNum;i0++)
                {
                    profileROfR[i0]=new ArrayList();
                }
                // Profile lines: line i0 joins its points across all columns, using components 2
                // and 3 of each Spikes entry. With 5 lines and 9 columns this draws 5 curves of 9
                // points, named Prof_R1 to Prof_R5.
                for(int i0=0;i0<LinesNum;i0++)
                {
                    for(int j=0;j<ColumnsNum;j++)
                    {
                        point.x=topo.DeviationData.Spikes_R[i,i0,j,2];
                        point.y=topo.DeviationData.Spikes_R[i,i0,j,3];
                        profileROfR[i0].Add(point);
                    }
                    this.plotServer.DrawCurve(CurveStyle.DrawCurve,"PLOFLD1",0,0,"Prof_R"+String.Format("{0:#}",i0+1),CurveColors.Red,profileROfR[i0]);
                }
                    
                for(int j=0;j<ColumnsNum;j++)
                {
                    helixROfL[j]=new ArrayList();
                }
                // Helix lines walk the same points in the other direction, column i0 through every
                // line. This gives ColumnsNum curves of LinesNum points each.
                for(int i0=0;i0<ColumnsNum;i0++)
                {
                    for(int j=0;j<LinesNum;j++)
                    {
                        point.x=topo.DeviationData.Spikes_R[i,j,i0,2];
                        point.y=topo.DeviationData.Spikes_R[i,j,i0,3];
                        helixROfL[i0].Add(point);
                    }
                    this.plotServer.DrawCurve(CurveStyle.DrawCurve,"PLOFLD1",0,0,"Helix_R"+String.Format("{0:#}",i0+1),CurveColors.Red,helixROfL[i0]);
                }
            }

            // Left-side counterpart of the block above. profileROfR and helixROfL are given fresh
            // ArrayLists first, so no right-side points carry over into the Spikes_L curves.
            if(flankMode==FlankMode.Both || flankMode== (bevelgearSpiral.BasicParams.IsConvexOnRightSide?FlankMode.Convex:FlankMode.Concave))
            {
                    
                for(int i0=0;i0<LinesNum;i0++)
                {
                    profileROfR[i0]=new ArrayList();
                }
                for(int i0=0;i0<LinesNum;i0++)
                {
                    for(int j=0;j<ColumnsNum;j++)
                    {
                        point.x=topo.DeviationData.Spikes_L[i,i0,j,2];
                        point.y=topo.DeviationData.Spikes_L[i,i0,j,3];
                        profileROfR[i0].Add(point);
                    }
                    this.plotServer.DrawCurve(CurveStyle.DrawCurve,"PLOFLD1",0,0,"Prof_L"+String.Format("{0:#}",i0+1),CurveColors.Red,profileROfR[i0]);
                }
                    
                for(int j=0;j<ColumnsNum;j++)
                {
                    helixROfL[j]=new ArrayList();
                }
                for(int i0=0;i0<ColumnsNum;i0++)
                {
                    for(int j=0;j<LinesNum;j++)
                    {
                        point.x=topo.DeviationData.Spikes_L[i,j,i0,2];
                        point.y=topo.DeviationData.Spikes_L[i,j,i0,3];
                        helixROfL[i0].Add(point);
                    }
                    this.plotServer.DrawCurve(CurveStyle.DrawCurve,"PLOFLD1",0,0,"Helix_L"+String.Format("{0:#}",i0+1),CurveColors.Red,helixROfL[i0]);
                }
            }
            
            // Spikes are drawn for both sides regardless of flankMode. Each grid point gets a
            // two-point curve from components 0,1 to components 2,3 of its Spikes_R entry.
            for(int i0=0;i0<LinesNum*ColumnsNum;i0++)
            {
                pointROfR[i0]=new ArrayList();
            }
            int t=0;
            for(int i0=0;i0<LinesNum;i0++)
            {
                for(int j=0;j<ColumnsNum;j++)
                {
                    point.x=topo.DeviationData.Spikes_R[i,i0,j,0];
                    point.y=topo.DeviationData.Spikes_R[i,i0,j,1];
                    pointROfR[t].Add(point);
                    point.x=topo.DeviationData.Spikes_R[i,i0,j,2];
                    point.y=topo.DeviationData.Spikes_R[i,i0,j,3];
                    pointROfR[t].Add(point);
                    this.plotServer.DrawCurve(CurveStyle.DrawCurve,"PLOFLD1",0,0,"Spike_R"+String.Format("{0:#}",t+1),CurveColors.Red,pointROfR[t]);

                    t++;
                }
            }

            for(int i0=0;i0<LinesNum*ColumnsNum;i0++)
            {
                pointROfL[i0]=new ArrayList();
            }
            // Numbering restarts, so the left spike names also begin at Spike_L1.
            t=0;
            for(int i0=0;i0<LinesNum;i0++)
            {
                for(int j=0;j<ColumnsNum;j++)
                {
                    point.x=topo.DeviationData.Spikes_L[i,i0,j,0];
                    point.y=topo.DeviationData.Spikes_L[i,i0,j,1];
                    pointROfL[t].Add(point);
                    point.x=topo.DeviationData.Spikes_L[i,i0,j,2];
                    point.y=topo.DeviationData.Spikes_L[i,i0,j,3];
                    pointROfL[t].Add(point);
                    this.plotServer.DrawCurve(CurveStyle.DrawCurve,"PLOFLD1",0,0,"Spike_L"+String.Format("{0:#}",t+1),CurveColors.Red,pointROfL[t]);

                    t++;
                }
            }

            int tpl;

            if(topo.DeviationData.NomPointCV[3]*topo.DeviationData.NomPointCV[1]-topo.DeviationData.NomPointCV[4]*topo.DeviationData.NomPointCV[0]>0.0)
                tpl=1;
            else
                tpl=0;
            // The right-side mark goes on the convex reference point and the left-side mark on the
            // concave one. The four values are 1-based grid positions, hence the -1 when indexing
            // Spikes below.
            int pointColumnOfR,poinLineOfR,poinColumnOfL,pointLineOfL;
            if(tpl==1)
            {
                pointColumnOfR=topo.ConvexRefPointColumn;
                poinLineOfR=topo.ConvexRefPointLine;
                poinColumnOfL=topo.ConcaveRefPointColumn;
                pointLineOfL=topo.ConcaveRefPointLine;
            }
            else
            {
                poinColumnOfL=topo.ConcaveRefPointColumn;
                pointLineOfL=topo.ConcaveRefPointLine;
                pointColumnOfR=topo.ConvexRefPointColumn;
                poinLineOfR=topo.ConvexRefPointLine;
            } 

            markROfR[0]=new ArrayList();

            // The mark is centred on components 0 and 1 of the reference spike, the same end that
            // each spike starts from.
            double sx=topo.DeviationData.Spikes_R[i,poinLineOfR-1,pointColumnOfR-1,0];
            double sy=topo.DeviationData.Spikes_R[i,poinLineOfR-1,pointColumnOfR-1,1];


            // angle has tangent 35/60, the same slope used for the column labels further down, so
            // the marks lean along that diagonal.
            double angle=Math.Atan2(35,60);
            // m = 2*35/60, about 1.167: the rise of that slope over the 2-unit half width of the
            // mark.
            double m=2*Math.Tan(angle);	
            // Five points close a four-sided outline around (sx, sy). The right edge is at sx+2,
            // the left edge at sx-2, and the top and bottom edges slope by 2m across the 4-unit
            // width. For sy = 100 the y values are 101.833, 104.167, 98.167 and 95.833, and the
            // fifth point closes back on the first.
            point.x=sx+2.0;
            point.y=sy+3.0-m;
            markROfR[0].Add(point);			
            point.x=sx-2.0;
            point.y=sy+3.0+m;
            markROfR[0].Add(point);			
            point.x=sx-2.0;
            point.y=sy-3.0+m;
            markROfR[0].Add(point);			
            point.x=sx+2.0;
            point.y=sy-3.0-m;
            markROfR[0].Add(point);			
            point.x=sx+2.0;
            point.y=sy+3.0-m;
            markROfR[0].Add(point);

            this.plotServer.DrawCurve(CurveStyle.DrawCurve,"PLOFLD1",0,0,"Mark_R",CurveColors.black,markROfR[0]);

 

            markROfL[0]=new ArrayList();

            sx=topo.DeviationData.Spikes_L[i,pointLineOfL-1,poinColumnOfL-1,0];
            sy=topo.DeviationData.Spikes_L[i,pointLineOfL-1,poinColumnOfL-1,1];

            // Mirror of the right-side mark: the signs on m are swapped, so this outline leans the
            // other way.
            point.x=sx+2.0;
            point.y=sy+3.0+m;
            markROfL[0].Add(point);			
            point.x=sx-2.0;
            point.y=sy+3.0-m;
            markROfL[0].Add(point);			
            point.x=sx-2.0;
            point.y=sy-3.0-m;
            markROfL[0].Add(point);			
            point.x=sx+2.0;
            point.y=sy-3.0+m;
            markROfL[0].Add(point);			
            point.x=sx+2.0;
            point.y=sy+3.0+m;
            markROfL[0].Add(point);

            this.plotServer.DrawCurve(CurveStyle.DrawCurve,"PLOFLD1",0,0,"Mark_L",CurveColors.black,markROfL[0]);
            // pry and plby set the span of the line numbers: successive labels step down from y =
            // 149 by (190-50)/(LinesNum-1).
            double pry=50;
            double plby=190;

            int k;
            for(k=1;k<=LinesNum;k++)
            {            
                // With 5 lines the labels land at y = 149, 114, 79, 44 and 9, and each number is
                // written twice, at x = 14 and x = 163. A LinesNum of 1 makes the step 0/0, which
                // is NaN in double arithmetic.
                double labelY=149-(k-1)*(plby-pry)/(LinesNum-1);
                this.plotServer.DrawString("PLOFLD1"," "+String.Format("{0:0.#}",(float)k),14,(float)labelY,30,5,0,"AR",3,"Black",0x20001,0,0);
                this.plotServer.DrawString("PLOFLD1"," "+String.Format("{0:0.#}",(float)k),163,(float)labelY,30,5,0,"AR",3,"Black",0x20001,0,0);
            }
            // Column numbers run along a diagonal: x advances by (80-20)/(ColumnsNum-1) while y
            // rises by that step times 35/60.
            double pcx=20;
            double pcyc=80;
            double pcyq=160;
            for(k=1;k<=ColumnsNum;k++)
            {
                // With 9 columns the step is 7.5, so column 9 sits at x = 78, y = 155 + 60*35/60 =
                // 190. The second copy mirrors x as 159 minus the same offset, giving 99 for
                // column 9 at the same y.
                double labelX=18+(k-1)*(pcyc-pcx)/(ColumnsNum-1);
                double labelY=155+(k-1)*(pcyc-pcx)/(ColumnsNum-1)*Math.Tan(angle);
                this.plotServer.DrawString("PLOFLD1"," "+String.Format("{0:0.#}",(float)k),(float)labelX,(float)labelY,30,5,0,"AR",3,"Black",0x20001,0,0);
                labelX=pcyq-1-(k-1)*(pcyc-pcx)/(ColumnsNum-1);
                this.plotServer.DrawString("PLOFLD1"," "+String.Format("{0:0.#}",(float)k),(float)labelX,(float)labelY,30,5,0,"AR",3,"Black",0x20001,0,0);
            }

            // Printed values below are the stored value times 1000*scale: 0.0123 prints as 12.3
            // with scale 1 and as 123.0 with scale 10.
            double scale;
            if(bevelgearSpiral.BasicParams.Unit !=BevelUnit.mm)
                scale=10;
            else
                scale=1;
            // Four values from DevTol entries 0 to 3 of the first set, each at a fixed position:
            // entry 0 at (22, 148) and entry 3 at (72, 48).
            double[] x={22,72,22,72};
            double[] y={148,176,17,48};
            double[] value={0,0,0,0};
            for(int i0=0;i0<4;i0++)
            {
                // {0:F1} keeps one decimal, so 0.01234 with scale 1 prints as 12.3.
                value[i0]=scale*1000*topo.DeviationData.DevTol[i,i0,0];
                this.plotServer.DrawString("PLOFLD1"," "+String.Format("{0:F1}",(float)value[i0]),(float)x[i0],(float)y[i0],30,5,0,"AR",3,"Black",0x20001,0,0);
            }

            // The same four y positions, with x mirrored, for DevTol entries 9 to 12, the
            // counterparts of entries 0 to 3.
            double[] x1={152,102,152,102};
            double[] y1={148,176,17,48};
            double[] value1={0,0,0,0};
            for(int i0=0;i0<4;i0++)
            {
                value1[i0]=scale*1000*topo.DeviationData.DevTol[i,9+i0,0];
                this.plotServer.DrawString("PLOFLD1"," "+String.Format("{0:F1}",(float)value1[i0]),(float)x1[i0],(float)y1[i0],30,5,0,"AR",3,"Black",0x20001,0,0);
            }
    
            // (ycx, ycy) is the unit vector (-sqrt(3)/2, -1/2). The scale bar starts at (25, 172)
            // and is capped at both ends by 2-unit ticks along that vector.
            double ycx=-0.5*Math.Sqrt(3);
            double ycy=-0.5;
            double cpx=25;
            double cpy=172;
            // The first tick runs from about (25.866, 172.5) to (24.134, 171.5).
            double temp1=cpx-ycx*1;
            double temp2=cpy-ycy*1;
            double temp3=cpx+ycx*1;
            double temp4=cpy+ycy*1;
            this.plotServer.DrawLine("PLOFLD1","P3",(float)temp1,(float)temp2,(float)temp3,(float)temp4);
            temp1=cpx;
            temp2=cpy;
            // The bar runs 10 units along (-0.866, +0.5) from (25, 172), ending near (16.34, 177).
            // For non-mm units it is lengthened by 2.7 to 12.7 units, which is 0.5*25.4.
            temp3=cpx+ycx*10;
            temp4=cpy-ycy*10;
            if(scale>5) temp3=temp3+ycx*2.7;
            if(scale>5) temp4=temp4-ycy*2.7;
            this.plotServer.DrawLine("PLOFLD1","P3",(float)temp1,(float)temp2,(float)temp3,(float)temp4);
            // The end tick is centred on wherever the bar ended, so it follows the longer bar in
            // the non-mm case.
            cpx=temp3;
            cpy=temp4;
            temp1=cpx-ycx*1;
            temp2=cpy-ycy*1;
            temp3=cpx+ycx*1;
            temp4=cpy+ycy*1;
            this.plotServer.DrawLine("PLOFLD1","P3",(float)temp1,(float)temp2,(float)temp3,(float)temp4);

            // The bar caption is 10000/magnification with the metric label, or 5000/magnification
            // with x10-4 in. Magnification 1000 gives 10 and 5 respectively.
            double magnication=topo.EvalParams.PlotMagnication;
            // scale<5 is the mm case, since scale is only ever 1 or 10 here.
            if(scale<5)
                this.plotServer.DrawString("PLOFLD1"," "+String.Format("{0:0.#}",10000/magnication)+" @@03BCm",18,178,30,5,30,"AR",3,"Black",0x20001,0,0);
            else
                this.plotServer.DrawString("PLOFLD1"," "+String.Format("{0:0.#}",5000/magnication)+" x10-4 in",14.55f,180,30,5,30,"AR",3,"Black",0x20001,0,0);
                             
                                
            // For DevTol's third index, 0 holds the values printed in the value columns and 1 the
            // limits they are compared with. Entries 4 to 8 belong to the first set and 13 to 17
            // to the second, in the same order.
            double nF=topo.DeviationData.DevTol[i,4,0];
            double fF=topo.DeviationData.DevTol[i,5,0];
            double ffH=topo.DeviationData.DevTol[i,6,0];
            double fH=topo.DeviationData.DevTol[i,7,0];
            double HF=topo.DeviationData.DevTol[i,8,0];
                                
            double nF1=topo.DeviationData.DevTol[i,4,1];
            double fF1=topo.DeviationData.DevTol[i,5,1];
            double ffH1=topo.DeviationData.DevTol[i,6,1];
            double fH1=topo.DeviationData.DevTol[i,7,1];
            double HF1=topo.DeviationData.DevTol[i,8,1];
                                

            double nF2=topo.DeviationData.DevTol[i,13,0];
            double fF2=topo.DeviationData.DevTol[i,14,0];
            double ffH2=topo.DeviationData.DevTol[i,15,0];
            double fH2=topo.DeviationData.DevTol[i,16,0];
            double HF2=topo.DeviationData.DevTol[i,17,0];
                                
            double nF3=topo.DeviationData.DevTol[i,13,1];
            double fF3=topo.DeviationData.DevTol[i,14,1];
            double ffH3=topo.DeviationData.DevTol[i,15,1];
            double fH3=topo.DeviationData.DevTol[i,16,1];
            double HF3=topo.DeviationData.DevTol[i,17,1];


            // T5 layout: rows 1 to 5 are nF, HF, fH, ffH and fF (DevTol entries 4, 8, 7, 6, 5).
            // Column 2 holds first-set values, 4 their limits, 5 second-set values and 7 their
            // limits; columns 3 and 6 take the exceed marks.
            this.plotServer.AddString("T5",String.Format("{0:F1}",(nF*1000*scale)),1,2);
            this.plotServer.AddString("T5",String.Format("{0:F1}",(HF*1000*scale)),2,2);
            this.plotServer.AddString("T5",String.Format("{0:F1}",(fH*1000*scale)),3,2);
            this.plotServer.AddString("T5",String.Format("{0:F1}",(ffH*1000*scale)),4,2);
            this.plotServer.AddString("T5",String.Format("{0:F1}",(fF*1000*scale)),5,2);
            this.plotServer.AddString("T5",String.Format("{0:F1}",(nF2*1000*scale)),1,5);
            this.plotServer.AddString("T5",String.Format("{0:F1}",(HF2*1000*scale)),2,5);
            this.plotServer.AddString("T5",String.Format("{0:F1}",(fH2*1000*scale)),3,5);
            this.plotServer.AddString("T5",String.Format("{0:F1}",(ffH2*1000*scale)),4,5);
            this.plotServer.AddString("T5",String.Format("{0:F1}",(fF2*1000*scale)),5,5);
            this.plotServer.AddString("T5",String.Format("{0:F1}",(nF1*1000*scale)),1,4);
            this.plotServer.AddString("T5",String.Format("{0:F1}",(HF1*1000*scale)),2,4);
            this.plotServer.AddString("T5",String.Format("{0:F1}",(fH1*1000*scale)),3,4);
            this.plotServer.AddString("T5",String.Format("{0:F1}",(ffH1*1000*scale)),4,4);
            this.plotServer.AddString("T5",String.Format("{0:F1}",(fF1*1000*scale)),5,4);
            this.plotServer.AddString("T5",String.Format("{0:F1}",(nF3*1000*scale)),1,7);
            this.plotServer.AddString("T5",String.Format("{0:F1}",(HF3*1000*scale)),2,7);
            this.plotServer.AddString("T5",String.Format("{0:F1}",(fH3*1000*scale)),3,7);
            this.plotServer.AddString("T5",String.Format("{0:F1}",(ffH3*1000*scale)),4,7);
            this.plotServer.AddString("T5",String.Format("{0:F1}",(fF3*1000*scale)),5,7);

            // A mark is written only when the value is above its limit and the limit is above
            // 0.00001, so a limit of 0 or below never flags. For example, nF 0.012 against nF1
            // 0.010 marks row 1, but against nF1 0 it does not.
            if((nF > nF1) && (nF1 > 0.00001))
                this.plotServer.AddString("T5","@@25C4",1,3);
                
            if((HF > HF1) && (HF1 > 0.00001))
                this.plotServer.AddString("T5","@@25C4",2,3);                        

            if((fH > fH1) && (fH1 > 0.00001))
                this.plotServer.AddString("T5","@@25C4",3,3);
                            
            if((ffH > ffH1) && (ffH1 > 0.00001))
                this.plotServer.AddString("T5","@@25C4",4,3);

            if((fF > fF1) && (fF1 > 0.00001))
                this.plotServer.AddString("T5","@@25C4",5,3);

            if((nF2 > nF3) && (nF3 > 0.00001))
               this.plotServer.AddString("T5","@@25C4",1,6);                

            if((HF2 > HF3) && (HF3 > 0.00001))
                this.plotServer.AddString("T5","@@25C4",2,6);                        
                                
            if((fH2 > fH3) && (fH3 > 0.00001))
                this.plotServer.AddString("T5","@@25C4",3,6);           

            if((ffH2 > ffH3) && (ffH3 > 0.00001))
                this.plotServer.AddString("T5","@@25C4",4,6);

            if((fF2 > fF3) && (fF3 > 0.00001))
                this.plotServer.AddString("T5","@@25C4",5,6);

            // The caption shows the tooth number taken from TeethNumbers, or Average Tooth when
            // tmpNumber is 0, as set for index -1.
            if(tmpNumber!=0)
                this.plotServer.DrawString("PLOFLD1","Tooth No. "+String.Format("{0:0.#}",(float)tmpNumber),80,6,30,5,0,"AR",4,"Black",0x20001,0,0);
            else
                this.plotServer.DrawString("PLOFLD1","Average Tooth",80,6,30,5,0,"AR",4,"Black",0x20001,0,0);

            // Evaluation mode code: 0 for Both, 1 for Convex, 2 for Concave; any other FlankMode
            // value keeps 0.
            int tMode=0;
            if(topo.Flank==FlankMode.Both)
                tMode=0;
            if(topo.Flank==FlankMode.Convex)
                tMode=1;
            if(topo.Flank==FlankMode.Concave)
                tMode=2;

            // The reference position shown beside the mode is always the concave one, given as
            // column then line, whatever flank is selected.
            int sColumn=topo.ConcaveRefPointColumn;
            int sLine=topo.ConcaveRefPointLine;
            this.plotServer.DrawString("PLOFLD1","Evaluation Mode : "+String.Format("{0:0.#}",(float)tMode)+" ("+String.Format("{0:0.#}",(float)sColumn)+","+String.Format("{0:0.#}",(float)sLine)+")",140,195,40,5,0,"AR",4,"Black",0x20001,0,0);
        }
        /// <summary>
        /// Connect the driver and print the topography measurement result of gear in selected plotter.
        /// </summary>
        public void CreateReports(BevelGear bevelgearSpiral,PlotInformation informationPlot,Topograph topo)
        {
            // Draws one page per tooth and then a final average page.
            createReports(bevelgearSpiral,informationPlot,topo);
        }

        /// <summary>
        /// Produces TeethNumbers.Length + 1 topography pages in one pass. The last pass, with i
        /// equal to the length, reads the average slice and is captioned Average Tooth. Each page
        /// repeats the steps of the single-page createReports, including reloading the layout and
        /// refilling T1, and raises PageNumber by one. An empty TeethNumbers yields only the
        /// average page.
        /// </summary>
        private void createReports(BevelGear bevelgearSpiral,PlotInformation informationPlot,Topograph topo)
        {
            FlankMode flankMode=topo.Flank;

            int[] teeth=topo.TeethNumbers;
            int lengthTeeth=teeth.Length;
            // The <= gives one pass beyond the last tooth, and that pass is the average page.
            for(int i=0;i<=lengthTeeth;i++)
            {

                int tmpNumber;
                if(i<lengthTeeth)
                    tmpNumber=teeth[i];
                else
                    tmpNumber=0;
                // Each pass loads a fresh frame, so every tooth gets its own page with its own
                // copy of the title table.
                this.plotServer.LoadFrame(System.IO.Path.Combine(pathPlotServer,"SpiralBevelTopographyLayout_en.XML"));
                this.plotServer.SetMargins(0,17.0f,15.0f,12.0f,9.0f);
                this.FillTittle(bevelgearSpiral,informationPlot);

                PageNumber++;
                // The grid size is re-read on every pass, but it comes from topo, so it is the
                // same for every page.
                int ColumnsNum = topo.ConcaveColumnsNum;
                int LinesNum=topo.ConcaveLinesNum;
                ArrayList[] profileROfR = new ArrayList[LinesNum];
                ArrayList[] helixROfL= new ArrayList[ColumnsNum];
                ArrayList[] nominalGridPoints=new ArrayList[2*(LinesNum-2+(ColumnsNum-2))];
                ArrayList[] pointROfR=new ArrayList[LinesNum*ColumnsNum];
                ArrayList[] pointROfL=new ArrayList[LinesNum*ColumnsNum];
                ArrayList[] markROfR=new ArrayList[5];
                ArrayList[] markROfL=new ArrayList[5];

                // A new scratch point and new curve lists are created per page, so nothing drawn
                // on one page is reused on the next.
                LPoint point=new LPoint();
                for(int i0=0;i0<2*(LinesNum-2+(ColumnsNum-2));i0++)
                {
                    nominalGridPoints[i0]=new ArrayList();
                }
                for(int i0=0;i0<2*(LinesNum-2+(ColumnsNum-2));i0++)
                {
                    point.x=topo.DeviationData.NomGrid[i0,0];
                    point.y=topo.DeviationData.NomGrid[i0,1];
                    nominalGridPoints[i0].Add(point);
                    point.x=topo.DeviationData.NomGrid[i0,2];
                    point.y=topo.DeviationData.NomGrid[i0,3];
                    nominalGridPoints[i0].Add(point);
                    this.plotServer.DrawCurve(CurveStyle.DrawCurve,"PLOFLD1",0,0,"Prof"+String.Format("{0:#}",i0+1),CurveColors.black,nominalGridPoints[i0]);
                }
                // Same flank selection as the single-page method. flankMode was read once before
                // the loop, so every page shows the same flanks.
                if(flankMode==FlankMode.Both || flankMode==(bevelgearSpiral.BasicParams.IsConvexOnRightSide?FlankMode.Concave:FlankMode.Convex))
                {
                    for(int i0=0;i0<LinesNum;i0++)
                    {
                        profileROfR[i0]=new ArrayList();
                    }
                    for(int i0=0;i0<LinesNum;i0++)
                    {
                        for(int j=0;j<ColumnsNum;j++)
                        {
                            point.x=topo.DeviationData.Spikes_R[i,i0,j,2];
                            point.y=topo.DeviationData.Spikes_R[i,i0,j,3];
                            profileROfR[i0].Add(point);
                        }
                        this.plotServer.DrawCurve(CurveStyle.DrawCurve,"PLOFLD1",0,0,"Prof_R"+String.Format("{0:#}",i0+1),CurveColors.Red,profileROfR[i0]);
                    }
                    
                    for(int j=0;j<ColumnsNum;j++)
                    {
                        helixROfL[j]=new ArrayList();
                    }
                    for(int i0=0;i0<ColumnsNum;i0++)
                    {
                        for(int j=0;j<LinesNum;j++)
                        {
                            point.x=topo.DeviationData.Spikes_R[i,j,i0,2];
                            point.y=topo.DeviationData.Spikes_R[i,j,i0,3];
                            helixROfL[i0].Add(point);
                        }
                        this.plotServer.DrawCurve(CurveStyle.DrawCurve,"PLOFLD1",0,0,"Helix_R"+String.Format("{0:#}",i0+1),CurveColors.Red,helixROfL[i0]);
                    }
                }

                // The left-side block follows the opposite IsConvexOnRightSide mapping, exactly as
                // on the single page.
                if(flankMode==FlankMode.Both || flankMode== (bevelgearSpiral.BasicParams.IsConvexOnRightSide?FlankMode.Convex:FlankMode.Concave))
                {
                    
                    for(int i0=0;i0<LinesNum;i0++)
                    {
                        profileROfR[i0]=new ArrayList();
                    }
                    for(int i0=0;i0<LinesNum;i0++)
                    {
                        for(int j=0;j<ColumnsNum;j++)
                        {
                            point.x=topo.DeviationData.Spikes_L[i,i0,j,2];
                            point.y=topo.DeviationData.Spikes_L[i,i0,j,3];
                            profileROfR[i0].Add(point);
                        }
                        this.plotServer.DrawCurve(CurveStyle.DrawCurve,"PLOFLD1",0,0,"Prof_L"+String.Format("{0:#}",i0+1),CurveColors.Red,profileROfR[i0]);
                    }
                    
                    for(int j=0;j<ColumnsNum;j++)
                    {
                        helixROfL[j]=new ArrayList();
                    }
                    for(int i0=0;i0<ColumnsNum;i0++)
                    {
                        for(int j=0;j<LinesNum;j++)
                        {
                            point.x=topo.DeviationData.Spikes_L[i,j,i0,2];
                            point.y=topo.DeviationData.Spikes_L[i,j,i0,3];
                            helixROfL[i0].Add(point);
                        }
                        this.plotServer.DrawCurve(CurveStyle.DrawCurve,"PLOFLD1",0,0,"Helix_L"+String.Format("{0:#}",i0+1),CurveColors.Red,helixROfL[i0]);
                    }
                }
            
                // Spikes for both sides are drawn on every page, independent of flankMode.
                for(int i0=0;i0<LinesNum*ColumnsNum;i0++)
                {
                    pointROfR[i0]=new ArrayList();
                }
                int t=0;
                for(int i0=0;i0<LinesNum;i0++)
                {
                    for(int j=0;j<ColumnsNum;j++)
                    {
                        point.x=topo.DeviationData.Spikes_R[i,i0,j,0];
                        point.y=topo.DeviationData.Spikes_R[i,i0,j,1];
                        pointROfR[t].Add(point);
                        point.x=topo.DeviationData.Spikes_R[i,i0,j,2];
                        point.y=topo.DeviationData.Spikes_R[i,i0,j,3];
                        pointROfR[t].Add(point);
                        this.plotServer.DrawCurve(CurveStyle.DrawCurve,"PLOFLD1",0,0,"Spike_R"+String.Format("{0:#}",t+1),CurveColors.Red,pointROfR[t]);

                        t++;
                    }
                }

                for(int i0=0;i0<LinesNum*ColumnsNum;i0++)
                {
                    pointROfL[i0]=new ArrayList();
                }
                // Left spike numbering restarts at 1 on each page as well.
                t=0;
                for(int i0=0;i0<LinesNum;i0++)
                {
                    for(int j=0;j<ColumnsNum;j++)
                    {
                        point.x=topo.DeviationData.Spikes_L[i,i0,j,0];
                        point.y=topo.DeviationData.Spikes_L[i,i0,j,1];
                        pointROfL[t].Add(point);
                        point.x=topo.DeviationData.Spikes_L[i,i0,j,2];
                        point.y=topo.DeviationData.Spikes_L[i,i0,j,3];
                        pointROfL[t].Add(point);
                        this.plotServer.DrawCurve(CurveStyle.DrawCurve,"PLOFLD1",0,0,"Spike_L"+String.Format("{0:#}",t+1),CurveColors.Red,pointROfL[t]);

                        t++;
                    }
                }

                int tpl;

                if(topo.DeviationData.NomPointCV[3]*topo.DeviationData.NomPointCV[1]-topo.DeviationData.NomPointCV[4]*topo.DeviationData.NomPointCV[0]>0.0)
                    tpl=1;
                else
                    tpl=0;
                int pointColumnOfR,poinLineOfR,poinColumnOfL,pointLineOfL;
                if(tpl==1)
                {
                    pointColumnOfR=topo.ConvexRefPointColumn;
                    poinLineOfR=topo.ConvexRefPointLine;
                    poinColumnOfL=topo.ConcaveRefPointColumn;
                    pointLineOfL=topo.ConcaveRefPointLine;
                }
                else
                {
                    poinColumnOfL=topo.ConcaveRefPointColumn;
                    pointLineOfL=topo.ConcaveRefPointLine;
                    pointColumnOfR=topo.ConvexRefPointColumn;
                    poinLineOfR=topo.ConvexRefPointLine;
                } 

                markROfR[0]=new ArrayList();

                // Reference marks read slice i, so on each page they sit on that tooth's own
                // reference spike.
                double sx=topo.DeviationData.Spikes_R[i,poinLineOfR-1,pointColumnOfR-1,0];
                double sy=topo.DeviationData.Spikes_R[i,poinLineOfR-1,pointColumnOfR-1,1];


                double angle=Math.Atan2(35,60);
                double m=2*Math.Tan(angle);	
                point.x=sx+2.0;
                point.y=sy+3.0-m;
                markROfR[0].Add(point);			
                point.x=sx-2.0;
                point.y=sy+3.0+m;
                markROfR[0].Add(point);			
                point.x=sx-2.0;
                point.y=sy-3.0+m;
                markROfR[0].Add(point);			
                point.x=sx+2.0;
                point.y=sy-3.0-m;
                markROfR[0].Add(point);			
                point.x=sx+2.0;
                point.y=sy+3.0-m;
                markROfR[0].Add(point);

                this.plotServer.DrawCurve(CurveStyle.DrawCurve,"PLOFLD1",0,0,"Mark_R",CurveColors.black,markROfR[0]);

 

                markROfL[0]=new ArrayList();

                sx=topo.DeviationData.Spikes_L[i,pointLineOfL-1,poinColumnOfL-1,0];
                sy=topo.DeviationData.Spikes_L[i,pointLineOfL-1,poinColumnOfL-1,1];

                point.x=sx+2.0;
                point.y=sy+3.0+m;
                markROfL[0].Add(point);			
                point.x=sx-2.0;
                point.y=sy+3.0-m;
                markROfL[0].Add(point);			
                point.x=sx-2.0;
                point.y=sy-3.0-m;
                markROfL[0].Add(point);			
                point.x=sx+2.0;
                point.y=sy-3.0+m;
                markROfL[0].Add(point);			
                point.x=sx+2.0;
                point.y=sy+3.0+m;
                markROfL[0].Add(point);

                this.plotServer.DrawCurve(CurveStyle.DrawCurve,"PLOFLD1",0,0,"Mark_L",CurveColors.black,markROfL[0]);
                // Line and column labels depend only on the grid size, so they are identical on
                // every page.
                double pry=50;
                double plby=190;

                int k;
                for(k=1;k<=LinesNum;k++)
                {            
                    double labelY=149-(k-1)*(plby-pry)/(LinesNum-1);
                    this.plotServer.DrawString("PLOFLD1"," "+String.Format("{0:0.#}",(float)k),14,(float)labelY,30,5,0,"AR",3,"Black",0x20001,0,0);
                    this.plotServer.DrawString("PLOFLD1"," "+String.Format("{0:0.#}",(float)k),163,(float)labelY,30,5,0,"AR",3,"Black",0x20001,0,0);
                }
                double pcx=20;
                double pcyc=80;
                double pcyq=160;
                for(k=1;k<=ColumnsNum;k++)
                {
                    double labelX=18+(k-1)*(pcyc-pcx)/(ColumnsNum-1);
                    double labelY=155+(k-1)*(pcyc-pcx)/(ColumnsNum-1)*Math.Tan(angle);
                    this.plotServer.DrawString("PLOFLD1"," "+String.Format("{0:0.#}",(float)k),(float)labelX,(float)labelY,30,5,0,"AR",3,"Black",0x20001,0,0);
                    labelX=pcyq-1-(k-1)*(pcyc-pcx)/(ColumnsNum-1);
                    this.plotServer.DrawString("PLOFLD1"," "+String.Format("{0:0.#}",(float)k),(float)labelX,(float)labelY,30,5,0,"AR",3,"Black",0x20001,0,0);
                }

                // scale is recomputed per page from the gear's unit; it has the same value on
                // every pass.
                double scale;
                if(bevelgearSpiral.BasicParams.Unit !=BevelUnit.mm)
                    scale=10;
                else
                    scale=1;
                double[] x={22,72,22,72};
                double[] y={148,176,17,48};
                double[] value={0,0,0,0};
                for(int i0=0;i0<4;i0++)
                {
                    value[i0]=scale*1000*topo.DeviationData.DevTol[i,i0,0];
                    this.plotServer.DrawString("PLOFLD1"," "+String.Format("{0:F1}",(float)value[i0]),(float)x[i0],(float)y[i0],30,5,0,"AR",3,"Black",0x20001,0,0);
                }

                double[] x1={152,102,152,102};
                double[] y1={148,176,17,48};
                double[] value1={0,0,0,0};
                for(int i0=0;i0<4;i0++)
                {
                    value1[i0]=scale*1000*topo.DeviationData.DevTol[i,9+i0,0];
                    this.plotServer.DrawString("PLOFLD1"," "+String.Format("{0:F1}",(float)value1[i0]),(float)x1[i0],(float)y1[i0],30,5,0,"AR",3,"Black",0x20001,0,0);
                }
    
                double ycx=-0.5*Math.Sqrt(3);
                double ycy=-0.5;
                double cpx=25;
                double cpy=172;
                double temp1=cpx-ycx*1;
                double temp2=cpy-ycy*1;
                double temp3=cpx+ycx*1;
                double temp4=cpy+ycy*1;
                this.plotServer.DrawLine("PLOFLD1","P3",(float)temp1,(float)temp2,(float)temp3,(float)temp4);
                temp1=cpx;
                temp2=cpy;
                temp3=cpx+ycx*10;
                temp4=cpy-ycy*10;
                if(scale>5) temp3=temp3+ycx*2.7;
                if(scale>5) temp4=temp4-ycy*2.7;
                this.plotServer.DrawLine("PLOFLD1","P3",(float)temp1,(float)temp2,(float)temp3,(float)temp4);
                cpx=temp3;
                cpy=temp4;
                temp1=cpx-ycx*1;
                temp2=cpy-ycy*1;
                temp3=cpx+ycx*1;
                temp4=cpy+ycy*1;
                this.plotServer.DrawLine("PLOFLD1","P3",(float)temp1,(float)temp2,(float)temp3,(float)temp4);

                // The magnification caption repeats on every page with the same value, since it
                // comes from topo.EvalParams.
                double magnication=topo.EvalParams.PlotMagnication;
                if(scale<5)
                    this.plotServer.DrawString("PLOFLD1"," "+String.Format("{0:0.#}",10000/magnication)+" @@03BCm",18,178,30,5,30,"AR",3,"Black",0x20001,0,0);
                else
                    this.plotServer.DrawString("PLOFLD1"," "+String.Format("{0:0.#}",5000/magnication)+" x10-4 in",14.55f,180,30,5,30,"AR",3,"Black",0x20001,0,0);
                             
                                
                // Deviation and limit values are read from slice i, so each page's T5 table shows
                // that tooth or the average.
                double nF=topo.DeviationData.DevTol[i,4,0];
                double fF=topo.DeviationData.DevTol[i,5,0];
                double ffH=topo.DeviationData.DevTol[i,6,0];
                double fH=topo.DeviationData.DevTol[i,7,0];
                double HF=topo.DeviationData.DevTol[i,8,0];
                                
                double nF1=topo.DeviationData.DevTol[i,4,1];
                double fF1=topo.DeviationData.DevTol[i,5,1];
                double ffH1=topo.DeviationData.DevTol[i,6,1];
                double fH1=topo.DeviationData.DevTol[i,7,1];
                double HF1=topo.DeviationData.DevTol[i,8,1];
                                

                double nF2=topo.DeviationData.DevTol[i,13,0];
                double fF2=topo.DeviationData.DevTol[i,14,0];
                double ffH2=topo.DeviationData.DevTol[i,15,0];
                double fH2=topo.DeviationData.DevTol[i,16,0];
                double HF2=topo.DeviationData.DevTol[i,17,0];
                                
                double nF3=topo.DeviationData.DevTol[i,13,1];
                double fF3=topo.DeviationData.DevTol[i,14,1];
                double ffH3=topo.DeviationData.DevTol[i,15,1];
                double fH3=topo.DeviationData.DevTol[i,16,1];
                double HF3=topo.DeviationData.DevTol[i,17,1];


                this.plotServer.AddString("T5",String.Format("{0:F1}",(nF*1000*scale)),1,2);
                this.plotServer.AddString("T5",String.Format("{0:F1}",(HF*1000*scale)),2,2);
                this.plotServer.AddString("T5",String.Format("{0:F1}",(fH*1000*scale)),3,2);
                this.plotServer.AddString("T5",String.Format("{0:F1}",(ffH*1000*scale)),4,2);
                this.plotServer.AddString("T5",String.Format("{0:F1}",(fF*1000*scale)),5,2);
                this.plotServer.AddString("T5",String.Format("{0:F1}",(nF2*1000*scale)),1,5);
                this.plotServer.AddString("T5",String.Format("{0:F1}",(HF2*1000*scale)),2,5);
                this.plotServer.AddString("T5",String.Format("{0:F1}",(fH2*1000*scale)),3,5);
                this.plotServer.AddString("T5",String.Format("{0:F1}",(ffH2*1000*scale)),4,5);
                this.plotServer.AddString("T5",String.Format("{0:F1}",(fF2*1000*scale)),5,5);
                this.plotServer.AddString("T5",String.Format("{0:F1}",(nF1*1000*scale)),1,4);
                this.plotServer.AddString("T5",String.Format("{0:F1}",(HF1*1000*scale)),2,4);
                this.plotServer.AddString("T5",String.Format("{0:F1}",(fH1*1000*scale)),3,4);
                this.plotServer.AddString("T5",String.Format("{0:F1}",(ffH1*1000*scale)),4,4);
                this.plotServer.AddString("T5",String.Format("{0:F1}",(fF1*1000*scale)),5,4);
                this.plotServer.AddString("T5",String.Format("{0:F1}",(nF3*1000*scale)),1,7);
                this.plotServer.AddString("T5",String.Format("{0:F1}",(HF3*1000*scale)),2,7);
                this.plotServer.AddString("T5",String.Format("{0:F1}",(fH3*1000*scale)),3,7);
                this.plotServer.AddString("T5",String.Format("{0:F1}",(ffH3*1000*scale)),4,7);
                this.plotServer.AddString("T5",String.Format("{0:F1}",(fF3*1000*scale)),5,7);

                // Each page applies its own exceed marks; the T5 tables of the pages are filled
                // independently.
                if((nF > nF1) && (nF1 > 0.00001))
                    this.plotServer.AddString("T5","@@25C4",1,3);
                
                if((HF > HF1) && (HF1 > 0.00001))
                    this.plotServer.AddString("T5","@@25C4",2,3);                        

                if((fH > fH1) && (fH1 > 0.00001))
                    this.plotServer.AddString("T5","@@25C4",3,3);
                            
                if((ffH > ffH1) && (ffH1 > 0.00001))
                    this.plotServer.AddString("T5","@@25C4",4,3);

                if((fF > fF1) && (fF1 > 0.00001))
                    this.plotServer.AddString("T5","@@25C4",5,3);

                if((nF2 > nF3) && (nF3 > 0.00001))
                    this.plotServer.AddString("T5","@@25C4",1,6);                

                if((HF2 > HF3) && (HF3 > 0.00001))
                    this.plotServer.AddString("T5","@@25C4",2,6);                        
                                
                if((fH2 > fH3) && (fH3 > 0.00001))
                    this.plotServer.AddString("T5","@@25C4",3,6);           

                if((ffH2 > ffH3) && (ffH3 > 0.00001))
                    this.plotServer.AddString("T5","@@25C4",4,6);

                if((fF2 > fF3) && (fF3 > 0.00001))
                    this.plotServer.AddString("T5","@@25C4",5,6);

                // Here the caption depends on i directly rather than on tmpNumber, so the tooth
                // number is printed on every pass before the last.
                if(i<lengthTeeth)
                    this.plotServer.DrawString("PLOFLD1","Tooth No. "+String.Format("{0:0.#}",(float)tmpNumber),80,6,30,5,0,"AR",4,"Black",0x20001,0,0);
                else
                    this.plotServer.DrawString("PLOFLD1","Average Tooth",80,6,30,5,0,"AR",4,"Black",0x20001,0,0);

                // The mode code and the concave reference position printed below are the same on
                // every page.
                int tMode=0;
                if(topo.Flank==FlankMode.Both)
                    tMode=0;
                if(topo.Flank==FlankMode.Convex)
                    tMode=1;
                if(topo.Flank==FlankMode.Concave)
                    tMode=2;

                int sColumn=topo.ConcaveRefPointColumn;
                int sLine=topo.ConcaveRefPointLine;
                this.plotServer.DrawString("PLOFLD1","Evaluation Mode : "+String.Format("{0:0.#}",(float)tMode)+" ("+String.Format("{0:0.#}",(float)sColumn)+","+String.Format("{0:0.#}",(float)sLine)+")",140,195,40,5,0,"AR",4,"Black",0x20001,0,0);
             }
        }

        /// <summary>
        /// Connect the driver and print pitch measurement results.
        /// </summary>
        public void CreateReports(BevelGear bevelgearSpiral,PlotInformation informationPlot,Pitch pitch)
        {
            // Builds a single pitch and runout page; unlike the topography calls it takes no tooth
            // index.
            createReports(bevelgearSpiral,informationPlot,pitch);

        }

        /// <summary>
        /// Builds one pitch and runout page: bar charts for single and cumulative pitch on both
        /// flanks plus runout, then tables T5 (both flanks) and T7 (runout) with values, limits,
        /// exceed marks, standard letters and quality numbers. One unit switch drives the tick
        /// spacing, the scale captions and the conversion of printed values.
        /// </summary>
        private void createReports(BevelGear bevelgearSpiral,PlotInformation informationPlot,Pitch pitch)
        {
            this.plotServer.LoadFrame(System.IO.Path.Combine(pathPlotServer,"SpiralBevelPitchRunoutLayout_en.XML"));
            this.plotServer.SetMargins(0,17.0f,15.0f,12.0f,9.0f);
            this.FillTittle(bevelgearSpiral,informationPlot);

            PageNumber++;

            double magnication=pitch.EvaParams.PlotMagnication;
            double scale, scale1;
            // For non-mm units, measured values are divided by scale and then multiplied by
            // 1000*scale1, a net factor of 10000/25.4, so 0.0254 prints as 10.0. With both factors
            // 1 the net factor is 1000, so 0.0123 prints as 12.3.
            if(bevelgearSpiral.BasicParams.Unit !=BevelUnit.mm)
            {
                scale=25.4;		// mm <-> in
                scale1=10;	// in (mm) <-> 1e-4in(0.1 mm)
            }
            else
            {
                scale=1;
                scale1=1;
            }
            // Centre heights of the five chart areas: the first four lie in PLOFLD1 and the fifth
            // (17.3) in PLOFLD2.
            double[] y={18.5,56.2,93.8,130.8,17.3};

            // Each tick is a short horizontal stroke from x = 6 to x = 9.
            double x=6.0;
            double xl=9.0;
            int i;
            // scale is 1 or 25.4, so this tests for mm. In mm the ticks sit 10 units above and
            // below each centre; otherwise they sit 12.7 units away, half of 25.4.
            if(scale<10)
            {
                for(i=0;i<=3;i++)
                {
                    this.plotServer.DrawLine("PLOFLD1","P2",(float)x,(float)(y[i]-10),(float)xl,(float)(y[i]-10));
                    this.plotServer.DrawLine("PLOFLD1","P2",(float)x,(float)(y[i]+10),(float)xl,(float)(y[i]+10));
                }

                this.plotServer.DrawLine("PLOFLD2","P2",(float)x,(float)(y[4]-10),(float)xl,(float)(y[4]-10));

                this.plotServer.DrawLine("PLOFLD2","P2",(float)x,(float)(y[4]+10),(float)xl,(float)(y[4]+10));
            }
            else
            {
                for(i=0;i<=3;i++)
                {
                    this.plotServer.DrawLine("PLOFLD1","P2",(float)x,(float)(y[i]-12.7),(float)xl,(float)(y[i]-12.7));
                    this.plotServer.DrawLine("PLOFLD1","P2",(float)x,(float)(y[i]+12.7),(float)xl,(float)(y[i]+12.7));
                }
                
                this.plotServer.DrawLine("PLOFLD2","P2",(float)x,(float)(y[4]-12.7),(float)xl,(float)(y[4]-12.7));
                
                this.plotServer.DrawLine("PLOFLD2","P2",(float)x,(float)(y[4]+12.7),(float)xl,(float)(y[4]+12.7));
            }

            // Captions for the positive and negative end of each of the five charts, addressed by
            // sub-field names under PLOFLD1 and PLOFLD2 with zero coordinates. The text is
            // 10000/magnification in the metric case or 5000/magnification with x10-4 in;
            // magnification 2000 gives 5 and 2.5.
            if(scale<10)
            {
                 this.plotServer.DrawString("PLOFLD1\\PV1"," "+String.Format("{0:0.#}",(float)(10000/magnication))+" @@03BCm",0,0,30,5,0,"AR",3,"Black",0x20001,0,0);
                 this.plotServer.DrawString("PLOFLD1\\NV1","-"+String.Format("{0:0.#}",(float)(10000/magnication))+" @@03BCm",0,0,30,5,0,"AR",3,"Black",0x20001,0,0);
                 this.plotServer.DrawString("PLOFLD1\\PV2"," "+String.Format("{0:0.#}",(float)(10000/magnication))+" @@03BCm",0,0,30,5,0,"AR",3,"Black",0x20001,0,0);
                 this.plotServer.DrawString("PLOFLD1\\NV2","-"+String.Format("{0:0.#}",(float)(10000/magnication))+" @@03BCm",0,0,30,5,0,"AR",3,"Black",0x20001,0,0);
                 this.plotServer.DrawString("PLOFLD1\\PV3"," "+String.Format("{0:0.#}",(float)(10000/magnication))+" @@03BCm",0,0,30,5,0,"AR",3,"Black",0x20001,0,0);
                 this.plotServer.DrawString("PLOFLD1\\NV3","-"+String.Format("{0:0.#}",(float)(10000/magnication))+" @@03BCm",0,0,30,5,0,"AR",3,"Black",0x20001,0,0);
                 this.plotServer.DrawString("PLOFLD1\\PV4"," "+String.Format("{0:0.#}",(float)(10000/magnication))+" @@03BCm",0,0,30,5,0,"AR",3,"Black",0x20001,0,0);
                 this.plotServer.DrawString("PLOFLD1\\NV4","-"+String.Format("{0:0.#}",(float)(10000/magnication))+" @@03BCm",0,0,30,5,0,"AR",3,"Black",0x20001,0,0);
                 this.plotServer.DrawString("PLOFLD2\\PV5"," "+String.Format("{0:0.#}",(float)(10000/magnication))+" @@03BCm",0,0,30,5,0,"AR",3,"Black",0x20001,0,0);
                 this.plotServer.DrawString("PLOFLD2\\NV5","-"+String.Format("{0:0.#}",(float)(10000/magnication))+" @@03BCm",0,0,30,5,0,"AR",3,"Black",0x20001,0,0);
            }
            else
            {
                 this.plotServer.DrawString("PLOFLD1\\PV1"," "+String.Format("{0:0.#}",(float)(5000/magnication))+" x10-4 in",0,0,30,5,0,"AR",3,"Black",0x20001,0,0);
                 this.plotServer.DrawString("PLOFLD1\\NV1","-"+String.Format("{0:0.#}",(float)(5000/magnication))+" x10-4 in",0,0,30,5,0,"AR",3,"Black",0x20001,0,0);
                 this.plotServer.DrawString("PLOFLD1\\PV2"," "+String.Format("{0:0.#}",(float)(5000/magnication))+" x10-4 in",0,0,30,5,0,"AR",3,"Black",0x20001,0,0);
                 this.plotServer.DrawString("PLOFLD1\\NV2","-"+String.Format("{0:0.#}",(float)(5000/magnication))+" x10-4 in",0,0,30,5,0,"AR",3,"Black",0x20001,0,0);
                 this.plotServer.DrawString("PLOFLD1\\PV3"," "+String.Format("{0:0.#}",(float)(5000/magnication))+" x10-4 in",0,0,30,5,0,"AR",3,"Black",0x20001,0,0);
                 this.plotServer.DrawString("PLOFLD1\\NV3","-"+String.Format("{0:0.#}",(float)(5000/magnication))+" x10-4 in",0,0,30,5,0,"AR",3,"Black",0x20001,0,0);
                 this.plotServer.DrawString("PLOFLD1\\PV4"," "+String.Format("{0:0.#}",(float)(5000/magnication))+" x10-4 in",0,0,30,5,0,"AR",3,"Black",0x20001,0,0);
                 this.plotServer.DrawString("PLOFLD1\\NV4","-"+String.Format("{0:0.#}",(float)(5000/magnication))+" x10-4 in",0,0,30,5,0,"AR",3,"Black",0x20001,0,0);
                 this.plotServer.DrawString("PLOFLD2\\PV5"," "+String.Format("{0:0.#}",(float)(5000/magnication))+" x10-4 in",0,0,30,5,0,"AR",3,"Black",0x20001,0,0);
                 this.plotServer.DrawString("PLOFLD2\\NV5","-"+String.Format("{0:0.#}",(float)(5000/magnication))+" x10-4 in",0,0,30,5,0,"AR",3,"Black",0x20001,0,0);
            }
            // tmp[0] to tmp[4] receive the chart series; each point has x = tooth position j+1 and
            // y = the deviation at that position.
            ArrayList[] tmp=new ArrayList[8];
            LPoint point=new LPoint();

            for(i=0;i<8;i++)
            {
                tmp[i]=new ArrayList();
            }

            // Measured values are divided by scale (25.4 for non-mm units) before printing and
            // comparison. The Tol, Qact and Qnom values read below are used as stored.
            double leftFlankTotalDeviation=pitch.DeviationData.FpLeft/scale;
            double leftFlankTotalCentralDeviation=pitch.DeviationData.fpLeft/scale;
            double leftFlankTotalCumulativeError=pitch.DeviationData.fuLeft/scale;
            double runoutTolerance=pitch.DeviationData.RpLeft/scale;

            double leftFlankTotalDeviationQact=pitch.DeviationData.FpLeftQact;
            double leftFlankTotalCentralDeviationQact=pitch.DeviationData.fpLeftQact;
            double leftFlankTotalCumulativeErrorQact=pitch.DeviationData.fuLeftQact;

            double leftFlankTotalDeviationTol=pitch.DeviationData.FpLeftTol;
            double leftFlankTotalCentralDeviationTol=pitch.DeviationData.fpLeftTol;
            double leftFlankTotalCumulativeErrorTol=pitch.DeviationData.fuLeftTol;
            double runoutToleranceTol=pitch.DeviationData.RpLeftTol;
            
            double leftFlankTotalDeviationQnom=pitch.DeviationData.FpLeftQnom;
            double leftFlankTotalCentralDeviationQnom=pitch.DeviationData.fpLeftQnom;
            double leftFlankTotalCumulativeErrorQnom=pitch.DeviationData.fuLeftQnom;

            double rightFlankTotalDeviation=pitch.DeviationData.FpRight/scale;
            double rightFlankTotalCentralDeviation=pitch.DeviationData.fpRight/scale;
            double rightFlankTotalCumulativeError=pitch.DeviationData.fuRight/scale;
            double runoutTolerance2=pitch.DeviationData.RpRight/scale;

            double rightFlankTotalDeviationQact=pitch.DeviationData.FpRightQact;
            double rightFlankTotalCentralDeviationQact=pitch.DeviationData.fpRightQact;
            double rightFlankTotalCumulativeErrorQact=pitch.DeviationData.fuRightQact;


            double rightFlankTotalDeviationTol=pitch.DeviationData.FpRightTol;
            double rightFlankTotalCentralDeviationTol=pitch.DeviationData.fpRightTol;
            double rightFlankTotalCumulativeErrorTol=pitch.DeviationData.fuRightTol;
            double runoutToleranceTol2=pitch.DeviationData.RpRightTol;


            double rightFlankTotalDeviationQnom=pitch.DeviationData.FpRightQnom;
            double rightFlankTotalCentralDeviationQnom=pitch.DeviationData.fpRightQnom;
            double rightFlankTotalCumulativeErrorQnom=pitch.DeviationData.fuRightQnom;

            double runoutTolerance5=pitch.DeviationData.Fr/scale;
            double runoutToleranceQact5=pitch.DeviationData.FrQact;
            double runoutToleranceTol5=pitch.DeviationData.FrTol;
            double runoutToleranceQnom5=pitch.DeviationData.FrQnom;

            // The loop length comes from devfpi, so devFpi and devFr must have at least as many
            // entries. With 3 entries, the series x values are 1, 2 and 3.
            for(int j=0;j<pitch.DeviationData.devfpi.Count;j++)
            {
                point.x=j+1;
                
                // Entries are cast to PitchDevData and split into leftFlank and rightFlank values;
                // the same point carries x = j+1 for all five series.
                point.y=((PitchDevData)pitch.DeviationData.devfpi[j]).leftFlank;
                tmp[0].Add(point);
                                
                point.y=((PitchDevData)pitch.DeviationData.devFpi[j]).leftFlank;
                tmp[1].Add(point);

                point.y=((PitchDevData)pitch.DeviationData.devfpi[j]).rightFlank;
                tmp[2].Add(point);

                point.y=((PitchDevData)pitch.DeviationData.devFpi[j]).rightFlank;
                tmp[3].Add(point);                        

                point.y=pitch.DeviationData.devFr[j];
                tmp[4].Add(point);                                                
            }

            // The four PLOFLD1 charts have their fourth argument stepping 5, 42.5, 80 and 117.5,
            // each 37.5 apart; the runout series goes alone into PLOFLD2.
            this.plotServer.DrawCurve(CurveStyle.BarChart,"PLOFLD1",22,5,"Name1",CurveColors.Red,tmp[0]);
            this.plotServer.DrawCurve(CurveStyle.BarChart,"PLOFLD1",22,42.5f,"Name2",CurveColors.Red,tmp[1]);
            this.plotServer.DrawCurve(CurveStyle.BarChart,"PLOFLD1",22,80f,"Name3",CurveColors.Red,tmp[2]);
            this.plotServer.DrawCurve(CurveStyle.BarChart,"PLOFLD1",22,117.5f,"Name4",CurveColors.Red,tmp[3]);
            // Both frames get the factor 10f/magnification, computed in float, for example 0.01 at
            // magnification 1000.
            this.plotServer.SetFramePScale("PLOFLD1",1,10f/(float)magnication,50f,0f);

            this.plotServer.DrawCurve(CurveStyle.BarChart,"PLOFLD2",22,3,"Name5",CurveColors.Red,tmp[4]);
            this.plotServer.SetFramePScale("PLOFLD2",1,10f/(float)magnication,50f,0f);

            

            // Re-sends the first six T1 entries with the same formats FillTittle uses; the later
            // cone, width and header entries stay as FillTittle wrote them.
            this.plotServer.AddString("T1",bevelgearSpiral.BasicParams.Orientation.ToString(),1,3);
            this.plotServer.AddString("T1",bevelgearSpiral.BasicParams.ToothNum.ToString(),2,3);
            this.plotServer.AddString("T1",bevelgearSpiral.BasicParams.NormModule.ToString(),3,3);
            this.plotServer.AddString("T1",bevelgearSpiral.BasicParams.MeanSpiralAngle.ToString(),4,3);
            this.plotServer.AddString("T1",String.Format("{0:0.###},{1:0.###},{2:0.###},{3:0.###},{4:0.###}",
                bevelgearSpiral.BasicParams.ToothThickness.DistToApex,
                bevelgearSpiral.BasicParams.ToothThickness.ChordalThick,
                bevelgearSpiral.BasicParams.ToothThickness.CircularThick,
                bevelgearSpiral.BasicParams.ToothThickness.RadCircularThick,
                bevelgearSpiral.BasicParams.ToothThickness.ZCoordCircularThick),5,3);
            this.plotServer.AddString("T1",String.Format("{0:0.###},{1:0.###}",bevelgearSpiral.BasicParams.ConePitch.halfAngle,bevelgearSpiral.BasicParams.ConePitch.zCoordOfApex),6,3);

                //Print out the values;
            this.plotServer.AddString("T5",String.Format("{0:F1}",(1000*leftFlankTotalCentralDeviation*scale1)),1,3);
            // With the line above, rows 1 to 4 of T5 are fp, Fp, fu and Rp. The left flank uses
            // column 3 for values, 4 for exceed marks, 5 and 8 for standard letters, 6 for Qact, 7
            // for limits and 9 for Qnom; the right flank uses columns 10 to 16 in the same order.
            this.plotServer.AddString("T5",String.Format("{0:F1}",(1000*leftFlankTotalDeviation*scale1)),2,3);
            this.plotServer.AddString("T5",String.Format("{0:F1}",(1000*leftFlankTotalCumulativeError*scale1)),3,3);
            this.plotServer.AddString("T5",String.Format("{0:F1}",(1000*runoutTolerance*scale1)),4,3);

            this.plotServer.AddString("T5",String.Format("{0:F1}",(1000*rightFlankTotalCentralDeviation*scale1)),1,10);
            this.plotServer.AddString("T5",String.Format("{0:F1}",(1000*rightFlankTotalDeviation*scale1)),2,10);
            this.plotServer.AddString("T5",String.Format("{0:F1}",(1000*rightFlankTotalCumulativeError*scale1)),3,10);
            this.plotServer.AddString("T5",String.Format("{0:F1}",(1000*runoutTolerance2*scale1)),4,10);
                    
            // T7 holds only the runout Fr, in row 1, with the same column meaning as the left half
            // of T5: 3 value, 4 mark, 5 and 8 letters, 6 Qact, 7 limit, 9 Qnom.
            this.plotServer.AddString("T7",String.Format("{0:F1}",(1000*runoutTolerance5*scale1)),1,3);
            this.plotServer.AddString("T5",String.Format("{0:F1}",(leftFlankTotalCentralDeviationTol*1000*scale1)),1,7);
            this.plotServer.AddString("T5",String.Format("{0:F1}",(leftFlankTotalDeviationTol*1000*scale1)),2,7);
            this.plotServer.AddString("T5",String.Format("{0:F1}",(leftFlankTotalCumulativeErrorTol*1000*scale1)),3,7);
            this.plotServer.AddString("T5",String.Format("{0:F1}",(runoutToleranceTol*1000*scale1)),4,7);
                    
            this.plotServer.AddString("T5",String.Format("{0:F1}",(rightFlankTotalCentralDeviationTol*1000*scale1)),1,14);
            this.plotServer.AddString("T5",String.Format("{0:F1}",(rightFlankTotalDeviationTol*1000*scale1)),2,14);
            this.plotServer.AddString("T5",String.Format("{0:F1}",(rightFlankTotalCumulativeErrorTol*1000*scale1)),3,14);
            this.plotServer.AddString("T5",String.Format("{0:F1}",(runoutToleranceTol2*1000*scale1)),4,14);


            this.plotServer.AddString("T7",String.Format("{0:F1}",(runoutToleranceTol5*1000*scale1)),1,7);                    
                
            // Same exceed rule as the topography table: a mark appears only when the limit is
            // above 0.00001 and the value exceeds it. The comparisons use the values after
            // division by scale.
            if((leftFlankTotalCentralDeviation > leftFlankTotalCentralDeviationTol)&&(leftFlankTotalCentralDeviationTol > 0.00001))
                this.plotServer.AddString("T5","@@25C4",1,4);
                
            if((leftFlankTotalDeviation > leftFlankTotalDeviationTol) && (leftFlankTotalDeviationTol > 0.00001))
                    this.plotServer.AddString("T5","@@25C4",2,4);		

            if((leftFlankTotalCumulativeError > leftFlankTotalCumulativeErrorTol) && (leftFlankTotalCumulativeErrorTol > 0.00001))
                this.plotServer.AddString("T5","@@25C4",3,4);
            if((runoutTolerance > runoutToleranceTol) && (runoutToleranceTol > 0.00001))
                this.plotServer.AddString("T5","@@25C4",4,4);

                
            if((rightFlankTotalCentralDeviation > rightFlankTotalCentralDeviationTol) && (rightFlankTotalCentralDeviationTol > 0.00001))
               this.plotServer.AddString("T5","@@25C4",1,11);		

            if((rightFlankTotalDeviation > rightFlankTotalDeviationTol) && (rightFlankTotalDeviationTol > 0.00001))
                this.plotServer.AddString("T5","@@25C4",2,11);		

            if((rightFlankTotalCumulativeError > rightFlankTotalCumulativeErrorTol) && (rightFlankTotalCumulativeErrorTol > 0.00001)) 
                this.plotServer.AddString("T5","@@25C4",3,11);		

            if((runoutTolerance2 > runoutToleranceTol2) && (runoutToleranceTol2 > 0.00001)) 
                this.plotServer.AddString("T5","@@25C4",4,11);		

            if((runoutTolerance5 > runoutToleranceTol5) && (runoutToleranceTol5 > 0.00001))
                this.plotServer.AddString("T7","@@25C4",1,4);

                
            // Maps the standard to 0, 1 or 2; an unlisted standard keeps 0 and is treated like
            // AGMA2009 below.
            int evalStandard=0;
            switch(bevelgearSpiral.BasicParams.EvalStandard)
            {
                case EvaluationStandards.AGMA2009:{evalStandard=0;break;}
                case EvaluationStandards.AGMA390:{evalStandard=1;break;}
                case EvaluationStandards.DIN3965:{evalStandard=2;break;}
            }

            // Letters indexed by row minus one: STR[0] to STR[3] fill T5 rows 1 to 4, and STR[4]
            // fills T7 row 1. Standard 0 writes B into rows 1 and 2 and into T7, and leaves row 3
            // blank. Standards 1 and 2 write A or D into rows 1 to 3 and into T7. Row 4 always
            // gets a blank.
            String[] STR={" "," "," "," "," "};
            if(evalStandard==0){STR[0]=STR[1]=STR[4]="B";}
            if(evalStandard==1) {STR[0]=STR[1]=STR[2]=STR[4]="A";}
            if(evalStandard==2) {STR[0]=STR[1]=STR[2]=STR[4]="D";}

            this.plotServer.AddString("T5",STR[0],1+0,5);
            this.plotServer.AddString("T5",STR[0],1+0,8);
            this.plotServer.AddString("T5",STR[0],1+0,12);
            this.plotServer.AddString("T5",STR[0],1+0,15);

            this.plotServer.AddString("T5",STR[1],1+1,5);
            this.plotServer.AddString("T5",STR[1],1+1,8);
            this.plotServer.AddString("T5",STR[1],1+1,12);
            this.plotServer.AddString("T5",STR[1],1+1,15);

            this.plotServer.AddString("T5",STR[2],1+2,5);
            this.plotServer.AddString("T5",STR[2],1+2,8);
            this.plotServer.AddString("T5",STR[2],1+2,12);
            this.plotServer.AddString("T5",STR[2],1+2,15);

            this.plotServer.AddString("T5",STR[3],1+3,5);
            this.plotServer.AddString("T5",STR[3],1+3,8);
            this.plotServer.AddString("T5",STR[3],1+3,12);
            this.plotServer.AddString("T5",STR[3],1+3,15);

            this.plotServer.AddString("T7",STR[4],1+0,5);
            this.plotServer.AddString("T7",STR[4],1+0,8);
                

            // Quality numbers use {0:0.#}, so 6.84 prints as 6.8 and 6.0 as 6; a negative Qact is
            // written as XX.
            if(leftFlankTotalCentralDeviationQact>=0)
                    this.plotServer.AddString("T5",String.Format("{0:0.#}",leftFlankTotalCentralDeviationQact),1+0,6);
            else
                    this.plotServer.AddString("T5","XX",1+0,6);

            if(rightFlankTotalCentralDeviationQact>=0)
                this.plotServer.AddString("T5",String.Format("{0:0.#}",rightFlankTotalCentralDeviationQact),1+0,13);
            else
                    this.plotServer.AddString("T5","XX",1+0,13);

            if(leftFlankTotalDeviationQact>=0)
                    this.plotServer.AddString("T5",String.Format("{0:0.#}",leftFlankTotalDeviationQact),1+1,6);
            else
                    this.plotServer.AddString("T5","XX",1+1,6);

            if(rightFlankTotalDeviationQact>=0)
                this.plotServer.AddString("T5",String.Format("{0:0.#}",rightFlankTotalDeviationQact),1+1,13);
            else
                    this.plotServer.AddString("T5","XX",1+1,13);

            // Cumulative pitch quality numbers are written only for standards 1 and 2. For
            // standard 0 those cells stay empty, matching the blank letter in row 3.
            if((evalStandard==1) || (evalStandard==2))
            {
                if(leftFlankTotalCumulativeErrorQact>=0)
                        this.plotServer.AddString("T5",String.Format("{0:0.#}",leftFlankTotalCumulativeErrorQact),1+2,6);
                else
                        this.plotServer.AddString("T5","XX",1+2,6);

                if(rightFlankTotalCumulativeErrorQact>=0)
                    this.plotServer.AddString("T5",String.Format("{0:0.#}",rightFlankTotalCumulativeErrorQact),1+2,13);
                else
                        this.plotServer.AddString("T5","XX",1+2,13);
            }
            // The runout quality number goes to T7 column 6, following the same XX rule for
            // negative values.
            if(runoutToleranceQact5>=0)
                this.plotServer.AddString("T7",String.Format("{0:0.#}",runoutToleranceQact5),1+0,6);
            else
                this.plotServer.AddString("T7","XX",1+0,6);


            // Nominal quality numbers are written only when zero or positive; a negative Qnom
            // leaves its cell empty instead of showing XX.
            if(leftFlankTotalCentralDeviationQnom>=0)
                this.plotServer.AddString("T5",String.Format("{0:0.#}",leftFlankTotalCentralDeviationQnom),1,9);
            if(rightFlankTotalCentralDeviationQnom>=0)
                this.plotServer.AddString("T5",String.Format("{0:0.#}",rightFlankTotalCentralDeviationQnom),1+0,16);

            if(leftFlankTotalDeviationQnom>=0)
                this.plotServer.AddString("T5",String.Format("{0:0.#}",leftFlankTotalDeviationQnom),1+1,9);
            if(rightFlankTotalDeviationQnom>=0)
                    this.plotServer.AddString("T5",String.Format("{0:0.#}",rightFlankTotalDeviationQnom),1+1,16);

            if((evalStandard==1) || (evalStandard==2))
            {
                    if(leftFlankTotalCumulativeErrorQnom>=0)
                            this.plotServer.AddString("T5",String.Format("{0:0.#}",leftFlankTotalCumulativeErrorQnom),1+2,9);
                    if(rightFlankTotalCumulativeErrorQnom>=0)
                        this.plotServer.AddString("T5",String.Format("{0:0.#}",rightFlankTotalCumulativeErrorQnom),1+2,16);
            }

            // Last entry on the page; the method ends without any further call to the server.
            if(runoutToleranceQnom5>=0)
                this.plotServer.AddString("T7",String.Format("{0:0.#}",runoutToleranceQnom5),1+0,9);
        }
    }
}
