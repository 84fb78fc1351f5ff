// Stand-in for PCDLRN, the COM automation of the measuring host program (application, part
// programs, commands, features, hits, alignment matrices, machine, probe): a plain stand-in with
// the types and members the main program (006) and PartProgramWrapper (007) use. Nothing here is
// canned: an application keeps its registry values in memory, a command keeps the fields written
// to it, and EXECUTE runs the program on a simulated machine (PCDLRN.Sim.cs) that computes the
// hits, features, alignments and dimensions from what the program sent. Members marked "host
// side" stand for what the operator and the machine do (hits taken by hand, jog box buttons,
// yes/no answers, a deviation of the real part); the program itself does not call them.
using System;
using System.Collections.Generic;

namespace PCDLRN
{
    // Command types of the part program. The alignment steps carry the numbers FormCYGAlign casts
    // (1 start, 2 level, 4 origin, 14 rotate, 19 end); each file spells the steps its own way and
    // those names point at the same numbers: the starts OB_ALIGNMENT, OBTYPE_ALIGNDCC and AUTO_TYPE
    // (FormCYGAlign.HelixCylAlign opens DCCALIGN with it), the levels OBTYPE_ALIGNPLANE and ALIGN_IJK_Z, the
    // origins MNT_ALIGN_TX, ALIGN_ORIG_X and OBTYPE_LEVEL_TO_AXIS (FormCYGAlign.HelixAlign sets the origins
    // on DCCPLN and DCCCIR with it, after the level and the rotation), the rotations ALIGN_Y,
    // OBTYPE_CIRCLE_LINE and MNT_ALIGN_POLAR, the ends OBTYPE_STORE_TO_CURR_ALIGN and
    // DCC_ROTARY_SYS; MNT_SAVE_ALIGN is the save (ALIGN_CMND). PartProgramWrapper casts its own
    // numbers (10 recall, 61 load probe, 103 manual/DCC mode, 168 fly mode, 211 freeform scan, 602
    // vector point). The remaining types have numbers of their own from 1000 on.
    public enum OBTYPE
    {
        MNT_ALIGN = 1,
        OB_ALIGNMENT = MNT_ALIGN,
        OBTYPE_ALIGNDCC = MNT_ALIGN,
        AUTO_TYPE = MNT_ALIGN,
        OBTYPE_ALIGNPLANE = 2,
        ALIGN_IJK_Z = OBTYPE_ALIGNPLANE,
        ALIGN_ORIG_X = 4,
        MNT_ALIGN_TX = ALIGN_ORIG_X,
        OBTYPE_LEVEL_TO_AXIS = ALIGN_ORIG_X,
        MNT_ALIGN_ROTATE = 14,
        ALIGN_Y = MNT_ALIGN_ROTATE,
        OBTYPE_CIRCLE_LINE = MNT_ALIGN_ROTATE,
        MNT_ALIGN_POLAR = MNT_ALIGN_ROTATE,
        END_ALIGN = 19,
        OBTYPE_STORE_TO_CURR_ALIGN = END_ALIGN,
        DCC_ROTARY_SYS = END_ALIGN,
        ALIGN_CMND = 1000,
        MNT_SAVE_ALIGN = ALIGN_CMND,
        CLEAR_PLANE = 1002,
        COMMENT_CMND = 1003,
        CONST_ALN_PLN = 1004,
        CONST_MID_PNT = 1005,
        CONST_ORIG_PNT = 1006,
        CYLINDER_CMND = 1007,
        DIMENSION_2D = 1009,
        END_CYLINDER = 1010,
        HIT_CMND = 1011,
        MOVE_TO_POINT = 1014,
        MOVE_TO_SAFE_PLANE = 1015,
        OBTYPE_60_CMD = 1016,
        OB_ALN_CMND = 1021,
        OB_ALN_CMND_1PT = 1022,
        OB_CIRCLE = 1023,
        OB_CONE = 1024,
        OB_CYLINDER = 1025,
        OB_END_MEAS = 1026,
        OB_MOVE_CMND = 1027,
        OB_PLANE = 1028,
        OB_POINT = 1029,
        TIP_CMND = 1030,
        VARIABLE_CMND = 1031,
        VECTOR_POINT = 1032,
        BASIC_SCAN = 1033,
        CHECK_DISTANCE = 1034,
        CONST_BF_CIRCLE = 1035,
        DIMENSION_LOCATION_D = 1036,
        ELSE_BLOCK = 1037,
        END_ELSE = 1038,
        END_IF = 1039,
        END_WHILE = 1040,
        GENERIC_FEATURE = 1041,
        IF_BLOCK = 1042,
        MNT_ALIGN_ROTATE_OFFSET = 1043,
        MOVE_SPEED = 1044,
        POINT_DENSITY = 1045,
        PREHIT = 1046,
        PROBE_COMPENSATION = 1047,
        RETRACT = 1048,
        SCAN_SPEED = 1049,
        SET_CMND = 1050,
        TOUCH_SPEED = 1051,
        WHILE_BLOCK = 1052,
    }

