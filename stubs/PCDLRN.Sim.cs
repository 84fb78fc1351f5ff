// Stand-in for the measuring machine behind PCDLRN: how the host runs a part program. EXECUTE
// runs the commands in order on a simulated machine whose part lies exactly where the program
// says (no deviation unless Machine.SurfaceDeviation gives one): moves move the probe, each hit
// touches its nominal point along its vector, features are fitted from their hits, alignments
// are built from the features and axes they name, saved to and recalled from alignment files,
// variables, IF/ELSE and WHILE blocks are evaluated, dimensions are computed and tip commands
// change the tip. Nothing is canned: every value read back is computed from what the program
// sent, the probe file and the hits the operator took by hand (Machine.TakeHit).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace PCDLRN
{
    /// <summary>A point or vector in machine coordinates.</summary>
    internal struct V
    {
        public double X, Y, Z;

        public V(double x, double y, double z) { X = x; Y = y; Z = z; }

        public static V operator +(V a, V b) { return new V(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }
        public static V operator -(V a, V b) { return new V(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
        public static V operator *(double s, V a) { return new V(s * a.X, s * a.Y, s * a.Z); }
        public static V operator -(V a) { return new V(-a.X, -a.Y, -a.Z); }
        public static double Dot(V a, V b) { return a.X * b.X + a.Y * b.Y + a.Z * b.Z; }
        public static V Cross(V a, V b) { return new V(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X); }
        public double Length { get { return Math.Sqrt(Dot(this, this)); } }
        public V Unit { get { double l = Length; return l > 1e-12 ? (1.0 / l) * this : this; } }
    }

    /// <summary>One hit: the surface point touched, the probe ball centre and the outward
    /// normal (machine coordinates), the tip radius, whether compensation was on, and the
    /// alignment it was taken in.</summary>
    internal class Hit
    {
        public V Surface, Centre, Normal;
        public double TipRadius;
        public bool Compensated;
        public DmisMatrix Alignment;
    }

    /// <summary>What a feature measured: its hits and the fitted point, vector and size
    /// (machine coordinates), its nominal, the tip radius and the alignment of the moment.</summary>
    internal class Measured
    {
        private static long count;
        public bool IsMeasured;
        public List<Hit> Hits = new List<Hit>();
        public V Point, Vector, TheoPoint, TheoVector;
        public double Diameter, Length, TipRadius, FormMax, FormMin;
        public DmisMatrix Alignment = new DmisMatrix();
        public long Sequence = System.Threading.Interlocked.Increment(ref count);

        public PointData InAlignment(DmisMatrix m)
        {
            PointData p = new PointData(Point.X, Point.Y, Point.Z, Vector.X, Vector.Y, Vector.Z);
            m.TransformDataForward(ref p, ENUM_TRANSFORMATION_TYPES.DMIS_MATRIX_ROTANDXLATE, ENUM_PLANE_TYPE.DMIS_NONE);
            return p;
        }
    }

    /// <summary>
    /// The machine state of one part program and the interpreter that runs it. Coordinates in
    /// the program are part coordinates of the alignment in effect; the machine works in machine
    /// coordinates. Alignment files are plain text, one alignment a line: ID, the part X, Y and Z
    /// axes and the origin in machine coordinates (12 numbers); a relative name is looked up in
    /// the host's RecallAlignUserSearchDirectory, else beside the part program.
    /// </summary>
    internal class Simulation
    {
        private const ENUM_FIELD_TYPES HitX = (ENUM_FIELD_TYPES)7, HitY = (ENUM_FIELD_TYPES)8, HitZ = (ENUM_FIELD_TYPES)9;
        private const ENUM_FIELD_TYPES HitI = (ENUM_FIELD_TYPES)16, HitJ = (ENUM_FIELD_TYPES)17, HitK = (ENUM_FIELD_TYPES)18;
        private const ENUM_FIELD_TYPES ScanHitCount = (ENUM_FIELD_TYPES)70, ProbeFileField = (ENUM_FIELD_TYPES)152;
        private const OBTYPE Recall = (OBTYPE)10, LoadProbe = (OBTYPE)61, VectorPoint = (OBTYPE)602;
        private const int BestFitName = 3008, BestFitPoints = 3012;

        // The fields each coordinate of a nominal may be written to by one caller or another;
        // the one written last counts.
        private static readonly ENUM_FIELD_TYPES[] PX = { ENUM_FIELD_TYPES.OBF_FLD_MOVE_NOM_X, ENUM_FIELD_TYPES.OBF_FLD_VECTOR_X,
            ENUM_FIELD_TYPES.ENUM_FIELD_GOTO_X, ENUM_FIELD_TYPES.ENUM_FIELD_DISPLAY_X, ENUM_FIELD_TYPES.FIELD_X,
            ENUM_FIELD_TYPES.FIELD_POINT_1_X, ENUM_FIELD_TYPES.FT_X_NOM, HitX, ENUM_FIELD_TYPES.I_FIELD_NOM1_P1_P2 };
        private static readonly ENUM_FIELD_TYPES[] PY = { ENUM_FIELD_TYPES.OBF_FLD_MOVE_NOM_Y, ENUM_FIELD_TYPES.OBF_FLD_VECTOR_Y,
            ENUM_FIELD_TYPES.ENUM_FIELD_GOTO_Y, ENUM_FIELD_TYPES.ENUM_FIELD_DISPLAY_Y, ENUM_FIELD_TYPES.FIELD_Y,
            ENUM_FIELD_TYPES.FIELD_POINT_1_Y, ENUM_FIELD_TYPES.FT_Y_NOM, HitY, ENUM_FIELD_TYPES.I_FIELD_NOM1_P2_P3 };
        private static readonly ENUM_FIELD_TYPES[] PZ = { ENUM_FIELD_TYPES.OBF_FLD_MOVE_NOM_Z, ENUM_FIELD_TYPES.OBF_FLD_VECTOR_Z,
            ENUM_FIELD_TYPES.ENUM_FIELD_GOTO_Z, ENUM_FIELD_TYPES.ENUM_FIELD_DISPLAY_Z, ENUM_FIELD_TYPES.FIELD_Z,
            ENUM_FIELD_TYPES.FIELD_POINT_1_Z, ENUM_FIELD_TYPES.FT_Z_NOM, HitZ, ENUM_FIELD_TYPES.I_FIELD_NOM1_P3_P1 };
        private static readonly ENUM_FIELD_TYPES[] VI = { ENUM_FIELD_TYPES.OBF_FLD_MOVE_NOM_I, ENUM_FIELD_TYPES.OBF_FLD_VECTOR_I,
            ENUM_FIELD_TYPES.ENUM_FIELD_VECTOR_I, ENUM_FIELD_TYPES.ENUM_FIELD_DISPLAY_I, ENUM_FIELD_TYPES.FIELD_I,
            ENUM_FIELD_TYPES.FIELD_VECTOR_X, ENUM_FIELD_TYPES.FT_ALIGN_I_NOM, HitI, ENUM_FIELD_TYPES.I_FIELD_NOM_I_OR_ROTA_X1 };
        private static readonly ENUM_FIELD_TYPES[] VJ = { ENUM_FIELD_TYPES.OBF_FLD_MOVE_NOM_J, ENUM_FIELD_TYPES.OBF_FLD_VECTOR_J,
            ENUM_FIELD_TYPES.ENUM_FIELD_VECTOR_J, ENUM_FIELD_TYPES.ENUM_FIELD_DISPLAY_J, ENUM_FIELD_TYPES.FIELD_J,
            ENUM_FIELD_TYPES.FIELD_VECTOR_Y, ENUM_FIELD_TYPES.FT_ALIGN_J_NOM, HitJ, ENUM_FIELD_TYPES.I_FIELD_NOM_J_OR_ROTA_Y1 };
        private static readonly ENUM_FIELD_TYPES[] VK = { ENUM_FIELD_TYPES.OBF_FLD_MOVE_NOM_K, ENUM_FIELD_TYPES.OBF_FLD_VECTOR_K,
            ENUM_FIELD_TYPES.ENUM_FIELD_VECTOR_K, ENUM_FIELD_TYPES.ENUM_FIELD_DISPLAY_K, ENUM_FIELD_TYPES.FIELD_K,
            ENUM_FIELD_TYPES.FIELD_VECTOR_Z, ENUM_FIELD_TYPES.FT_ALIGN_K_NOM, HitK, ENUM_FIELD_TYPES.I_FIELD_NOM_K_OR_ROTA_Z1 };

        // Alignment files read, by path, with the time they were written.
        private static readonly Dictionary<string, KeyValuePair<DateTime, List<KeyValuePair<string, DmisMatrix>>>> alignFiles =
            new Dictionary<string, KeyValuePair<DateTime, List<KeyValuePair<string, DmisMatrix>>>>(StringComparer.OrdinalIgnoreCase);

        private readonly PartProgram program;
        private readonly Machine offline = new Machine("OFFLINE");
        private readonly object running = new object();
        private readonly Dictionary<string, DmisMatrix> alignments = new Dictionary<string, DmisMatrix>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, object> variables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private DmisMatrix current = new DmisMatrix();
        private string currentId = "STARTUP";
        private DmisMatrix working;
        private string workingId;
        private Command feature;
        private List<Hit> featureHits;
        private bool compensation = true;
        private double clearance;
        private Tip tip;
        private bool failed;
        private long steps;

        public Simulation(PartProgram program)
        {
            this.program = program;
        }

        public static Simulation Of(Command command)
        {
            return command.parent != null && command.parent.Program != null ? command.parent.Program.Sim : null;
        }

        private Machine Machine { get { return program.ActiveMachine ?? offline; } }

        private double TipRadius
        {
            get
            {
                if (tip == null && program.Probes.Count > 0 && program.Probes.Item(1).Tips.Count > 0)
                    tip = program.Probes.Item(1).Tips.Item(1);
                return tip == null ? 0.0 : tip.Diam / 2.0;
            }
        }

        #region Running

        /// <summary>Runs the whole program from the machine's startup alignment; false when it
        /// failed (an error was raised) and stopped.</summary>
        public bool Run()
        {
            lock (running)
            {
                current = new DmisMatrix();
                currentId = "STARTUP";
                working = null;
                feature = null;
                lock (alignments) alignments.Clear();
                variables.Clear();
                compensation = true;
                failed = false;
                steps = 0;
                Command[] list = program.Commands.List.ToArray();
                foreach (Command c in list) c.ClearItems();
                Dictionary<int, int> match = Match(list);
                Dictionary<int, bool> taken = new Dictionary<int, bool>();
                for (int pc = 0; pc < list.Length && !failed; pc++)
                {
                    if (++steps > 2000000)
                    {
                        Fail("The program does not end (a loop never stops).");
                        break;
                    }
                    try
                    {
                        pc = Step(list, pc, match, taken);
                    }
                    catch (Exception e)
                    {
                        Fail(e.Message);
                    }
                }
                return !failed;
            }
        }

        // Runs the command at pc (flow commands choose where to go on); returns the index of the
        // command run last.
        private int Step(Command[] list, int pc, Dictionary<int, int> match, Dictionary<int, bool> taken)
        {
            Command cmd = list[pc];
            int end;
            switch (cmd.Type)
            {
                case OBTYPE.IF_BLOCK:
                    taken[pc] = Truth(Eval(cmd.GetTextAt0(ENUM_FIELD_TYPES.OBF_FLD_EXPRESSION)));
                    Executed(cmd);
                    return taken[pc] ? pc : (match.TryGetValue(pc, out end) ? end : list.Length);
                case OBTYPE.ELSE_BLOCK:
                    int ifStart;
                    bool skip = pc > 0 && list[pc - 1].Type == OBTYPE.END_IF && match.TryGetValue(pc - 1, out ifStart)
                        && taken.ContainsKey(ifStart) && taken[ifStart];
                    Executed(cmd);
                    return !skip ? pc : (match.TryGetValue(pc, out end) ? end : list.Length);
                case OBTYPE.WHILE_BLOCK:
                    bool loop = Truth(Eval(cmd.GetTextAt0(ENUM_FIELD_TYPES.OBF_FLD_EXPRESSION)));
                    Executed(cmd);
                    return loop ? pc : (match.TryGetValue(pc, out end) ? end : list.Length);
                case OBTYPE.END_WHILE:
                    Executed(cmd);
                    return match.TryGetValue(pc, out end) ? end - 1 : pc;
            }
            Execute(cmd);
            // a feature with hits reports itself when its end command has measured it
            if (!failed && feature != cmd) program.RaiseObjectExecuted(cmd);
            return pc;
        }

        private void Executed(Command cmd)
        {
            cmd.ExecuteCount++;
            program.RaiseObjectExecuted(cmd);
        }

        /// <summary>Runs one command now, in the state the machine is in.</summary>
        public bool RunOne(Command cmd)
        {
            lock (running)
            {
                failed = false;
                try
                {
                    Execute(cmd);
                    if (!failed) program.RaiseObjectExecuted(cmd);
                }
                catch (Exception e)
                {
                    Fail(e.Message);
                }
                return !failed;
            }
        }

        // IF/END_IF, ELSE/END_ELSE and WHILE/END_WHILE pairs, both ways.
        private static Dictionary<int, int> Match(Command[] list)
        {
            Dictionary<int, int> match = new Dictionary<int, int>();
            Stack<int> open = new Stack<int>();
            for (int i = 0; i < list.Length; i++)
            {
                OBTYPE t = list[i].Type;
                if (t == OBTYPE.IF_BLOCK || t == OBTYPE.ELSE_BLOCK || t == OBTYPE.WHILE_BLOCK)
                    open.Push(i);
                else if ((t == OBTYPE.END_IF || t == OBTYPE.END_ELSE || t == OBTYPE.END_WHILE) && open.Count > 0)
                {
                    int start = open.Pop();
                    match[start] = i;
                    match[i] = start;
                }
            }
            return match;
        }

        private void Fail(string message)
        {
            if (failed) return;
            failed = true;
            program.RaiseError(message);
        }

        private void Execute(Command cmd)
        {
            cmd.ExecuteCount++;
            try
            {
                switch (cmd.Type)
                {
                    case OBTYPE.HIT_CMND:
                        if (feature != null) featureHits.Add(HitOf(cmd));
                        return;
                    case OBTYPE.OB_PLANE:
                    case OBTYPE.OB_CIRCLE:
                    case OBTYPE.SET_CMND:
                    case OBTYPE.CYLINDER_CMND:
                    case OBTYPE.OB_CYLINDER:
                    case OBTYPE.OB_CONE:
                    case OBTYPE.OB_POINT:
                        if (cmd.Learned) return;
                        feature = cmd;
                        featureHits = new List<Hit>();
                        return;
                    case OBTYPE.OB_END_MEAS:
                    case OBTYPE.END_CYLINDER:
                        if (feature != null)
                        {
                            Finish(feature, Fit(feature.Type, featureHits));
                            program.RaiseObjectExecuted(feature);
                            feature = null;
                        }
                        else if (working != null && cmd.Type == OBTYPE.OB_END_MEAS)
                            EndAlignment(null);
                        return;
                    case OBTYPE.VECTOR_POINT:
                    case VectorPoint:
                        Measured point = Fit(OBTYPE.OB_POINT, new List<Hit> { HitOf(cmd) });
                        Finish(cmd, point);
                        return;
                    case OBTYPE.BASIC_SCAN:
                        Scan(cmd);
                        return;
                    case OBTYPE.CONST_MID_PNT:
                    case OBTYPE.CONST_ORIG_PNT:
                    case OBTYPE.CONST_ALN_PLN:
                    case OBTYPE.GENERIC_FEATURE:
                    case OBTYPE.CONST_BF_CIRCLE:
                        Construct(cmd);
                        return;
                    case OBTYPE.DIMENSION_LOCATION_D:
                    case OBTYPE.DIMENSION_2D:
                        Dimension(cmd);
                        return;
                    case Recall:
                        RecallAlignment(cmd);
                        return;
                    case OBTYPE.ALIGN_CMND:
                        SaveAlignment(cmd);
                        return;
                    case OBTYPE.MOVE_TO_POINT:
                        Move(cmd);
                        return;
                    case OBTYPE.MOVE_TO_SAFE_PLANE:
                        V probe = ToPart(Machine.ProbePosition);
                        MoveTo(new V(probe.X, probe.Y, clearance));
                        return;
                    case OBTYPE.CLEAR_PLANE:
                        clearance = cmd.ModalCommand.DISTANCE;
                        return;
                    case OBTYPE.TIP_CMND:
                        ChangeTip(cmd);
                        return;
                    case OBTYPE.PROBE_COMPENSATION:
                        compensation = cmd.ModalCommand.On;
                        return;
                    case OBTYPE.VARIABLE_CMND:
                        variables[cmd.GetTextAt0(ENUM_FIELD_TYPES.OBF_FLD_VARIABLE_ID, 1).Trim()] =
                            Eval(cmd.GetTextAt0(ENUM_FIELD_TYPES.OBF_FLD_VARIABLE_VAL, 1));
                        return;
                    case OBTYPE.COMMENT_CMND:
                        if (cmd.Remark.CommentType == ENUM_PCD_COMMENT_TYPES.PCD_YESNO_COMMENT)
                        {
                            string text = cmd.GetTextAt0(ENUM_FIELD_TYPES.OBF_FLD_COMMENT, 1);
                            // With no OperatorAnswer handler set, this stub answers every yes/no
                            // comment with "YES" straight away, whereas PC-DMIS itself shows the
                            // question and waits for the operator to choose.
                            cmd.Remark.Input = Machine.OperatorAnswer != null ? Machine.OperatorAnswer(text) : "YES";
                        }
                        return;
                    case LoadProbe:
                        program.LoadProbe(cmd.GetTextAt0(ProbeFileField));
                        tip = null;
                        return;
                }
                // Any command type not handled above that is not an alignment is only counted and
                // reported as executed here and changes nothing on the machine, while PC-DMIS
                // carries out such commands.
                if (cmd.IsAlignment)
                    Align(cmd);
            }
            catch (SimulationException e)
            {
                Fail(e.Message);
            }
            catch (IOException e)
            {
                Fail(e.Message);
            }
        }

        #endregion

        #region Hits and features

        private class SimulationException : Exception
        {
            public SimulationException(string message) : base(message) { }
        }

        private double Num(string text)
        {
            if (text == null) return double.NaN;
            double d;
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out d)) return d;
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return d;
            return ToNumber(Eval(text));
        }

        private V ToMachine(V partPoint, bool vector)
        {
            PointData p = new PointData(partPoint.X, partPoint.Y, partPoint.Z, partPoint.X, partPoint.Y, partPoint.Z);
            current.TransformDataBack(ref p, ENUM_TRANSFORMATION_TYPES.DMIS_MATRIX_ROTANDXLATE, ENUM_PLANE_TYPE.DMIS_NONE);
            return vector ? new V(p.I, p.J, p.K) : new V(p.X, p.Y, p.Z);
        }

        private V ToPart(PointData machinePoint)
        {
            PointData p = machinePoint.Copy();
            current.TransformDataForward(ref p, ENUM_TRANSFORMATION_TYPES.ENUM_TRANSFORM_POINT_ONLY, ENUM_PLANE_TYPE.DMIS_NONE);
            return new V(p.X, p.Y, p.Z);
        }

        private void MoveTo(V part)
        {
            V m = ToMachine(part, false);
            Machine.MoveProbeTo(new PointData(m.X, m.Y, m.Z, 0, 0, 0));
        }

        private void Move(Command cmd)
        {
            V probe = ToPart(Machine.ProbePosition);
            string x = cmd.Latest(ENUM_FIELD_TYPES.OBF_FLD_MOVE_NOM_X, ENUM_FIELD_TYPES.ENUM_FIELD_GOTO_X, ENUM_FIELD_TYPES.FT_X_NOM, ENUM_FIELD_TYPES.FIELD_POINT_1_X);
            string y = cmd.Latest(ENUM_FIELD_TYPES.OBF_FLD_MOVE_NOM_Y, ENUM_FIELD_TYPES.ENUM_FIELD_GOTO_Y, ENUM_FIELD_TYPES.FT_Y_NOM, ENUM_FIELD_TYPES.FIELD_POINT_1_Y);
            string z = cmd.Latest(ENUM_FIELD_TYPES.OBF_FLD_MOVE_NOM_Z, ENUM_FIELD_TYPES.ENUM_FIELD_GOTO_Z, ENUM_FIELD_TYPES.FT_Z_NOM, ENUM_FIELD_TYPES.FIELD_POINT_1_Z);
            MoveTo(new V(x != null ? Num(x) : probe.X, y != null ? Num(y) : probe.Y, z != null ? Num(z) : probe.Z));
        }

        // The nominal point and vector a command carries (part coordinates), or false.
        private bool Nominal(Command cmd, out V point, out V vector)
        {
            string x = cmd.Latest(PX), y = cmd.Latest(PY), z = cmd.Latest(PZ);
            point = vector = new V(0, 0, 1);
            if (x == null && y == null && z == null) return false;
            point = new V(x != null ? Num(x) : 0, y != null ? Num(y) : 0, z != null ? Num(z) : 0);
            string i = cmd.Latest(VI), j = cmd.Latest(VJ), k = cmd.Latest(VK);
            if (i != null || j != null || k != null)
                vector = new V(i != null ? Num(i) : 0, j != null ? Num(j) : 0, k != null ? Num(k) : 0);
            return true;
        }

        // A hit: at the command's nominal, touched along its vector; without a nominal, the next
        // hit the operator took by hand.
        private Hit HitOf(Command cmd)
        {
            V p, n;
            Hit hit = new Hit { TipRadius = TipRadius, Compensated = compensation, Alignment = current };
            if (Nominal(cmd, out p, out n))
            {
                V pm = ToMachine(p, false), nm = ToMachine(n, true).Unit;
                double dev = Machine.SurfaceDeviation != null
                    ? Machine.SurfaceDeviation(new PointData(pm.X, pm.Y, pm.Z, nm.X, nm.Y, nm.Z)) : 0.0;
                hit.Surface = pm + dev * nm;
                hit.Normal = nm;
            }
            else
            {
                PointData learned = Machine.TakeLearned();
                if (learned == null)
                    throw new SimulationException("No hit was taken by hand for " + (feature != null ? feature.ID : cmd.ID) + ".");
                hit.Surface = new V(learned.X, learned.Y, learned.Z);
                hit.Normal = new V(learned.I, learned.J, learned.K).Unit;
            }
            hit.Centre = hit.Surface + hit.TipRadius * hit.Normal;
            Machine.MoveProbeTo(new PointData(hit.Centre.X, hit.Centre.Y, hit.Centre.Z, hit.Normal.X, hit.Normal.Y, hit.Normal.Z));
            Measured single = Fit(OBTYPE.OB_POINT, new List<Hit> { hit });
            single.IsMeasured = true;
            single.Alignment = current;
            single.TipRadius = hit.TipRadius;
            cmd.Feature.Result = single;
            return hit;
        }

        private void Scan(Command cmd)
        {
            List<Hit> hits = new List<Hit>();
            string count = cmd.GetTextAt0(ENUM_FIELD_TYPES.F_NO_OF_DELTA_MEAS);
            int n = count != "" ? (int)Num(count) : 0;
            for (int i = 1; i <= n; i++)
            {
                string x = cmd.GetTextAt0(ENUM_FIELD_TYPES.F_X1_COORD, i);
                if (x == "") break;
                V p = new V(Num(x), Num(cmd.GetTextAt0(ENUM_FIELD_TYPES.F_Y1_COORD, i)), Num(cmd.GetTextAt0(ENUM_FIELD_TYPES.F_Z1_COORD, i)));
                V v = new V(Num(cmd.GetTextAt0(ENUM_FIELD_TYPES.F_I1_COSINE, i)), Num(cmd.GetTextAt0(ENUM_FIELD_TYPES.F_J1_COSINE, i)),
                    Num(cmd.GetTextAt0(ENUM_FIELD_TYPES.F_K1_COSINE, i)));
                Command point = new Command(cmd.parent, OBTYPE.HIT_CMND);
                point.PutResult(ENUM_FIELD_TYPES.OBF_FLD_MOVE_NOM_X, 0, p.X.ToString("R", CultureInfo.InvariantCulture));
                point.PutResult(ENUM_FIELD_TYPES.OBF_FLD_MOVE_NOM_Y, 0, p.Y.ToString("R", CultureInfo.InvariantCulture));
                point.PutResult(ENUM_FIELD_TYPES.OBF_FLD_MOVE_NOM_Z, 0, p.Z.ToString("R", CultureInfo.InvariantCulture));
                point.PutResult(ENUM_FIELD_TYPES.OBF_FLD_MOVE_NOM_I, 0, v.X.ToString("R", CultureInfo.InvariantCulture));
                point.PutResult(ENUM_FIELD_TYPES.OBF_FLD_MOVE_NOM_J, 0, v.Y.ToString("R", CultureInfo.InvariantCulture));
                point.PutResult(ENUM_FIELD_TYPES.OBF_FLD_MOVE_NOM_K, 0, v.Z.ToString("R", CultureInfo.InvariantCulture));
                hits.Add(HitOf(point));
            }
            string hitCount = hits.Count.ToString(CultureInfo.InvariantCulture);
            cmd.PutResult(ENUM_FIELD_TYPES.LST_MESPOINT_NO, 0, hitCount);
            cmd.PutResult(ScanHitCount, 0, hitCount);
            Finish(cmd, Fit(OBTYPE.SET_CMND, hits));
        }

        /// <summary>Host side of PartProgram.AddObject: the feature is made of the hits taken
        /// by hand.</summary>
        public void Learn(Command cmd)
        {
            {
                List<Hit> hits = new List<Hit>();
                double r = TipRadius;
                foreach (PointData p in Machine.TakeAllLearned())
                {
                    Hit hit = new Hit { TipRadius = r, Compensated = compensation, Alignment = current,
                        Surface = new V(p.X, p.Y, p.Z), Normal = new V(p.I, p.J, p.K).Unit };
                    hit.Centre = hit.Surface + r * hit.Normal;
                    hits.Add(hit);
                }
                cmd.Learned = true;
                cmd.ExecuteCount++;
                Finish(cmd, Fit(cmd.Type, hits));
            }
        }

        private void Finish(Command cmd, Measured m)
        {
            m.IsMeasured = true;
            m.Alignment = current;
            m.TipRadius = TipRadius;
            cmd.Feature.Result = m;
            cmd.AddItem(cmd.Snapshot());
        }

        // The fitted result of hits for a feature type (machine coordinates).
        private Measured Fit(OBTYPE type, List<Hit> hits)
        {
            Measured m = new Measured();
            m.Hits = hits;
            V workplane = ToMachine(new V(0, 0, 1), true).Unit;
            int n = hits.Count;
            if (n == 0)
            {
                m.Vector = m.TheoVector = workplane;
                return m;
            }
            V centroid = new V(0, 0, 0), normal = new V(0, 0, 0);
            foreach (Hit h in hits)
            {
                centroid = centroid + (1.0 / n) * h.Surface;
                normal = normal + h.Normal;
            }
            normal = normal.Length > 1e-12 ? normal.Unit : workplane;
            m.Point = centroid;
            m.Vector = normal;
            switch (type)
            {
                case OBTYPE.OB_PLANE:
                    if (n >= 3)
                    {
                        V p = Smallest(Covariance(hits, h => h.Surface));
                        m.Vector = V.Dot(p, normal) < 0 ? -p : p;
                    }
                    break;
                case OBTYPE.OB_CIRCLE:
                    FitCircle(m, workplane);
                    break;
                case OBTYPE.CYLINDER_CMND:
                case OBTYPE.OB_CYLINDER:
                case OBTYPE.OB_CONE:
                    double[,] c = Covariance(hits, h => h.Normal);
                    V axis = n >= 3 && Trace(c) > 1e-9 ? Smallest(c) : workplane;
                    FitCircle(m, V.Dot(axis, workplane) < 0 ? -axis : axis);
                    break;
            }
            m.TheoPoint = m.Point;
            m.TheoVector = m.Vector;
            if (type == OBTYPE.OB_POINT || type == OBTYPE.HIT_CMND)
            {
                m.Point = hits[0].Surface;
                m.Vector = hits[0].Normal;
            }
            return m;
        }

        // Circle through the hits projected on the plane normal to axis (least squares); sets
        // the centre (at the mean height along the axis), vector, diameter, length and the
        // largest and smallest radial deviation.
        private static void FitCircle(Measured m, V axis)
        {
            V u = Math.Abs(axis.X) < 0.9 ? V.Cross(axis, new V(1, 0, 0)).Unit : V.Cross(axis, new V(0, 1, 0)).Unit;
            V w = V.Cross(axis, u);
            double[,] a = new double[3, 3];
            double[] b = new double[3];
            double hMin = double.MaxValue, hMax = double.MinValue, hSum = 0;
            foreach (Hit h in m.Hits)
            {
                double x = V.Dot(h.Surface, u), y = V.Dot(h.Surface, w), z = V.Dot(h.Surface, axis);
                double[] row = { x, y, 1 };
                for (int r = 0; r < 3; r++)
                {
                    for (int c = 0; c < 3; c++) a[r, c] += row[r] * row[c];
                    b[r] -= row[r] * (x * x + y * y);
                }
                hMin = Math.Min(hMin, z); hMax = Math.Max(hMax, z); hSum += z;
            }
            m.Vector = axis;
            double[] s = Solve(a, b);
            if (m.Hits.Count < 3 || s == null) return;
            double cx = -s[0] / 2, cy = -s[1] / 2, radius = Math.Sqrt(Math.Max(cx * cx + cy * cy - s[2], 0));
            m.Point = cx * u + cy * w + (hSum / m.Hits.Count) * axis;
            m.Diameter = 2 * radius;
            m.Length = hMax - hMin;
            m.FormMax = double.MinValue;
            m.FormMin = double.MaxValue;
            foreach (Hit h in m.Hits)
            {
                double d = Math.Sqrt(Math.Pow(V.Dot(h.Surface, u) - cx, 2) + Math.Pow(V.Dot(h.Surface, w) - cy, 2)) - radius;
                m.FormMax = Math.Max(m.FormMax, d);
                m.FormMin = Math.Min(m.FormMin, d);
            }
        }

        private static double[,] Covariance(List<Hit> hits, Func<Hit, V> of)
        {
            V mean = new V(0, 0, 0);
            foreach (Hit h in hits) mean = mean + (1.0 / hits.Count) * of(h);
            double[,] c = new double[3, 3];
            foreach (Hit h in hits)
            {
                V d = of(h) - mean;
                double[] e = { d.X, d.Y, d.Z };
                for (int r = 0; r < 3; r++)
                    for (int k = 0; k < 3; k++) c[r, k] += e[r] * e[k];
            }
            return c;
        }

        private static double Trace(double[,] c)
        {
            return c[0, 0] + c[1, 1] + c[2, 2];
        }

        // The eigenvector of the smallest eigenvalue of a symmetric 3x3 matrix (Jacobi).
        private static V Smallest(double[,] input)
        {
            double[,] a = (double[,])input.Clone();
            double[,] v = { { 1, 0, 0 }, { 0, 1, 0 }, { 0, 0, 1 } };
            for (int sweep = 0; sweep < 50; sweep++)
            {
                double off = Math.Abs(a[0, 1]) + Math.Abs(a[0, 2]) + Math.Abs(a[1, 2]);
                if (off < 1e-15) break;
                for (int p = 0; p < 2; p++)
                    for (int q = p + 1; q < 3; q++)
                    {
                        if (Math.Abs(a[p, q]) < 1e-300) continue;
                        double theta = (a[q, q] - a[p, p]) / (2 * a[p, q]);
                        double t = Math.Sign(theta == 0 ? 1 : theta) / (Math.Abs(theta) + Math.Sqrt(theta * theta + 1));
                        double cs = 1 / Math.Sqrt(t * t + 1), sn = t * cs;
                        for (int k = 0; k < 3; k++)
                        {
                            double akp = a[k, p], akq = a[k, q];
                            a[k, p] = cs * akp - sn * akq;
                            a[k, q] = sn * akp + cs * akq;
                        }
                        for (int k = 0; k < 3; k++)
                        {
                            double apk = a[p, k], aqk = a[q, k];
                            a[p, k] = cs * apk - sn * aqk;
                            a[q, k] = sn * apk + cs * aqk;
                        }
                        for (int k = 0; k < 3; k++)
                        {
                            double vkp = v[k, p], vkq = v[k, q];
                            v[k, p] = cs * vkp - sn * vkq;
                            v[k, q] = sn * vkp + cs * vkq;
                        }
                    }
            }
            int min = 0;
            for (int i = 1; i < 3; i++) if (a[i, i] < a[min, min]) min = i;
            return new V(v[0, min], v[1, min], v[2, min]).Unit;
        }

        private static double[] Solve(double[,] a, double[] b)
        {
            double det = Det(a);
            if (Math.Abs(det) < 1e-18) return null;
            double[] x = new double[3];
            for (int c = 0; c < 3; c++)
            {
                double[,] m = (double[,])a.Clone();
                for (int r = 0; r < 3; r++) m[r, c] = b[r];
                x[c] = Det(m) / det;
            }
            return x;
        }

        private static double Det(double[,] m)
        {
            return m[0, 0] * (m[1, 1] * m[2, 2] - m[1, 2] * m[2, 1]) - m[0, 1] * (m[1, 0] * m[2, 2] - m[1, 2] * m[2, 0])
                + m[0, 2] * (m[1, 0] * m[2, 1] - m[1, 1] * m[2, 0]);
        }

        // Constructed features: mid point of two features, origin point and XY plane of the
        // alignment, a generic point from its fields, a best fit circle through listed features.
        private void Construct(Command cmd)
        {
            Measured m = new Measured();
            V z = ToMachine(new V(0, 0, 1), true).Unit;
            switch (cmd.Type)
            {
                case OBTYPE.CONST_MID_PNT:
                    List<string> names = new List<string>(cmd.Feature.InputFeatures);
                    if (names.Count < 2)
                    {
                        names.Add(cmd.GetTextAt0(ENUM_FIELD_TYPES.FIELD_TYPE, 1));
                        names.Add(cmd.GetTextAt0(ENUM_FIELD_TYPES.FIELD_TYPE, 2));
                        names.RemoveAll(s => s == "");
                    }
                    if (names.Count < 2) throw new SimulationException("The mid point " + cmd.ID + " needs two features.");
                    Measured a = Feature(names[0]), b = Feature(names[1]);
                    m.Point = 0.5 * (a.Point + b.Point);
                    V sum = a.Vector + b.Vector;
                    m.Vector = sum.Length > 1e-9 ? sum.Unit : a.Vector;
                    break;
                case OBTYPE.CONST_ORIG_PNT:
                case OBTYPE.CONST_ALN_PLN:
                    m.Point = ToMachine(new V(0, 0, 0), false);
                    m.Vector = z;
                    break;
                case OBTYPE.GENERIC_FEATURE:
                    V p, v;
                    if (!Nominal(cmd, out p, out v)) p = new V(0, 0, 0);
                    m.Point = ToMachine(p, false);
                    m.Vector = ToMachine(v, true).Unit;
                    break;
                case OBTYPE.CONST_BF_CIRCLE:
                    if (cmd.ID == "")
                        cmd.ID = cmd.GetTextAt0((ENUM_FIELD_TYPES)BestFitName) != "" ? cmd.GetTextAt0((ENUM_FIELD_TYPES)BestFitName)
                            : cmd.GetTextAt0(ENUM_FIELD_TYPES.LST_INPUT1_FEATURE);
                    List<string> inputs = new List<string>(cmd.Feature.InputFeatures);
                    inputs.Add(cmd.GetTextAt0((ENUM_FIELD_TYPES)BestFitPoints, 1));
                    inputs.Add(cmd.GetTextAt0(ENUM_FIELD_TYPES.LST_INPUT_FEATURE1, 1));
                    foreach (string input in inputs)
                    {
                        if (input.Trim() == "") continue;
                        object value = Eval(input);
                        List<Measured> list = value as List<Measured>;
                        if (list == null) list = new List<Measured> { AsFeature(Value(value), input) };
                        foreach (Measured f in list)
                            m.Hits.Add(new Hit { Surface = f.Point, Normal = f.Vector, Centre = f.Point, Alignment = current, Compensated = true });
                    }
                    FitCircle(m, z);
                    break;
            }
            m.TheoPoint = m.Point;
            m.TheoVector = m.Vector;
            Finish(cmd, m);
        }

        private void Dimension(Command cmd)
        {
            DimensionCmd dim = cmd.DimensionCommand;
            Measured a = Feature(cmd.GetTextAt0(ENUM_FIELD_TYPES.OBF_FLD_DIM_SLTN_ID1, 1));
            if (cmd.Type == OBTYPE.DIMENSION_LOCATION_D)
            {
                dim.Measured = a.Diameter;
                dim.Max = a.FormMax;
                dim.Min = a.FormMin;
            }
            else
            {
                Measured b = Feature(cmd.GetTextAt0(ENUM_FIELD_TYPES.OBF_FLD_DIM_SLTN_ID1, 2));
                PointData pa = a.InAlignment(current), pb = b.InAlignment(current);
                dim.Measured = Math.Sqrt(Math.Pow(pa.X - pb.X, 2) + Math.Pow(pa.Y - pb.Y, 2));
                dim.Max = dim.Min = 0;
            }
        }

        #endregion

        #region Tips

        /// <summary>The tips of a probe file: plain text, one tip a line, "ID I J K diameter"
        /// (lines starting with # are remarks); looked up as given, with ".prb", in the host's
        /// LoadProbeUserSearchDirectory and beside the part program. No file: no tips.</summary>
        public List<Tip> ProbeFile(string name)
        {
            List<Tip> tips = new List<Tip>();
            string path = FindFile(name, ".prb", "LoadProbeUserSearchDirectory");
            if (path == null) return tips;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] t = line.Split(new[] { ' ', '\t', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                double i, j, k, d;
                if (t.Length >= 5 && !t[0].StartsWith("#") && double.TryParse(t[1], NumberStyles.Float, CultureInfo.InvariantCulture, out i)
                    && double.TryParse(t[2], NumberStyles.Float, CultureInfo.InvariantCulture, out j)
                    && double.TryParse(t[3], NumberStyles.Float, CultureInfo.InvariantCulture, out k)
                    && double.TryParse(t[4], NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                    tips.Add(new Tip(t[0], i, j, k, d));
            }
            return tips;
        }

        private IEnumerable<Tip> AllTips()
        {
            Probes probes = program.Probes;
            for (int p = 1; p <= probes.Count; p++)
                foreach (Tip t in probes.Item(p).Tips.List) yield return t;
        }

        // A tip by name, or by direction (the vector fields, part coordinates): the probe's tip
        // of that direction, else a new angle of the wrist named T1A<tilt>B<turn>, with the
        // diameter of the tip in use. The command then names the tip it set.
        private void ChangeTip(Command cmd)
        {
            double diam = TipRadius * 2;
            ActiveTip active = cmd.ActiveTipCommand;
            Tip found = null;
            if (!string.IsNullOrEmpty(active.TipID))
            {
                foreach (Tip t in AllTips())
                    if (string.Equals(t.ID, active.TipID, StringComparison.OrdinalIgnoreCase)) found = t;
                if (found == null)
                {
                    V d = tip != null ? new V(tip.IJK.I, tip.IJK.J, tip.IJK.K) : new V(0, 0, 1);
                    found = new Tip(active.TipID, d.X, d.Y, d.Z, diam);
                }
            }
            else
            {
                string i = cmd.Latest(ENUM_FIELD_TYPES.OBF_FLD_TIP_X, ENUM_FIELD_TYPES.FIELD_ANGLE_VECTOR_X);
                string j = cmd.Latest(ENUM_FIELD_TYPES.OBF_FLD_TIP_Y, ENUM_FIELD_TYPES.FIELD_ANGLE_VECTOR_Y);
                string k = cmd.Latest(ENUM_FIELD_TYPES.OBF_FLD_TIP_Z, ENUM_FIELD_TYPES.FIELD_ANGLE_VECTOR_Z);
                V d = ToMachine(new V(i != null ? Num(i) : 0, j != null ? Num(j) : 0, k != null ? Num(k) : 1), true).Unit;
                foreach (Tip t in AllTips())
                    if (found == null && V.Dot(new V(t.IJK.I, t.IJK.J, t.IJK.K).Unit, d) > 0.99999) found = t;
                if (found == null)
                {
                    string name = cmd.GetTextAt0(ENUM_FIELD_TYPES.OBF_FLD_CMD_ID);
                    if (name == "" || name.StartsWith("T1A", StringComparison.OrdinalIgnoreCase))
                    {
                        double tilt = Math.Round(Math.Acos(Math.Max(-1, Math.Min(1, d.Z))) * 180 / Math.PI);
                        double turn = tilt == 0 ? 0 : Math.Round(Math.Atan2(d.Y, d.X) * 180 / Math.PI);
                        name = string.Format(CultureInfo.InvariantCulture, "T1A{0}B{1}", tilt, turn);
                    }
                    found = new Tip(name, d.X, d.Y, d.Z, diam);
                }
            }
            tip = found;
            active.TipID = found.ID;
        }

        #endregion

        #region Alignments

        private static int AxisIndex(ENUM_AXIS_TYPE axis)
        {
            switch (axis)
            {
                case ENUM_AXIS_TYPE.XAXIS: return 0;
                case ENUM_AXIS_TYPE.YAXIS: return 1;
                default: return 2;
            }
        }

        private static V Row(DmisMatrix m, int r) { return new V(m.axes[r, 0], m.axes[r, 1], m.axes[r, 2]); }

        private static void SetRow(DmisMatrix m, int r, V v)
        {
            m.axes[r, 0] = v.X; m.axes[r, 1] = v.Y; m.axes[r, 2] = v.Z;
        }

        private static V Origin(DmisMatrix m) { return new V(m.origin[0], m.origin[1], m.origin[2]); }

        private static void SetOrigin(DmisMatrix m, V o)
        {
            m.origin[0] = o.X; m.origin[1] = o.Y; m.origin[2] = o.Z;
        }

        // The alignment steps. A start opens the alignment (from its InitID, STARTUP being the
        // machine axes, else from the alignment in effect), the steps change it, the end puts it
        // in effect. A level turns the axis onto the feature's vector; a rotation (about an axis)
        // turns the axis onto the line from the first feature to the second; an origin moves the
        // origin along the axis onto the feature. A step without FeatID takes its own ID as the
        // feature (FormCYGAlign.CylAlign names them so); a rotation without a second feature levels.
        private void Align(Command cmd)
        {
            AlignCmnd a = cmd.AlignmentCommand;
            if (cmd.Type == OBTYPE.MNT_ALIGN)
            {
                workingId = cmd.ID;
                if (string.IsNullOrEmpty(a.InitID)) working = current.Copy();
                else if (string.Equals(a.InitID, "STARTUP", StringComparison.OrdinalIgnoreCase)) working = new DmisMatrix();
                else working = AlignmentNamed(a.InitID) ?? Missing(a.InitID);
                a.MachineToPartMatrix = working.Copy();
                return;
            }
            if (cmd.Type == OBTYPE.END_ALIGN)
            {
                EndAlignment(cmd);
                return;
            }
            if (working == null)
            {
                working = current.Copy();
                workingId = currentId;
            }
            string feat = !string.IsNullOrEmpty(a.FeatID) ? a.FeatID : cmd.ID;
            int axis = AxisIndex(a.AXIS);
            switch (cmd.Type)
            {
                case OBTYPE.OBTYPE_ALIGNPLANE:
                    Level(axis, Feature(feat).Vector);
                    break;
                case OBTYPE.MNT_ALIGN_TX:
                    MoveOrigin(axis, Feature(feat).Point);
                    break;
                case OBTYPE.MNT_ALIGN_ROTATE:
                    if (string.IsNullOrEmpty(a.FeatID2)) Level(axis, Feature(feat).Vector);
                    else Rotate(axis, AxisIndex(a.AboutAxis), Feature(feat).Point, Feature(a.FeatID2).Point);
                    break;
                case OBTYPE.OB_ALN_CMND:
                    if (a.AXIS == ENUM_AXIS_TYPE.NO_AXIS) Level(2, Feature(feat).Vector);
                    MoveOrigin(a.AXIS == ENUM_AXIS_TYPE.NO_AXIS ? 2 : axis, Feature(feat).Point);
                    break;
                case OBTYPE.OB_ALN_CMND_1PT:
                    SetOrigin(working, Feature(feat).Point);
                    break;
                case OBTYPE.OB_MOVE_CMND:
                    SetOrigin(working, Origin(working) + a.Offset * Row(working, 2));
                    break;
                case OBTYPE.MNT_ALIGN_ROTATE_OFFSET:
                    double angle = Num(cmd.GetTextAt0(ENUM_FIELD_TYPES.OBF_FLD_ALIGN_OFFSET_ANGLE)) * Math.PI / 180;
                    int about = AxisIndex(a.AboutAxis), p = (about + 1) % 3, q = (about + 2) % 3;
                    V up = Row(working, p), uq = Row(working, q);
                    SetRow(working, p, Math.Cos(angle) * up + Math.Sin(angle) * uq);
                    SetRow(working, q, -Math.Sin(angle) * up + Math.Cos(angle) * uq);
                    break;
            }
            a.MachineToPartMatrix = working.Copy();
        }

        private void Level(int axis, V v)
        {
            int b = (axis + 1) % 3, c = (axis + 2) % 3;
            v = v.Unit;
            V other = Row(working, b) - V.Dot(Row(working, b), v) * v;
            if (other.Length < 1e-9) other = V.Cross(Row(working, c), v);
            SetRow(working, axis, v);
            SetRow(working, b, other.Unit);
            SetRow(working, c, V.Cross(v, other.Unit));
        }

        private void Rotate(int axis, int about, V from, V to)
        {
            V b = Row(working, about);
            V d = (to - from) - V.Dot(to - from, b) * b;
            if (d.Length < 1e-12) throw new SimulationException("The rotation has no direction (both features lie on the axis).");
            SetRow(working, axis, d.Unit);
            int c = 3 - axis - about;
            SetRow(working, c, V.Cross(Row(working, (c + 1) % 3), Row(working, (c + 2) % 3)));
        }

        private void MoveOrigin(int axis, V point)
        {
            V a = Row(working, axis), o = Origin(working);
            SetOrigin(working, o + V.Dot(point - o, a) * a);
        }

        private void EndAlignment(Command cmd)
        {
            if (working == null) working = current.Copy();
            current = working;
            currentId = string.IsNullOrEmpty(workingId) ? currentId : workingId;
            lock (alignments) alignments[currentId] = current;
            working = null;
            if (cmd != null)
            {
                if (cmd.ID == "") cmd.ID = currentId;
                cmd.AlignmentCommand.MachineToPartMatrix = current.Copy();
            }
        }

        private DmisMatrix Missing(string name)
        {
            throw new SimulationException("The alignment " + name + " was not found.");
        }

        private void RecallAlignment(Command cmd)
        {
            AlignCmnd a = cmd.AlignmentCommand;
            string spec = !string.IsNullOrEmpty(a.ExternalFileID) ? a.ExternalFileID : a.ExternalID;
            current = AlignmentNamed(spec) ?? Missing(spec);
            string file, id;
            Split(spec, out file, out id);
            currentId = !string.IsNullOrEmpty(a.ExternalID) ? a.ExternalID : id;
            lock (alignments) alignments[currentId] = current;
            if (cmd.ID == "") cmd.ID = currentId;
            a.MachineToPartMatrix = current.Copy();
        }

        private void SaveAlignment(Command cmd)
        {
            AlignCmnd a = cmd.AlignmentCommand;
            string name = a.ExternalFileID;
            string path = FindFile(name, ".aln", "RecallAlignUserSearchDirectory") ?? NewFile(name, ".aln", "RecallAlignUserSearchDirectory");
            string id = !string.IsNullOrEmpty(a.ExternalID) ? a.ExternalID : currentId;
            lock (alignFiles)
            {
                List<KeyValuePair<string, DmisMatrix>> file = ReadAlignFile(path) ?? new List<KeyValuePair<string, DmisMatrix>>();
                file.RemoveAll(e => string.Equals(e.Key, id, StringComparison.OrdinalIgnoreCase));
                file.Add(new KeyValuePair<string, DmisMatrix>(id, current));
                List<string> lines = new List<string> { "# alignment file of the PCDLRN stand-in: ID, X axis, Y axis, Z axis, origin" };
                foreach (KeyValuePair<string, DmisMatrix> e in file)
                {
                    List<string> t = new List<string> { e.Key };
                    foreach (double d in e.Value.axes) t.Add(d.ToString("R", CultureInfo.InvariantCulture));
                    foreach (double d in e.Value.origin) t.Add(d.ToString("R", CultureInfo.InvariantCulture));
                    lines.Add(string.Join(" ", t.ToArray()));
                }
                File.WriteAllLines(path, lines.ToArray());
                alignFiles[path] = new KeyValuePair<DateTime, List<KeyValuePair<string, DmisMatrix>>>(File.GetLastWriteTimeUtc(path), file);
            }
            lock (alignments) alignments[id] = current;
            program.AlnFileFullName = path;
            a.MachineToPartMatrix = current.Copy();
        }

        private static List<KeyValuePair<string, DmisMatrix>> ReadAlignFile(string path)
        {
            lock (alignFiles)
            {
                if (!File.Exists(path)) return null;
                DateTime written = File.GetLastWriteTimeUtc(path);
                KeyValuePair<DateTime, List<KeyValuePair<string, DmisMatrix>>> known;
                if (alignFiles.TryGetValue(path, out known) && known.Key == written)
                    return new List<KeyValuePair<string, DmisMatrix>>(known.Value);
                List<KeyValuePair<string, DmisMatrix>> file = new List<KeyValuePair<string, DmisMatrix>>();
                foreach (string line in File.ReadAllLines(path))
                {
                    string[] t = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (t.Length != 13 || t[0].StartsWith("#")) continue;
                    DmisMatrix m = new DmisMatrix();
                    for (int i = 0; i < 9; i++) m.axes[i / 3, i % 3] = double.Parse(t[1 + i], CultureInfo.InvariantCulture);
                    for (int i = 0; i < 3; i++) m.origin[i] = double.Parse(t[10 + i], CultureInfo.InvariantCulture);
                    file.Add(new KeyValuePair<string, DmisMatrix>(t[0], m));
                }
                alignFiles[path] = new KeyValuePair<DateTime, List<KeyValuePair<string, DmisMatrix>>>(written, file);
                return new List<KeyValuePair<string, DmisMatrix>>(file);
            }
        }

        // "file:ID" at the first colon that is no drive letter's.
        private static void Split(string spec, out string file, out string id)
        {
            file = null;
            id = spec;
            for (int i = 0; i < spec.Length; i++)
            {
                if (spec[i] != ':') continue;
                bool drive = i == 1 || (i >= 2 && spec[i - 2] == ':');
                if (drive && i + 1 < spec.Length && (spec[i + 1] == '\\' || spec[i + 1] == '/')) continue;
                file = spec.Substring(0, i);
                id = spec.Substring(i + 1);
                return;
            }
        }

        /// <summary>
        /// The alignment of this name: "file:ID" of an alignment file (the ID compared without
        /// case and folder; a file of one alignment gives it), else an alignment ID of the
        /// program; null when there is none.
        /// </summary>
        public DmisMatrix AlignmentNamed(string spec)
        {
            if (string.IsNullOrEmpty(spec)) return null;
            string file, id;
            Split(spec, out file, out id);
            DmisMatrix m;
            string path = file != null ? FindFile(file, ".aln", "RecallAlignUserSearchDirectory") : null;
            List<KeyValuePair<string, DmisMatrix>> entries = path != null ? ReadAlignFile(path) : null;
            if (entries == null)
                lock (alignments) return alignments.TryGetValue(id, out m) ? m.Copy() : null;
            string stem = Path.GetFileNameWithoutExtension(Local(id));
            foreach (KeyValuePair<string, DmisMatrix> e in entries)
                if (string.Equals(e.Key, id, StringComparison.OrdinalIgnoreCase) || string.Equals(e.Key, stem, StringComparison.OrdinalIgnoreCase))
                    return e.Value.Copy();
            return entries.Count == 1 ? entries[0].Value.Copy() : null;
        }

        #endregion

        #region Files

        // Windows paths as the callers write them (backslashes, upper-cased folders) on this
        // system: separators turned and each part matched without case.
        private static string Local(string path)
        {
            if (Path.DirectorySeparatorChar != '\\') path = path.Replace('\\', Path.DirectorySeparatorChar);
            return path;
        }

        private static string FixCase(string path)
        {
            if (File.Exists(path) || Directory.Exists(path)) return path;
            string dir = Path.GetDirectoryName(path), name = Path.GetFileName(path);
            if (string.IsNullOrEmpty(dir) || string.IsNullOrEmpty(name)) return path;
            dir = FixCase(dir);
            if (Directory.Exists(dir))
                foreach (string entry in Directory.GetFileSystemEntries(dir))
                    if (string.Equals(Path.GetFileName(entry), name, StringComparison.OrdinalIgnoreCase)) return entry;
            return Path.Combine(dir, name);
        }

        private IEnumerable<string> Folders(string registryKey)
        {
            string dir = program.Parent.Parent.GetRegistryString("Option", registryKey, "");
            if (dir.Trim() != "") yield return FixCase(Local(dir).TrimEnd(Path.DirectorySeparatorChar));
            if (!string.IsNullOrEmpty(program.PartprogPath)) yield return FixCase(Local(program.PartprogPath));
            yield return Environment.CurrentDirectory;
        }

        private string FindFile(string name, string extension, string registryKey)
        {
            if (string.IsNullOrEmpty(name)) return null;
            name = Local(name.Trim());
            List<string> names = new List<string> { name };
            if (Path.GetExtension(name) == "") names.Add(name + extension);
            foreach (string n in names)
            {
                if (Path.IsPathRooted(n))
                {
                    string p = FixCase(n);
                    if (File.Exists(p)) return p;
                    continue;
                }
                foreach (string dir in Folders(registryKey))
                {
                    string p = FixCase(Path.Combine(dir, n));
                    if (File.Exists(p)) return p;
                }
            }
            return null;
        }

        private string NewFile(string name, string extension, string registryKey)
        {
            name = Local((name ?? "").Trim());
            if (Path.GetExtension(name) == "") name += extension;
            if (Path.IsPathRooted(name)) return FixCase(name);
            foreach (string dir in Folders(registryKey))
                if (Directory.Exists(dir)) return Path.Combine(dir, name);
            return Path.GetFullPath(name);
        }

        #endregion

        #region Expressions

        // A feature of the program by name: the one measured last (its passes for NAME[n]).
        private Command FeatureCommand(string name)
        {
            Command best = null;
            foreach (Command c in program.Commands.List.ToArray())
                if (c.IsFeature && c.Feature.Result.IsMeasured && string.Equals(c.ID, name, StringComparison.OrdinalIgnoreCase)
                    && (best == null || c.Feature.Result.Sequence > best.Feature.Result.Sequence))
                    best = c;
            return best;
        }

        private Measured Feature(string name)
        {
            if (string.IsNullOrEmpty(name)) throw new SimulationException("A step names no feature.");
            return AsFeature(Value(Eval(name)), name);
        }

        private static Measured AsFeature(object value, string name)
        {
            Measured m = value as Measured;
            if (m == null) throw new SimulationException("The feature " + name + " was not measured.");
            return m;
        }

        private static bool Truth(object value)
        {
            string s = value as string;
            if (s != null) return s != "";
            return ToNumber(value) != 0;
        }

        private static double ToNumber(object value)
        {
            if (value is double) return (double)value;
            string s = value as string;
            double d;
            if (s != null && double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return d;
            throw new SimulationException("A value is not a number: " + value);
        }

        /// <summary>
        /// Evaluates an expression of the program: numbers, "strings", variables, features and
        /// their members (X Y Z I J K, TX..TK the nominal, D R L, HIT[n].X.., and C1.INPUT of a
        /// yes/no comment), NAME[n] (a variable's array element or a feature's n-th pass),
        /// NAME[a..b] (passes a to b), + - * / ^, comparisons (== = <> != < <= > >=), AND, OR,
        /// and the functions SQRT SIN COS TAN ASIN ACOS ATAN ATAN2 ABS ARRAY GETSETTING (angles in
        /// radians). Point values are given in the alignment in effect.
        /// </summary>
        public object Eval(string text)
        {
            if (text == null) throw new SimulationException("An expression is missing.");
            Parser p = new Parser(this, text);
            object v = p.Or();
            p.Skip();
            if (p.Pos < text.Length) throw new SimulationException("Cannot read the expression " + text + ".");
            return v;
        }

        private object Member(object value, string member, string text)
        {
            Measured m = value as Measured;
            if (m != null)
            {
                PointData p = m.InAlignment(current);
                PointData t = new PointData(m.TheoPoint.X, m.TheoPoint.Y, m.TheoPoint.Z, m.TheoVector.X, m.TheoVector.Y, m.TheoVector.Z);
                current.TransformDataForward(ref t, ENUM_TRANSFORMATION_TYPES.DMIS_MATRIX_ROTANDXLATE, ENUM_PLANE_TYPE.DMIS_NONE);
                switch (member.ToUpperInvariant())
                {
                    case "X": return p.X;
                    case "Y": return p.Y;
                    case "Z": return p.Z;
                    case "I": return p.I;
                    case "J": return p.J;
                    case "K": return p.K;
                    case "TX": return t.X;
                    case "TY": return t.Y;
                    case "TZ": return t.Z;
                    case "TI": return t.I;
                    case "TJ": return t.J;
                    case "TK": return t.K;
                    case "D": return m.Diameter;
                    case "R": return m.Diameter / 2;
                    case "L": return m.Length;
                    case "NUMHITS": return (double)m.Hits.Count;
                    case "HIT": return m.Hits;
                }
            }
            Hit h = value as Hit;
            if (h != null)
            {
                PointData p = new PointData(h.Surface.X, h.Surface.Y, h.Surface.Z, h.Normal.X, h.Normal.Y, h.Normal.Z);
                current.TransformDataForward(ref p, ENUM_TRANSFORMATION_TYPES.DMIS_MATRIX_ROTANDXLATE, ENUM_PLANE_TYPE.DMIS_NONE);
                switch (member.ToUpperInvariant())
                {
                    case "X": return p.X;
                    case "Y": return p.Y;
                    case "Z": return p.Z;
                    case "I": return p.I;
                    case "J": return p.J;
                    case "K": return p.K;
                }
            }
            CommentCmd c = value as CommentCmd;
            if (c != null && member.ToUpperInvariant() == "INPUT") return c.Input;
            throw new SimulationException("Cannot read " + member + " in " + text + ".");
        }

        private object Name(string name, string text)
        {
            object v;
            if (variables.TryGetValue(name, out v)) return v;
            Command f = FeatureCommand(name);
            if (f != null) return f;
            foreach (Command c in program.Commands.List.ToArray())
                if (c.IsComment && string.Equals(c.ID, name, StringComparison.OrdinalIgnoreCase)) return c.Remark;
            throw new SimulationException("Unknown name " + name + " in " + text + ".");
        }

        private static object Value(object v)
        {
            Command c = v as Command;
            return c != null ? c.Feature.Result : v;
        }

        private object Call(string name, List<object> args, string text)
        {
            Func<int, double> arg = i => ToNumber(Value(args[i]));
            switch (name.ToUpperInvariant())
            {
                case "SQRT": return Math.Sqrt(arg(0));
                case "SIN": return Math.Sin(arg(0));
                case "COS": return Math.Cos(arg(0));
                case "TAN": return Math.Tan(arg(0));
                case "ASIN": return Math.Asin(arg(0));
                case "ACOS": return Math.Acos(arg(0));
                case "ATAN": return args.Count > 1 ? Math.Atan2(arg(0), arg(1)) : Math.Atan(arg(0));
                case "ATAN2": return Math.Atan2(arg(0), arg(1));
                case "ABS": return Math.Abs(arg(0));
                case "ARRAY":
                    double[] a = new double[args.Count];
                    for (int i = 0; i < a.Length; i++) a[i] = arg(i);
                    return a;
                case "GETSETTING":
                    string s = Convert.ToString(Value(args[0]), CultureInfo.InvariantCulture);
                    System.Text.RegularExpressions.Match lang = System.Text.RegularExpressions.Regex.Match(s, @"LangStr\((.*)\)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    return lang.Success ? lang.Groups[1].Value : "";
            }
            throw new SimulationException("Unknown function " + name + " in " + text + ".");
        }

        private object Index(object v, double index, string text)
        {
            int n = (int)Math.Round(index);
            double[] array = v as double[];
            if (array != null)
            {
                if (n < 1 || n > array.Length) throw new SimulationException("Index " + n + " out of range in " + text + ".");
                return array[n - 1];
            }
            Command c = v as Command;
            if (c != null)
            {
                Command pass = c.Item(n);
                if (pass == null) throw new SimulationException("There is no pass " + n + " in " + text + ".");
                return pass.Feature.Result;
            }
            List<Hit> hits = v as List<Hit>;
            if (hits != null)
            {
                if (n < 1 || n > hits.Count) throw new SimulationException("There is no hit " + n + " in " + text + ".");
                return hits[n - 1];
            }
            throw new SimulationException("Cannot index in " + text + ".");
        }

        private List<Measured> Range(object v, double from, double to, string text)
        {
            Command c = v as Command;
            if (c == null) throw new SimulationException("A range needs a feature in " + text + ".");
            List<Measured> list = new List<Measured>();
            for (int n = (int)from; n <= (int)to; n++)
            {
                Command pass = c.Item(n);
                if (pass != null) list.Add(pass.Feature.Result);
            }
            return list;
        }

        private static bool Equal(object a, object b)
        {
            if (a is string || b is string)
                return string.Equals(Convert.ToString(a, CultureInfo.InvariantCulture).Trim(), Convert.ToString(b, CultureInfo.InvariantCulture).Trim(), StringComparison.OrdinalIgnoreCase);
            return Math.Abs(ToNumber(a) - ToNumber(b)) < 1e-9;
        }

        private class Parser
        {
            private readonly Simulation sim;
            private readonly string text;
            public int Pos;

            public Parser(Simulation sim, string text)
            {
                this.sim = sim;
                this.text = text;
            }

            public void Skip()
            {
                while (Pos < text.Length && char.IsWhiteSpace(text[Pos])) Pos++;
            }

            private bool Take(string token)
            {
                Skip();
                if (string.Compare(text, Pos, token, 0, token.Length, StringComparison.OrdinalIgnoreCase) != 0) return false;
                if (char.IsLetter(token[0]) && Pos + token.Length < text.Length && char.IsLetterOrDigit(text[Pos + token.Length])) return false;
                Pos += token.Length;
                return true;
            }

            public object Or()
            {
                object v = And();
                while (Take("OR") || Take("||"))
                {
                    object r = And();
                    v = Truth(Value(v)) || Truth(Value(r)) ? 1.0 : 0.0;
                }
                return v;
            }

            private object And()
            {
                object v = Compare();
                while (Take("AND") || Take("&&"))
                {
                    object r = Compare();
                    v = Truth(Value(v)) && Truth(Value(r)) ? 1.0 : 0.0;
                }
                return v;
            }

            private object Compare()
            {
                object v = Sum();
                string[] ops = { "==", "<>", "!=", "<=", ">=", "<", ">", "=" };
                foreach (string op in ops)
                {
                    if (!Take(op)) continue;
                    object a = Value(v), b = Value(Sum());
                    switch (op)
                    {
                        case "==": case "=": return Equal(a, b) ? 1.0 : 0.0;
                        case "<>": case "!=": return Equal(a, b) ? 0.0 : 1.0;
                        case "<=": return ToNumber(a) <= ToNumber(b) + 1e-9 ? 1.0 : 0.0;
                        case ">=": return ToNumber(a) >= ToNumber(b) - 1e-9 ? 1.0 : 0.0;
                        case "<": return ToNumber(a) < ToNumber(b) ? 1.0 : 0.0;
                        default: return ToNumber(a) > ToNumber(b) ? 1.0 : 0.0;
                    }
                }
                return v;
            }

            private object Sum()
            {
                object v = Product();
                while (true)
                {
                    if (Take("+")) v = ToNumber(Value(v)) + ToNumber(Value(Product()));
                    else if (Take("-")) v = ToNumber(Value(v)) - ToNumber(Value(Product()));
                    else return v;
                }
            }

            private object Product()
            {
                object v = Unary();
                while (true)
                {
                    if (Take("*")) v = ToNumber(Value(v)) * ToNumber(Value(Unary()));
                    else if (Take("/")) v = ToNumber(Value(v)) / ToNumber(Value(Unary()));
                    else return v;
                }
            }

            private object Unary()
            {
                if (Take("-")) return -ToNumber(Value(Unary()));
                if (Take("+")) return ToNumber(Value(Unary()));
                object v = Postfix();
                if (Take("^")) return Math.Pow(ToNumber(Value(v)), ToNumber(Value(Unary())));
                return v;
            }

            private object Postfix()
            {
                object v = Primary();
                while (true)
                {
                    if (Take("["))
                    {
                        double from = ToNumber(Value(Or()));
                        if (Take(".."))
                        {
                            double to = ToNumber(Value(Or()));
                            Expect("]");
                            v = sim.Range(v, from, to, text);
                        }
                        else
                        {
                            Expect("]");
                            v = sim.Index(v, from, text);
                        }
                    }
                    else if (Pos < text.Length && text[Pos] == '.' && Pos + 1 < text.Length && char.IsLetter(text[Pos + 1]))
                    {
                        Pos++;
                        v = sim.Member(Value(v), Identifier(), text);
                    }
                    else return v;
                }
            }

            private void Expect(string token)
            {
                if (!Take(token)) throw new SimulationException("Expected " + token + " in " + text + ".");
            }

            private string Identifier()
            {
                int start = Pos;
                while (Pos < text.Length && (char.IsLetterOrDigit(text[Pos]) || text[Pos] == '_')) Pos++;
                return text.Substring(start, Pos - start);
            }

            private object Primary()
            {
                Skip();
                if (Pos >= text.Length) throw new SimulationException("The expression " + text + " ends too early.");
                char ch = text[Pos];
                if (Take("("))
                {
                    object v = Or();
                    Expect(")");
                    return v;
                }
                if (ch == '"')
                {
                    int end = text.IndexOf('"', Pos + 1);
                    if (end < 0) throw new SimulationException("A string does not end in " + text + ".");
                    string s = text.Substring(Pos + 1, end - Pos - 1);
                    Pos = end + 1;
                    return s;
                }
                if (char.IsDigit(ch) || (ch == '.' && Pos + 1 < text.Length && char.IsDigit(text[Pos + 1])))
                {
                    int start = Pos;
                    while (Pos < text.Length && (char.IsDigit(text[Pos]) || (text[Pos] == '.' && !(Pos + 1 < text.Length && text[Pos + 1] == '.'))))
                        Pos++;
                    if (Pos < text.Length && (text[Pos] == 'e' || text[Pos] == 'E') && Pos + 1 < text.Length
                        && (char.IsDigit(text[Pos + 1]) || text[Pos + 1] == '-' || text[Pos + 1] == '+'))
                    {
                        Pos += 2;
                        while (Pos < text.Length && char.IsDigit(text[Pos])) Pos++;
                    }
                    return double.Parse(text.Substring(start, Pos - start), CultureInfo.InvariantCulture);
                }
                if (char.IsLetter(ch) || ch == '_')
                {
                    string name = Identifier();
                    if (Take("("))
                    {
                        List<object> args = new List<object>();
                        if (!Take(")"))
                        {
                            do args.Add(Or()); while (Take(","));
                            Expect(")");
                        }
                        return sim.Call(name, args, text);
                    }
                    return sim.Name(name, text);
                }
                throw new SimulationException("Cannot read the expression " + text + ".");
            }
        }

        #endregion
    }
}