    // Fields of a command. FormCYGAlign, FormCYGMeasure, FormMeasure and PartProgramWrapper also
    // cast plain numbers (7..9, 10..12, 16..18, 34, 58, 70, 136, 152, 171, 246); the named fields
    // have numbers of their own from 1000 on.
    public enum ENUM_FIELD_TYPES
    {
        CYL_RADIUS = 1000,
        ENUM_FIELD_DISPLAY_I = 1001,
        ENUM_FIELD_DISPLAY_J = 1002,
        ENUM_FIELD_DISPLAY_K = 1003,
        ENUM_FIELD_DISPLAY_X = 1004,
        ENUM_FIELD_DISPLAY_Y = 1005,
        ENUM_FIELD_DISPLAY_Z = 1006,
        ENUM_FIELD_GOTO_X = 1007,
        ENUM_FIELD_GOTO_Y = 1008,
        ENUM_FIELD_GOTO_Z = 1009,
        ENUM_FIELD_VECTOR_I = 1010,
        ENUM_FIELD_VECTOR_J = 1011,
        ENUM_FIELD_VECTOR_K = 1012,
        FH_CLOSEST_ITERATION = 1013,
        FH_DIST_VEC_I_COSINE = 1014,
        FH_DIST_VEC_J_COSINE = 1015,
        FH_DIST_VEC_K_COSINE = 1016,
        FH_ORIEN_UFACE_I = 1017,
        FH_ORIEN_UFACE_J = 1018,
        FH_ORIEN_UFACE_K = 1019,
        FH_ORIEN_VEC_I_COSINE = 1020,
        FH_ORIEN_VEC_J_COSINE = 1021,
        FH_ORIEN_VEC_K_COSINE = 1022,
        FH_VECTOR_TO_USE = 1023,
        FIELD_ANGLE_VECTOR_X = 1024,
        FIELD_ANGLE_VECTOR_Y = 1025,
        FIELD_ANGLE_VECTOR_Z = 1026,
        FIELD_CYLINDER_DIA = 1027,
        FIELD_CYLINDER_LEN = 1028,
        FIELD_I = 1029,
        FIELD_IPRO = 1030,
        FIELD_J = 1031,
        FIELD_JPRO = 1032,
        FIELD_K = 1033,
        FIELD_KPRO = 1034,
        FIELD_POINT_1_X = 1035,
        FIELD_POINT_1_Y = 1036,
        FIELD_POINT_1_Z = 1037,
        FIELD_SURFACE_VECTOR_X = 1038,
        FIELD_SURFACE_VECTOR_Y = 1039,
        FIELD_SURFACE_VECTOR_Z = 1040,
        FIELD_TYPE = 1041,
        FIELD_VECTOR_X = 1042,
        FIELD_VECTOR_Y = 1043,
        FIELD_VECTOR_Z = 1044,
        FIELD_X = 1045,
        FIELD_XPRO = 1046,
        FIELD_Y = 1047,
        FIELD_YPRO = 1048,
        FIELD_Z = 1049,
        FIELD_ZPRO = 1050,
        FT_ALIGN_I_NOM = 1051,
        FT_ALIGN_I_TARG = 1052,
        FT_ALIGN_J_NOM = 1053,
        FT_ALIGN_J_TARG = 1054,
        FT_ALIGN_K_NOM = 1055,
        FT_ALIGN_K_TARG = 1056,
        FT_AVERAGING = 1057,
        FT_POLAR = 1058,
        FT_X_NOM = 1059,
        FT_X_TARG = 1060,
        FT_X_TOL = 1061,
        FT_Y_NOM = 1062,
        FT_Y_TARG = 1063,
        FT_Y_TOL = 1064,
        FT_Z_NOM = 1065,
        FT_Z_TARG = 1066,
        F_APPROACH_I_COSINE = 1067,
        F_APPROACH_I_COSINE2 = 1068,
        F_APPROACH_J_COSINE = 1069,
        F_APPROACH_J_COSINE2 = 1070,
        F_APPROACH_K_COSINE = 1071,
        F_APPROACH_K_COSINE2 = 1072,
        F_DWELL_EN_FLAG = 1073,
        F_FLAG_DISCRETE_PTS = 1074,
        F_I1_COSINE = 1075,
        F_ID = 1076,
        F_J1_COSINE = 1077,
        F_K1_COSINE = 1078,
        F_MEASURE_TYPE = 1079,
        F_MEAS_RESOL = 1080,
        F_MEAS_THRESH = 1081,
        F_NO_OF_DELTA_MEAS = 1082,
        F_REPORT_FLAG = 1083,
        F_SCAN_RAD2 = 1084,
        F_STYLUS_TYPE = 1085,
        F_TYPE_LAST_MOVE = 1086,
        F_X1_COORD = 1087,
        F_X2_COORD = 1088,
        F_Y1_COORD = 1089,
        F_Y2_COORD = 1090,
        F_Z1_COORD = 1091,
        F_Z2_COORD = 1092,
        I_FIELD_I = 1093,
        I_FIELD_J = 1094,
        I_FIELD_K = 1095,
        I_FIELD_MEAS1_P1_P2 = 1096,
        I_FIELD_MEAS1_P2_P3 = 1097,
        I_FIELD_MEAS1_P3_P1 = 1098,
        I_FIELD_NOM1_P1_P2 = 1099,
        I_FIELD_NOM1_P2_P3 = 1100,
        I_FIELD_NOM1_P3_P1 = 1101,
        I_FIELD_NOM_I_OR_ROTA_X1 = 1102,
        I_FIELD_NOM_J_OR_ROTA_Y1 = 1103,
        I_FIELD_NOM_K_OR_ROTA_Z1 = 1104,
        I_FIELD_THETAWOL = 1105,
        I_FIELD_U = 1106,
        I_FIELD_V = 1107,
        LST_CALCULATE_ROUNDNESS = 1108,
        LST_D = 1109,
        LST_DIRECT_COMPUTATION = 1110,
        LST_INPUT1_FEATURE = 1111,
        LST_INPUT_FEATURE1 = 1112,
        LST_MESPOINT_NO = 1113,
        LST_MOVE_CONTROL = 1114,
        LST_RMEAS_MODE = 1115,
        LST_SAMPLE_CONTROL = 1116,
        LST_SHOWZERO_BESTFIT_VALUES = 1117,
        LST_SHOW_BESTFIT_VALUES = 1118,
        LST_SP_TEACH_MODE = 1119,
        LST_TP_TEACH_MODE = 1120,
        MOVE_I = 1121,
        MOVE_J = 1122,
        MOVE_K = 1123,
        OBF_FLD_ALIGN_MODE = 1124,
        OBF_FLD_CMD_ID = 1125,
        OBF_FLD_COMMENT = 1126,
        OBF_FLD_CYLINDER_ATTEMPTS = 1127,
        OBF_FLD_CYLINDER_OUT = 1128,
        OBF_FLD_DIM_SLTN_ID1 = 1129,
        OBF_FLD_GUT_ARTAB = 1130,
        OBF_FLD_GUT_OTOL = 1131,
        OBF_FLD_MOVE_NOM_I = 1132,
        OBF_FLD_MOVE_NOM_J = 1133,
        OBF_FLD_MOVE_NOM_K = 1134,
        OBF_FLD_MOVE_NOM_X = 1135,
        OBF_FLD_MOVE_NOM_Y = 1136,
        OBF_FLD_MOVE_NOM_Z = 1137,
        OBF_FLD_TIP_DIAMETER = 1138,
        OBF_FLD_TIP_X = 1139,
        OBF_FLD_TIP_Y = 1140,
        OBF_FLD_TIP_Z = 1141,
        OBF_FLD_VARIABLE_ID = 1142,
        OBF_FLD_VARIABLE_VAL = 1143,
        OBF_FLD_VECTOR_I = 1144,
        OBF_FLD_VECTOR_J = 1145,
        OBF_FLD_VECTOR_K = 1146,
        OBF_FLD_VECTOR_MODE = 1147,
        OBF_FLD_VECTOR_X = 1148,
        OBF_FLD_VECTOR_Y = 1149,
        OBF_FLD_VECTOR_Z = 1150,
        OBS_DIM_SIZE_OR_RADIUS = 1151,
        OBS_GUT_EINH = 1152,
        OBS_GUT_OTOL = 1153,
        OBS_OTD_NOMI = 1154,
        OBS_REF_ANGLE = 1155,
        OBS_REL_POSTN = 1156,
        OB_LABEL = 1157,
        OB_XAXIS = 1158,
        OB_YAXIS = 1159,
        OB_ZAXIS = 1160,
        PR_RADIUS = 1161,
        TOGGLE_DATA_AXIS = 1162,
        TOGGLE_DIM = 1163,
        TOGGLE_THEO = 1164,
        VPT_XAXIS = 1165,
        VPT_YAXIS = 1166,
        VPT_ZAXIS = 1167,
        OBF_FLD_ALIGN_OFFSET_ANGLE = 1168,
        OBF_FLD_BEST_FIT_MODE = 1169,
        OBF_FLD_DIM_NOMINAL = 1170,
        OBF_FLD_DIM_UNITS = 1171,
        OBF_FLD_EXPRESSION = 1172,
        OBF_FLD_INOUT = 1173,
        OBF_FLD_POINT_DENSITY = 1174,
        OBF_FLD_SCAN_SUBTYPE = 1175,
        OBF_FLD_SCAN_TYPE = 1176,
    }

    public enum ENUM_PLANE_TYPE
    {
        DMIS_NONE = 0,
        DMIS_XYPLANE = 1,
        PART_PLANE = 2,
        PLANE_TYPE_IJK = 3,
        PLANE_XYZ = 4,
        PLN_PLANE_TOP = 5,
    }

    public enum ENUM_TRANSFORMATION_TYPES
    {
        DMIS_MATRIX_ROTANDXLATE = 0,
        ENUM_TRANSFORM_POINT_ONLY = 1,
        TRANSFORM_ORIGINTOORIGIN = 2,
    }

    public enum ENUM_PCD_COMMENT_TYPES
    {
        PCD_DOCU_COMMENT = 0,
        PCD_OPER_NOTE = 1,
        PCD_PROGRAM_COMMENT = 2,
        PCD_YESNO_COMMENT = 3,
    }

    public enum FDATA_COORDSYS
    {
        ALIGNCOORD = 0,
        CS_DEFAULT = 1,
        DMIS_FDATA_PRTCOORSYS = 2,
    }

    public enum FDATA_DATASET
    {
        DMIS_FDATA_PNT = 0,
        DS_WORKSET = 1,
        FDSNAL = 2,
        FD_MEAS = 3,
    }

    public enum FHITDATA_TYPES
    {
        AVEKDATA = 0,
        DMIS_FHITDATA_LOCATION = 1,
        DMIS_FHITDATA_ORIENTATION = 2,
        PTDATA = 3,
        PVT_IJK = 4,
        PVT_XYZ = 5,
    }

    public enum FDATA_TYPES
    {
        PVT_ELETITA = 0,
    }

    public enum FPOINT_TYPES
    {
        FP_PT = 0,
    }

    public enum FVECTOR_TYPES
    {
        FV_IJK = 0,
    }

    // Axes of an alignment step, numbered as FormCYGAlign's casts use them (level on 0 = Z, rotate
    // 1 = X about 0 = Z, translate 0 = Z from the plane, 1 = X and 2 = Y from the circle).
    public enum ENUM_AXIS_TYPE
    {
        ZAXIS = 0,
        AXIS_Z = ZAXIS,
        XAXIS = 1,
        AXIS_X = XAXIS,
        X_AXIS = XAXIS,
        YAXIS = 2,
        AXIS_Y = YAXIS,
        Y_AXIS = YAXIS,
        // FormCYGAlign.HelixCylAlign names the gear axis I (level and Z origin), the rotated axis J and the
        // third axis K: the same Z, X and Y as the other steps.
        AT_I = ZAXIS,
        AT_J = XAXIS,
        AT_K = YAXIS,
        NO_AXIS = 13,
    }

    /// <summary>A point with its vector, in machine or part coordinates.</summary>
    [System.Runtime.InteropServices.ProgId("PCDLRN.PointData")]
    public class PointData
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public double I { get; set; }
        public double J { get; set; }
        public double K { get; set; }

        public PointData() { }

        public PointData(double x, double y, double z, double i, double j, double k)
        {
            X = x; Y = y; Z = z; I = i; J = j; K = k;
        }

        internal PointData Copy()
        {
            return new PointData(X, Y, Z, I, J, K);
        }
    }

    /// <summary>
    /// An alignment matrix: the part axes (unit vectors, in machine coordinates) and the part
    /// origin (in machine coordinates). Forward takes machine coordinates into part coordinates,
    /// Back takes part coordinates into machine coordinates. A new matrix is the identity.
    /// </summary>
    public class DmisMatrix
    {
        internal readonly double[,] axes = { { 1, 0, 0 }, { 0, 1, 0 }, { 0, 0, 1 } };
        internal readonly double[] origin = new double[3];

        public DmisMatrix() { }

        /// <summary>Host side: a matrix from the part's X, Y and Z axes and its origin.</summary>
        public DmisMatrix(double[] xAxis, double[] yAxis, double[] zAxis, double[] partOrigin)
        {
            for (int c = 0; c < 3; c++)
            {
                axes[0, c] = xAxis[c];
                axes[1, c] = yAxis[c];
                axes[2, c] = zAxis[c];
                origin[c] = partOrigin[c];
            }
        }

        internal DmisMatrix Copy()
        {
            DmisMatrix m = new DmisMatrix();
            Array.Copy(axes, m.axes, 9);
            Array.Copy(origin, m.origin, 3);
            return m;
        }

        /// <summary>
        /// Machine to part. ENUM_TRANSFORM_POINT_ONLY moves the point only; the other types also
        /// turn the vector. The plane type does not change the result.
        /// </summary>
        public void TransformDataForward(ref PointData data, ENUM_TRANSFORMATION_TYPES type, ENUM_PLANE_TYPE plane)
        {
            double[] p = { data.X - origin[0], data.Y - origin[1], data.Z - origin[2] };
            double[] v = { data.I, data.J, data.K };
            double[] rp = new double[3], rv = new double[3];
            for (int r = 0; r < 3; r++)
                for (int c = 0; c < 3; c++)
                {
                    rp[r] += axes[r, c] * p[c];
                    rv[r] += axes[r, c] * v[c];
                }
            Set(data, rp, rv, type);
        }

        /// <summary>Part to machine, the inverse of TransformDataForward.</summary>
        public void TransformDataBack(ref PointData data, ENUM_TRANSFORMATION_TYPES type, ENUM_PLANE_TYPE plane)
        {
            double[] p = { data.X, data.Y, data.Z };
            double[] v = { data.I, data.J, data.K };
            double[] rp = { origin[0], origin[1], origin[2] }, rv = new double[3];
            for (int r = 0; r < 3; r++)
                for (int c = 0; c < 3; c++)
                {
                    rp[r] += axes[c, r] * p[c];
                    rv[r] += axes[c, r] * v[c];
                }
            Set(data, rp, rv, type);
        }

        private static void Set(PointData data, double[] p, double[] v, ENUM_TRANSFORMATION_TYPES type)
        {
            data.X = p[0]; data.Y = p[1]; data.Z = p[2];
            if (type != ENUM_TRANSFORMATION_TYPES.ENUM_TRANSFORM_POINT_ONLY)
            {
                data.I = v[0]; data.J = v[1]; data.K = v[2];
            }
        }
    }

    /// <summary>Raised when a button of the machine's jog box is pressed, with its code (4030
    /// done, 4050 erase hit, as the callers read them).</summary>
    public delegate void MachineEvents_CommandEventHandler(int Code);
    /// <summary>Raised for each hit the operator takes by hand, in machine coordinates.</summary>
    public delegate void MachineEvents_LearnHitEventHandler(double X, double Y, double Z, double I, double J, double K);

    public interface IMachine
    {
        string Name { get; }
        PointData ProbePosition { get; }
    }

    /// <summary>
    /// A measuring machine: its name and where its probe (the ball centre) is, in machine
    /// coordinates. Its part has no deviation unless the host side sets SurfaceDeviation.
    /// </summary>
    public class Machine : IMachine
    {
        private readonly object sync = new object();
        private PointData position = new PointData();
        private readonly List<PointData> learned = new List<PointData>();

        public Machine(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        /// <summary>A copy of the probe position: changing it does not move the probe.</summary>
        public PointData ProbePosition
        {
            get { lock (sync) return position.Copy(); }
        }

        public event MachineEvents_CommandEventHandler Command;
        public event MachineEvents_LearnHitEventHandler LearnHit;

        /// <summary>
        /// Host side: where the real surface lies off the nominal one. Given a nominal surface
        /// point with its unit normal (machine coordinates), it returns the distance along the
        /// normal at which the probe touches (positive: more material). Null: no deviation.
        /// </summary>
        public Func<PointData, double> SurfaceDeviation;

        /// <summary>
        /// Host side: the operator's answer to a yes/no comment of a running program, given its
        /// text. Null: the operator takes the default button, YES.
        /// </summary>
        public Func<string, string> OperatorAnswer;

        /// <summary>Host side: a jog box button was pressed. 4050 (erase hit) also drops the last
        /// hit taken by hand.</summary>
        public void PressButton(int code)
        {
            if (code == 4050)
                lock (sync) if (learned.Count > 0) learned.RemoveAt(learned.Count - 1);
            if (Command != null) Command(code);
        }

        /// <summary>Host side: the probe has moved (ball centre, machine coordinates).</summary>
        public void MoveProbeTo(PointData where)
        {
            lock (sync) position = where.Copy();
        }

        /// <summary>
        /// Host side: the operator touches the part by hand at this surface point, the vector its
        /// outward normal (machine coordinates). LearnHit is raised; the hit waits for the next
        /// hit without a nominal of a running program, or for the feature the host makes of the
        /// hits taken (PartProgram.AddObject).
        /// </summary>
        public void TakeHit(PointData surfacePoint)
        {
            lock (sync) learned.Add(surfacePoint.Copy());
            if (LearnHit != null)
                LearnHit(surfacePoint.X, surfacePoint.Y, surfacePoint.Z, surfacePoint.I, surfacePoint.J, surfacePoint.K);
        }

        internal PointData TakeLearned()
        {
            lock (sync)
            {
                if (learned.Count == 0) return null;
                PointData p = learned[0];
                learned.RemoveAt(0);
                return p;
            }
        }

        internal List<PointData> TakeAllLearned()
        {
            lock (sync)
            {
                List<PointData> all = new List<PointData>(learned);
                learned.Clear();
                return all;
            }
        }
    }

    public interface IMachines
    {
        int Count { get; }
        Machine Item(int index);
    }

    /// <summary>The machines of the host; Item counts from 1.</summary>
    public class Machines : IMachines
    {
        private readonly List<Machine> list = new List<Machine>();

        public int Count { get { return list.Count; } }

        public Machine Item(int index)
        {
            return list[index - 1];
        }

        /// <summary>Host side: a machine is connected.</summary>
        public void Add(Machine machine)
        {
            list.Add(machine);
        }
    }

    /// <summary>Settings of the host that are also kept in its registry, section "Option".</summary>
    public class ApplicationSettings
    {
        private readonly Application app;

        internal ApplicationSettings(Application app)
        {
            this.app = app;
        }

        public int WarnOkRotPh9
        {
            get { return app.GetRegistryInt("Option", "WarnOkRotPh9", 0); }
            set { app.WriteRegistryInt("Option", "WarnOkRotPh9", value, true); }
        }

        public int WarnOkMovPh9
        {
            get { return app.GetRegistryInt("Option", "WarnOkMovPh9", 0); }
            set { app.WriteRegistryInt("Option", "WarnOkMovPh9", value, true); }
        }
    }

    public interface IApplication
    {
        bool Visible { get; set; }
        Machines Machines { get; }
        void Quit();
    }

    /// <summary>
    /// The host program. Its registry values live in memory, one value per section and name; a
    /// value never written reads back as the default the caller passes. A new host has one
    /// machine, CMM1, the name the callers look for.
    /// </summary>
    [System.Runtime.InteropServices.ProgId("PCDLRN.Application")]
    public class Application : IApplication
    {
        private readonly Dictionary<string, object> registry = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public Application() : this(4, 0)
        {
            Machines.Add(new Machine("CMM1"));
        }

        public Application(int majorVersion, int minorVersion)
        {
            MajorVersion = majorVersion;
            MinorVersion = minorVersion;
            Machines = new Machines();
            PartPrograms = new PartPrograms(this);
            ApplicationSettings = new ApplicationSettings(this);
            ApplicationEvents = new ApplicationObjectEvents();
        }

        public bool Visible { get; set; }
        public bool IsMaximized { get; private set; }
        public bool HasQuit { get; private set; }
        public bool RemotePanelMode { get; set; }
        public int MajorVersion { get; private set; }
        public int MinorVersion { get; private set; }
        public Machines Machines { get; private set; }
        public PartPrograms PartPrograms { get; private set; }
        public ApplicationSettings ApplicationSettings { get; private set; }
        public ApplicationObjectEvents ApplicationEvents { get; private set; }

        /// <summary>"major.minor", the form GetPCDVersion reads back as a number.</summary>
        public string VersionString
        {
            get { return MajorVersion + "." + MinorVersion; }
        }

        /// <summary>The part program made active last, or null.</summary>
        public PartProgram ActivePartProgram
        {
            get { return PartPrograms.Active; }
        }

        public void Maximize()
        {
            IsMaximized = true;
        }

        public void SetActive()
        {
        }

        /// <summary>The stand-in is ready at once.</summary>
        public bool WaitUntilReady(int seconds)
        {
            return true;
        }

        public void Quit()
        {
            PartPrograms.CloseAll();
            Visible = false;
            HasQuit = true;
        }

        private object Get(string section, string name)
        {
            object value;
            lock (registry)
                return registry.TryGetValue(section + "\\" + name, out value) ? value : null;
        }

        private bool Put(string section, string name, object value)
        {
            lock (registry)
                registry[section + "\\" + name] = value;
            return true;
        }

        public int GetRegistryInt(string section, string name, int defaultValue)
        {
            object value = Get(section, name);
            return value == null ? defaultValue : Convert.ToInt32(value);
        }

        public double GetRegistryDouble(string section, string name, double defaultValue)
        {
            object value = Get(section, name);
            return value == null ? defaultValue : Convert.ToDouble(value);
        }

        public string GetRegistryString(string section, string name, string defaultValue)
        {
            object value = Get(section, name);
            return value == null ? defaultValue : Convert.ToString(value);
        }

        /// <summary>The last argument (whether the value is written for the current user) does
        /// not change where the stand-in keeps it.</summary>
        public bool WriteRegistryInt(string section, string name, int value, bool currentUser)
        {
            return Put(section, name, value);
        }

        public bool WriteRegistryDouble(string section, string name, double value, bool currentUser)
        {
            return Put(section, name, value);
        }

        public bool WriteRegistryString(string section, string name, string value, bool currentUser)
        {
            return Put(section, name, value);
        }
    }

    /// <summary>The open part programs of the host; Item counts from 1.</summary>
    public class PartPrograms
    {
        private readonly List<PartProgram> list = new List<PartProgram>();

        internal PartPrograms(Application parent)
        {
            Parent = parent;
        }

        public Application Parent { get; private set; }
        public int Count { get { return list.Count; } }
        internal PartProgram Active { get; set; }

        public PartProgram Item(int index)
        {
            return list[index - 1];
        }

        /// <summary>
        /// A new part program on the named machine (null when the host has no machine of that
        /// name) with its units ("MM" or "INCH") and probe file; it becomes the active one.
        /// </summary>
        public PartProgram Add(string fullName, string units, string machineName, string probeFile)
        {
            Machine machine = null;
            for (int i = 1; i <= Parent.Machines.Count; i++)
                if (Parent.Machines.Item(i).Name == machineName) machine = Parent.Machines.Item(i);
            PartProgram program = new PartProgram(this, fullName, units, machine);
            program.PrbFileFullName = probeFile;
            list.Add(program);
            Active = program;
            return program;
        }

        /// <summary>
        /// Opens the named part program on the named machine; it becomes the active one. The
        /// stand-in keeps no part program files, so the opened program starts without commands.
        /// </summary>
        public PartProgram Open(string fullName, string machineName)
        {
            return Add(fullName, "MM", machineName, "");
        }

        public PartProgram Open(string fullName, Machine machine)
        {
            return Open(fullName, machine != null ? machine.Name : null);
        }

        internal void Remove(PartProgram program)
        {
            list.Remove(program);
            if (Active == program) Active = list.Count > 0 ? list[list.Count - 1] : null;
        }

        public void CloseAll()
        {
            foreach (PartProgram program in list.ToArray()) program.Close();
        }
    }

    public class PartProgramSettings
    {
        public int PointOnlyMode { get; set; }
    }

    /// <summary>Raised after each command of an executing part program.</summary>
    public delegate void PartProgramEvents_OnObjectExecutedEventHandler(Command Command);
    /// <summary>Raised when the host adds a command to a part program (for example a learned hit).</summary>
    public delegate void PartProgramEvents_OnAddObjectEventHandler(Command Command);
    /// <summary>Raised when an execution ends: 1 it ran to the end, 2 it was cancelled or failed.</summary>
    public delegate void PartProgramEvents_OnEndExecutionEventHandler(int TerminationType);
    /// <summary>Raised when the host shows an error while executing.</summary>
    public delegate void PartProgramEvents_OnExecuteDialogErrorMsgEventHandler(string ErrorMsg);
    public delegate void ApplicationObjectEvents_OnUpdateStatusMessageEventHandler(string Msg);
    public delegate void ApplicationObjectEvents_OnOpenRemotePanelDialog2EventHandler(PartProgram PartProg, int DialogId,
        int hWnd, string Message, int BtnId1, int BtnId2, int BtnId3, int BtnId4, int BtnId5, int DefaultBtn);

    /// <summary>The events of the host application.</summary>
    public class ApplicationObjectEvents
    {
        public event ApplicationObjectEvents_OnUpdateStatusMessageEventHandler OnUpdateStatusMessage;
        public event ApplicationObjectEvents_OnOpenRemotePanelDialog2EventHandler OnOpenRemotePanelDialog2;

        /// <summary>Host side: the host shows a status message.</summary>
        public void UpdateStatusMessage(string message)
        {
            if (OnUpdateStatusMessage != null) OnUpdateStatusMessage(message);
        }

        /// <summary>Host side: the host opens a remote panel dialog.</summary>
        public void OpenRemotePanelDialog(PartProgram program, int dialogId, string message, int[] buttons, int defaultButton)
        {
            int[] b = new int[5];
            Array.Copy(buttons, b, Math.Min(5, buttons.Length));
            if (OnOpenRemotePanelDialog2 != null)
                OnOpenRemotePanelDialog2(program, dialogId, 0, message, b[0], b[1], b[2], b[3], b[4], defaultButton);
        }
    }

    public interface IPartProgram
    {
        Commands Commands { get; }
    }

    /// <summary>
    /// A part program: its commands, files, probe and the machine it runs on. EXECUTE runs the
    /// commands on the simulated machine (see PCDLRN.Sim.cs). Events are raised on the thread
    /// that created the program when it has a message loop (as the host's COM events arrive),
    /// else on the executing thread.
    /// </summary>
    public class PartProgram : IPartProgram
    {
        private readonly string units;
        private readonly System.Threading.SynchronizationContext events;
        internal readonly Simulation Sim;
        private Probes probes;

        internal PartProgram(PartPrograms parent, string fullName, string units, Machine machine)
        {
            Parent = parent;
            this.units = units;
            PartprogFullName = fullName;
            PartprogPath = System.IO.Path.GetDirectoryName(fullName);
            saveName = System.IO.Path.GetFileNameWithoutExtension(fullName);
            reportFilePath = "";
            ppCode = "";
            AlnFileFullName = "";
            PrbFileFullName = "";
            ActiveMachine = machine;
            Commands = new Commands(this);
            PartProgramSettings = new PartProgramSettings();
            isOpen = true;
            events = System.Threading.SynchronizationContext.Current;
            Sim = new Simulation(this);
        }

        public PartPrograms Parent { get; private set; }
        public Commands Commands { get; private set; }
        public Machine ActiveMachine { get; private set; }
        public PartProgramSettings PartProgramSettings { get; private set; }
        public bool ExecutionWasCancelled { get; set; }
        public string PartprogFullName { get; set; }
        public string PartprogPath { get; set; }
        public string AlnFileFullName { get; set; }
        public string PrbFileFullName { get; set; }
        public string reportFilePath { get; set; }
        public string saveName { get; set; }
        public string ppCode { get; set; }
        public bool isOpen { get; set; }
        public int SaveCount { get; private set; }

        /// <summary>The probe of the program, read from its probe file (see Probes).</summary>
        public Probes Probes
        {
            get { return probes ?? (probes = new Probes(Sim.ProbeFile(PrbFileFullName))); }
        }

        internal void LoadProbe(string probeFile)
        {
            PrbFileFullName = probeFile;
            probes = null;
        }

        public event PartProgramEvents_OnObjectExecutedEventHandler OnObjectExecuted;
        public event PartProgramEvents_OnAddObjectEventHandler OnAddObject;
        public event PartProgramEvents_OnEndExecutionEventHandler OnEndExecution;
        public event PartProgramEvents_OnExecuteDialogErrorMsgEventHandler OnExecuteDialogErrorMsg;

        internal void Raise(Action action)
        {
            if (events != null && System.Threading.SynchronizationContext.Current != events)
                events.Send(delegate { action(); }, null);
            else
                action();
        }

        internal void RaiseObjectExecuted(Command command)
        {
            Raise(delegate { if (OnObjectExecuted != null) OnObjectExecuted(command); });
        }

        internal void RaiseError(string message)
        {
            Raise(delegate { if (OnExecuteDialogErrorMsg != null) OnExecuteDialogErrorMsg(message); });
        }

        /// <summary>
        /// Host side: the host adds a feature of this type made of the hits the operator took by
        /// hand since the last one (Machine.TakeHit), measured at once, and raises OnAddObject.
        /// </summary>
        public Command AddObject(OBTYPE type)
        {
            Commands.InsertionPointAtEnd();
            Command command = Commands.Add(type, true);
            Sim.Learn(command);
            Raise(delegate { if (OnAddObject != null) OnAddObject(command); });
            return command;
        }

        /// <summary>Saves under a new name, which the program then has.</summary>
        public bool SaveAs(string fullName)
        {
            PartprogFullName = fullName;
            PartprogPath = System.IO.Path.GetDirectoryName(fullName);
            saveName = System.IO.Path.GetFileNameWithoutExtension(fullName);
            return Save();
        }

        /// <summary>
        /// Runs the commands in order on the machine (see PCDLRN.Sim.cs), raising OnObjectExecuted
        /// after each command that ran and OnEndExecution at the end; true when all ran.
        /// </summary>
        public bool EXECUTE()
        {
            ExecutionWasCancelled = false;
            bool ok = Sim.Run();
            if (!ok) ExecutionWasCancelled = true;
            Raise(delegate { if (OnEndExecution != null) OnEndExecution(ok ? 1 : 2); });
            return ok;
        }

        /// <summary>The program's name without folder and extension.</summary>
        public string GetActualShortName()
        {
            return System.IO.Path.GetFileNameWithoutExtension(PartprogFullName);
        }

        public void RefreshPart()
        {
        }

        public bool Save()
        {
            SaveCount++;
            return true;
        }

        public bool Close()
        {
            isOpen = false;
            Parent.Remove(this);
            return true;
        }
    }

    public interface ICommands
    {
    }

    /// <summary>
    /// The commands of a part program in order; Item counts from 1. Add puts the new command at
    /// the insertion point, which is the end until InsertionPointAfter moves it.
    /// </summary>
    public class Commands : ICommands
    {
        private readonly List<Command> list = new List<Command>();
        private int insertAt = -1;

        internal Commands(PartProgram program)
        {
            Program = program;
        }

        internal PartProgram Program { get; private set; }
        internal List<Command> List { get { return list; } }

        public int Count { get { return list.Count; } }

        public Command Item(int index)
        {
            return list[index - 1];
        }

        /// <summary>The command with this ID, or null.</summary>
        public Command Item(string id)
        {
            return list.Find(c => c.ID == id);
        }

        public Command Add(OBTYPE type, bool autoPosition)
        {
            Command command = new Command(this, type);
            if (insertAt < 0 || insertAt > list.Count)
            {
                list.Add(command);
            }
            else
            {
                list.Insert(insertAt, command);
                insertAt++;
            }
            return command;
        }

        public bool InsertionPointAfter(Command command)
        {
            int index = list.IndexOf(command);
            if (index < 0) return false;
            insertAt = index + 1;
            return true;
        }

        /// <summary>Host side: new commands go at the end again.</summary>
        public void InsertionPointAtEnd()
        {
            insertAt = -1;
        }

        public void MarkAll(bool markChildren)
        {
            foreach (Command command in list) command.Mark();
        }

        public void ClearMarked()
        {
            foreach (Command command in list) command.Marked = false;
        }

        internal void Remove(Command command)
        {
            int index = list.IndexOf(command);
            if (index < 0) return;
            list.RemoveAt(index);
            if (insertAt > index) insertAt--;
        }

        /// <summary>The end of the feature block that starts at index (OB_END_MEAS or
        /// END_CYLINDER), or -1 when the command there opens no block.</summary>
        internal int BlockEnd(int index)
        {
            OBTYPE end;
            if (list[index].Learned) return -1;
            switch (list[index].Type)
            {
                case OBTYPE.OB_PLANE: case OBTYPE.OB_CIRCLE: case OBTYPE.SET_CMND: end = OBTYPE.OB_END_MEAS; break;
                case OBTYPE.CYLINDER_CMND: end = OBTYPE.END_CYLINDER; break;
                default: return -1;
            }
            for (int i = index + 1; i < list.Count; i++)
                if (list[i].Type == end) return i;
            return -1;
        }
    }

    public interface ICommand
    {
        bool Next();
        bool SetExpression(string expression, ENUM_FIELD_TYPES field, int index);
    }

    /// <summary>
    /// One command. Its fields are kept as text per field and index. Next moves a cursor through
    /// the lines of the command: in a feature block (plane, circle, set, cylinder) line n is the
    /// n-th command after the start of the block, and the fields written there go to that
    /// command (a hit's nominal, a move, a tip); elsewhere line n is kept as a line of the
    /// command itself. Which kind of command it is follows from its type (see Kinds).
    /// </summary>
    public class Command : ICommand
    {
        internal readonly Commands parent;
        private readonly Dictionary<string, Field> fields = new Dictionary<string, Field>();
        private readonly List<Command> items = new List<Command>();
        private int position;
        private static long writes;
        private AlignCmnd alignment;
        private FeatCmd feature;
        private ActiveTip tip;
        private CommentCmd comment;
        private DimensionCmd dimension;
        private ModalCmd modal;

        internal class Field
        {
            public string Text;
            public bool IsExpression;
            public long Order;
        }

        internal Command(Commands parent, OBTYPE type)
        {
            this.parent = parent;
            Type = type;
            ID = "";
        }

        public OBTYPE Type { get; private set; }
        public string ID { get; set; }
        public bool Marked { get; set; }
        public int ExecuteCount { get; internal set; }
        /// <summary>A feature the host made of hits taken by hand (PartProgram.AddObject): it
        /// is measured already and opens no block.</summary>
        internal bool Learned;

        /// <summary>The command types of each kind. Host side: a simulation may add types.</summary>
        public static readonly HashSet<OBTYPE> AlignmentTypes = new HashSet<OBTYPE> {
            OBTYPE.MNT_ALIGN, OBTYPE.OBTYPE_ALIGNPLANE, OBTYPE.MNT_ALIGN_TX, OBTYPE.MNT_ALIGN_ROTATE,
            OBTYPE.END_ALIGN, OBTYPE.ALIGN_CMND, OBTYPE.OB_ALN_CMND, OBTYPE.OB_ALN_CMND_1PT,
            OBTYPE.OB_MOVE_CMND, OBTYPE.MNT_ALIGN_ROTATE_OFFSET, (OBTYPE)10 };
        public static readonly HashSet<OBTYPE> MeasuredFeatureTypes = new HashSet<OBTYPE> {
            OBTYPE.OB_POINT, OBTYPE.OB_CIRCLE, OBTYPE.OB_PLANE, OBTYPE.OB_CYLINDER, OBTYPE.OB_CONE,
            OBTYPE.VECTOR_POINT, OBTYPE.CYLINDER_CMND, OBTYPE.SET_CMND, OBTYPE.BASIC_SCAN,
            (OBTYPE)602, (OBTYPE)211 };
        public static readonly HashSet<OBTYPE> ConstructedFeatureTypes = new HashSet<OBTYPE> {
            OBTYPE.CONST_ALN_PLN, OBTYPE.CONST_MID_PNT, OBTYPE.CONST_ORIG_PNT, OBTYPE.CONST_BF_CIRCLE,
            OBTYPE.GENERIC_FEATURE };
        public static readonly HashSet<OBTYPE> ScanTypes = new HashSet<OBTYPE> { OBTYPE.BASIC_SCAN, (OBTYPE)211 };

        public bool IsAlignment { get { return AlignmentTypes.Contains(Type); } }
        public bool IsHit { get { return Type == OBTYPE.HIT_CMND; } }
        public bool IsMeasuredFeature { get { return MeasuredFeatureTypes.Contains(Type); } }
        public bool IsFeature { get { return IsMeasuredFeature || IsHit || ConstructedFeatureTypes.Contains(Type); } }
        public bool IsBasicScan { get { return ScanTypes.Contains(Type); } }
        public bool IsComment { get { return Type == OBTYPE.COMMENT_CMND; } }
        public bool IsActiveTip { get { return Type == OBTYPE.TIP_CMND; } }
        public bool IsDimension { get { return Type == OBTYPE.DIMENSION_LOCATION_D || Type == OBTYPE.DIMENSION_2D; } }

        public AlignCmnd AlignmentCommand
        {
            get { return IsAlignment ? (alignment ?? (alignment = new AlignCmnd(this))) : null; }
        }

        public FeatCmd FeatureCommand
        {
            get { return IsFeature ? Feature : null; }
        }

        internal FeatCmd Feature
        {
            get { return feature ?? (feature = new FeatCmd(this)); }
        }

        public ActiveTip ActiveTipCommand
        {
            get { return IsActiveTip ? (tip ?? (tip = new ActiveTip())) : null; }
        }

        public Comment CommentCommand
        {
            get { return IsComment ? Remark : null; }
        }

        internal CommentCmd Remark
        {
            get { return comment ?? (comment = new CommentCmd()); }
        }

        public DimensionCmd DimensionCommand
        {
            get { return dimension ?? (dimension = new DimensionCmd()); }
        }

        public ModalCmd ModalCommand
        {
            get { return modal ?? (modal = new ModalCmd()); }
        }

        // The command the cursor is on: this one, or the n-th command of its block.
        private Command Target(out int line)
        {
            line = position;
            if (position == 0 || parent == null) return this;
            int index = parent.List.IndexOf(this);
            int end = index < 0 ? -1 : parent.BlockEnd(index);
            if (end < 0 || index + position >= end) return this;
            line = 0;
            return parent.List[index + position];
        }

        private static string Key(int line, int field, int index)
        {
            return line + ":" + field + ":" + index;
        }

        private bool Write(string text, int field, int index, bool expression)
        {
            int line;
            Command target = Target(out line);
            lock (target.fields)
                target.fields[Key(line, field, index)] = new Field {
                    Text = text ?? "", IsExpression = expression, Order = System.Threading.Interlocked.Increment(ref writes) };
            if (line == 0 && field == (int)ENUM_FIELD_TYPES.OBF_FLD_CMD_ID && index == 0)
                target.ID = text;
            return true;
        }

        public string GetText(ENUM_FIELD_TYPES field, int index)
        {
            int line;
            Command target = Target(out line);
            Field f;
            lock (target.fields)
                return target.fields.TryGetValue(Key(line, (int)field, index), out f) ? f.Text : "";
        }

        /// <summary>Writing OBF_FLD_CMD_ID (index 0) names the command.</summary>
        public bool PutText(string text, ENUM_FIELD_TYPES field, int index)
        {
            return Write(text, (int)field, index, false);
        }

        /// <summary>The field codes of PCDConstants are plain numbers.</summary>
        public bool PutText(string text, int field, int index)
        {
            return Write(text, field, index, false);
        }

        /// <summary>The expression is kept, and its text is the field's text; it is evaluated
        /// when the command runs.</summary>
        public bool SetExpression(string expression, ENUM_FIELD_TYPES field, int index)
        {
            return Write(expression, (int)field, index, true);
        }

        /// <summary>Host side: the expression written to a field, or null.</summary>
        public string GetExpression(ENUM_FIELD_TYPES field, int index)
        {
            Field f = Lookup((int)field, index);
            return f != null && f.IsExpression ? f.Text : null;
        }

        /// <summary>A toggle field keeps the number of the choice as its text.</summary>
        public bool SetToggleString(int choice, ENUM_FIELD_TYPES field, int index)
        {
            return Write(choice.ToString(), (int)field, index, false);
        }

        public bool SetToggleString(int choice, int field, int index)
        {
            return Write(choice.ToString(), field, index, false);
        }

        /// <summary>The text of a field of the command itself (line 0), or "".</summary>
        internal string GetTextAt0(ENUM_FIELD_TYPES field, int index = 0)
        {
            Field f = Lookup((int)field, index);
            return f != null ? f.Text : "";
        }

        // Line 0 (the command itself) only.
        internal Field Lookup(int field, int index)
        {
            Field f;
            lock (fields)
                return fields.TryGetValue(Key(0, field, index), out f) ? f : null;
        }

        /// <summary>The text of the field among these that was written last (any index), or null.</summary>
        internal string Latest(params ENUM_FIELD_TYPES[] among)
        {
            Field best = null;
            lock (fields)
                foreach (KeyValuePair<string, Field> entry in fields)
                {
                    string[] key = entry.Key.Split(':');
                    if (key[0] != "0") continue;
                    int field = int.Parse(key[1]);
                    foreach (ENUM_FIELD_TYPES f in among)
                        if ((int)f == field && (best == null || entry.Value.Order > best.Order))
                            best = entry.Value;
                }
            return best == null ? null : best.Text;
        }

        /// <summary>Host side: the host writes a result field (line 0).</summary>
        internal void PutResult(ENUM_FIELD_TYPES field, int index, string text)
        {
            lock (fields)
                fields[Key(0, (int)field, index)] = new Field { Text = text, Order = System.Threading.Interlocked.Increment(ref writes) };
        }

        public bool Next()
        {
            position++;
            return true;
        }

        /// <summary>The n-th execution (from 1) of this feature in the last run, for a feature
        /// inside a loop one per pass; null when there is none.</summary>
        public Command Item(int index)
        {
            lock (items)
                return index >= 1 && index <= items.Count ? items[index - 1] : null;
        }

        internal int ItemCount
        {
            get { lock (items) return items.Count; }
        }

        /// <summary>Host side: a pass of the feature is added.</summary>
        public void AddItem(Command item)
        {
            lock (items) items.Add(item);
        }

        internal void ClearItems()
        {
            lock (items) items.Clear();
        }

        // A copy of the command as it was measured now: type, ID, result fields and feature data.
        internal Command Snapshot()
        {
            Command copy = new Command(parent, Type);
            copy.ID = ID;
            lock (fields)
                foreach (KeyValuePair<string, Field> entry in fields)
                    copy.fields[entry.Key] = entry.Value;
            copy.feature = Feature.CopyFor(copy);
            return copy;
        }

        public void Mark()
        {
            Marked = true;
        }

        public bool Remove()
        {
            parent.Remove(this);
            return true;
        }

        /// <summary>Runs this one command on the machine now (see PCDLRN.Sim.cs).</summary>
        public bool EXECUTE()
        {
            return parent.Program.Sim.RunOne(this);
        }
    }

    /// <summary>The alignment side of a command.</summary>
    public class AlignCmnd
    {
        private readonly Command command;

        internal AlignCmnd(Command command)
        {
            this.command = command;
            MachineToPartMatrix = new DmisMatrix();
        }

        /// <summary>The alignment ID is the command's ID.</summary>
        public string ID
        {
            get { return command.ID; }
            set { command.ID = value; }
        }

        public ENUM_AXIS_TYPE AXIS { get; set; }
        public ENUM_AXIS_TYPE AboutAxis { get; set; }
        public string FeatID { get; set; }
        public string FeatID2 { get; set; }
        public string InitID { get; set; }
        public string ExternalID { get; set; }
        public string ExternalFileID { get; set; }
        public double Offset { get; set; }

        /// <summary>The alignment in effect after the command ran (host side sets it).</summary>
        public DmisMatrix MachineToPartMatrix { get; set; }
    }

    /// <summary>
    /// The feature side of a command: its ID, input features, the hits measured and the fitted
    /// result (see PCDLRN.Sim.cs). Hits and results are kept in machine coordinates and read in
    /// the alignment asked for.
    /// </summary>
    public class FeatCmd
    {
        private readonly Command command;
        private readonly List<string> inputs = new List<string>();
        internal Measured Result = new Measured();

        internal FeatCmd(Command command)
        {
            this.command = command;
        }

        internal FeatCmd CopyFor(Command copy)
        {
            FeatCmd f = new FeatCmd(copy);
            f.inputs.AddRange(inputs);
            f.Result = Result;
            return f;
        }

        public string ID
        {
            get { return command.ID; }
            set { command.ID = value; }
        }

        public int NumHits { get { return Result.Hits.Count; } }
        /// <summary>The measured diameter (circles, cylinders, cones, best fit circles).</summary>
        public double MeasDiam { get { return Result.Diameter; } }
        public IList<string> InputFeatures { get { return inputs.AsReadOnly(); } }

        public bool AddInputFeat(string id)
        {
            inputs.Add(id);
            return true;
        }

        /// <summary>
        /// Hit number hitIndex (from 1), point and vector, in the named alignment ("file:ID" of a
        /// saved one, or an alignment ID of the program), else in the alignment the hit was taken
        /// in; null when there is none. PVT_XYZ and PVT_IJK give the probe ball centre, the other
        /// types the point the host reports: the surface point, or the ball centre while probe
        /// compensation is off.
        /// </summary>
        public PointData GetHit(int hitIndex, FHITDATA_TYPES type, FDATA_DATASET dataSet, FDATA_COORDSYS coordSys, string alignment, ENUM_PLANE_TYPE plane)
        {
            if (hitIndex < 1 || hitIndex > Result.Hits.Count) return null;
            Hit hit = Result.Hits[hitIndex - 1];
            bool centre = type == FHITDATA_TYPES.PVT_XYZ || type == FHITDATA_TYPES.PVT_IJK || !hit.Compensated;
            PointData p = new PointData();
            V point = centre ? hit.Centre : hit.Surface;
            p.X = point.X; p.Y = point.Y; p.Z = point.Z;
            p.I = hit.Normal.X; p.J = hit.Normal.Y; p.K = hit.Normal.Z;
            Simulation sim = Simulation.Of(command);
            DmisMatrix m = sim != null ? sim.AlignmentNamed(alignment) : null;
            (m ?? hit.Alignment).TransformDataForward(ref p, ENUM_TRANSFORMATION_TYPES.DMIS_MATRIX_ROTANDXLATE, plane);
            return p;
        }

        /// <summary>PVT_ELETITA: X is the radius of the tip the feature was measured with.</summary>
        public bool GetData(ref PointData value, FDATA_TYPES type, FDATA_DATASET dataSet, FDATA_COORDSYS coordSys, string alignment, ENUM_PLANE_TYPE plane)
        {
            if (!Result.IsMeasured) return false;
            value = new PointData(Result.TipRadius, Result.TipRadius, Result.TipRadius, 0, 0, 0);
            return true;
        }

        /// <summary>The feature's point, in the alignment it was measured in.</summary>
        public bool GetPoint(FPOINT_TYPES type, FDATA_DATASET dataSet, ref double x, ref double y, ref double z)
        {
            if (!Result.IsMeasured) return false;
            PointData p = Result.InAlignment(Result.Alignment);
            x = p.X; y = p.Y; z = p.Z;
            return true;
        }

        /// <summary>The feature's vector, in the alignment it was measured in.</summary>
        public bool GetVector(FVECTOR_TYPES type, FDATA_DATASET dataSet, ref double i, ref double j, ref double k)
        {
            if (!Result.IsMeasured) return false;
            PointData p = Result.InAlignment(Result.Alignment);
            i = p.I; j = p.J; k = p.K;
            return true;
        }
    }

    /// <summary>The tip-change side of a command.</summary>
    public class ActiveTip
    {
        public string TipID { get; set; }
    }

    /// <summary>The comment side of a command.</summary>
    public interface Comment
    {
        string Comment { get; set; }
        ENUM_PCD_COMMENT_TYPES CommentType { get; set; }
    }

    internal class CommentCmd : Comment
    {
        string Comment.Comment { get; set; }
        public ENUM_PCD_COMMENT_TYPES CommentType { get; set; }
        /// <summary>The operator's answer to a yes/no comment (its INPUT).</summary>
        internal string Input = "";
    }

    /// <summary>The dimension side of a command: its measured value and the largest and
    /// smallest deviation of the feature's points from it (see PCDLRN.Sim.cs).</summary>
    public class DimensionCmd
    {
        public double Measured { get; set; }
        public double Max { get; set; }
        public double Min { get; set; }
    }

    /// <summary>The mode side of a command (speeds, distances, compensation, clearance and
    /// pass planes).</summary>
    public class ModalCmd
    {
        public ENUM_PLANE_TYPE ClearPlane { get; set; }
        public ENUM_PLANE_TYPE PassPlane { get; set; }
        public double DISTANCE { get; set; }
        public double Distance2 { get; set; }
        public double Speed { get; set; }
        public bool On { get; set; }
    }

    /// <summary>
    /// The probes of a part program: the stand-in knows one probe, read from the program's probe
    /// file (plain text, one tip a line: ID I J K diameter; see Simulation.ProbeFile). Item
    /// counts from 1.
    /// </summary>
    public class Probes
    {
        private readonly List<probe> list = new List<probe>();

        internal Probes(List<Tip> tips)
        {
            if (tips.Count > 0) list.Add(new probe(tips));
        }

        public int Count { get { return list.Count; } }

        public probe Item(int index)
        {
            return list[index - 1];
        }
    }

    public class probe
    {
        internal probe(List<Tip> tips)
        {
            Tips = new Tips(tips);
        }

        public Tips Tips { get; private set; }
    }

    /// <summary>The tips of a probe; Item counts from 1.</summary>
    public class Tips
    {
        internal readonly List<Tip> List;

        internal Tips(List<Tip> tips)
        {
            List = tips;
        }

        public int Count { get { return List.Count; } }

        public Tip Item(int index)
        {
            return List[index - 1];
        }
    }

    /// <summary>A tip: its name, direction (IJK, in machine coordinates) and ball diameter.</summary>
    public class Tip
    {
        internal Tip(string id, double i, double j, double k, double diam)
        {
            ID = id;
            IJK = new PointData(0, 0, 0, i, j, k);
            Diam = diam;
        }

        public string ID { get; private set; }
        public PointData IJK { get; private set; }
        public double Diam { get; private set; }
    }
}
