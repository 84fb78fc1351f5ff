// The start of the plot server Plosrv.exe, as the plot client's BevelPlotServer drives it: it is started with
// "<name> PloSrv <ready event>", starts the service registry and the plot service, listens on
// 127.0.0.1 at the port of the registry value ServerAddress (default " 2004": the text after the
// space), signals the ready event, and reads CR-LF command lines. Each command goes to Module's
// handler where one exists, else to the PlotService method of that name; AddPoints data comes in
// BinEncode form (LPoint records); DisConnect ends the connection. Errors of a command are shown
// through the module's error display (hsr) and the server goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Drareno.Services.Plotting;

internal static unsafe class Program
{
	const string EnvKey = @"Software\DRARENO\Quindos6\Quindos\Environments\PloSrv\PloSrv";

	[DllImport("Kernel32.dll", EntryPoint = "CreateEvent", CharSet = CharSet.Auto)]
	static extern IntPtr CreateEvent(IntPtr lpEventAttributes, bool bManualReset, bool bInitialState, string lpName);
	[DllImport("Kernel32.dll", EntryPoint = "SetEvent")]
	static extern bool SetEvent(IntPtr hEvent);

	delegate void Handler(KCmd* a);

	/// <summary>The commands Module handles itself.</summary>
	static readonly Dictionary<string, Handler> handlers = new Dictionary<string, Handler>(StringComparer.OrdinalIgnoreCase)
	{
		{ "Sync", a => Module.imw((KSync*)a) },
		{ "LogDebug", a => Module.imx((KLogDebug*)a) },
		{ "ResetContextAtt", a => Module.imy((KResetContextAtt*)a) },
		{ "SetDesignMode", a => Module.imz((KSetDesignMode*)a) },
		{ "EnableBackground", a => Module.ina((KEnableBackground*)a) },
		{ "IgnoreColorsHpgl", a => Module.inh((KIgnoreColorsHpgl*)a) },
		{ "ClearImagePath", a => Module.irk((KClearImagePath*)a) },
		{ "DfnBadPointAtt", a => Module.jen((KDfnBadPointAtt*)a) },
		{ "InsertPage", a => Module.hyx((KInsertPage*)a) },
		{ "SetContainerProps", a => Module.hyz((KSetContainerProps*)a) },
		{ "AddHpglPage", a => Module.hza((KAddHpglPage*)a) },
		{ "PrintAllPages", a => Module.iid((KPrintAllPages*)a) },
		{ "SelPage", a => Module.iiy((KSelPage*)a) },
		{ "DelPage", a => Module.iiz((KDelPage*)a) },
		{ "DelAllPages", a => Module.ija((KDelAllPages*)a) },
		{ "SetFocus", a => Module.jmi((KSetFocus*)a) },
	};

	/// <summary>Commands whose PlotService method has another name; the numbers after the name
	/// give the order of the sent arguments that go to its parameters ("-": an empty text).</summary>
	static readonly Dictionary<string, string> methodNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
	{
		{ "SetMargins", "SetPageMargins" },
		{ "SetPScale", "SetPaperScale" },
		{ "SetFramePScale", "SetFramePaperScale" },
		{ "LoadFrame", "LoadFrame - 0" },  // the client sends only the file: loaded as a new page
		{ "AddString", "AddTblTextItem 0 2 3 1" },  // path, text, row, col
		{ "DrawString", "DrawString 0 1 2 3 4 5 6 7 8 9 - 10 11 12" },  // no style is sent
		{ "InsertPageFile", "InsertPage" },
		{ "SetWindow", "SetWindowBounds" },
		{ "SelPage", "SelectPage" },
		{ "ResetContextAtt", "ResetContextAttribs" },
		{ "SetFocus", "RequestFocus" },
	};

	static Control ui;

	[STAThread]
	static int Main(string[] args)
	{
		Drareno.Services.ServiceRegistry.GetInstance();
		Module.nf = true;
		IPlotService service = Module.hym();

		KSio* sio = (KSio*)Module.@new((uint)sizeof(KSio));
		*sio = default(KSio);
		sio->ed = Module.NewHandle(Console.Out);
		Module.jwa(sio);

		TcpListener listener = new TcpListener(IPAddress.Loopback, Port());
		listener.Start();

		// Commands run on the one UI thread of the library's windows (Mono's X11 driver loses
		// events when a second thread pumps messages).
		new Drareno.Applic.ApplicationStarter("Plosrv", delegate { ui = new Control(); IntPtr uiHandle = ui.Handle; });
		IntPtr h = IntPtr.Zero;
		if (args.Length > 0)
		{
			h = CreateEvent(IntPtr.Zero, true, false, args[args.Length - 1]);
			SetEvent(h);
		}

		Serve(listener, service);
		return 0;
	}

	/// <summary>The port of the registry value ServerAddress: the text after the space (joj), 2004 when unset.</summary>
	static int Port()
	{
		KEnv env = default(KEnv);
		KString path = default(KString), port = default(KString);
		Put(&path, EnvKey);
		KCURegKey key;
		Module.jss(&key, &path, true);  // the client opens this key, so it must exist
		Module.jsv((KBaseEnv*)&env, &path);
		int p = 2004;
		if (Module.joj(&env, &port))
			int.TryParse(Module.Text(&port).Trim(), out p);
		Module.hop(&path);
		Module.hop(&port);
		Module.hop(&env.path);
		return p;
	}

	static void Put(KString* s, string text)
	{
		byte[] b = Encoding.Default.GetBytes(text);
		fixed (byte* p = b) Module.leg(s, p, (uint)b.Length);
	}

	static void Serve(TcpListener listener, IPlotService service)
	{
		while (true)
		{
			try
			{
				Connection(listener.AcceptTcpClient(), service);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e.Message);  // a dropped connection: wait for the next one
			}
		}
	}

	static void Connection(TcpClient c, IPlotService service)
	{
		using (TcpClient client = c)
		using (Stream stream = client.GetStream())
		{
			byte[] line;
			while ((line = ReadLine(stream)) != null)
			{
				string text = Encoding.Default.GetString(line).Trim();
				if (text.Length == 0) continue;
				if (text.EndsWith("&"))
					line = ReadData(stream, Encoding.Default.GetBytes(text.Substring(0, text.Length - 1)));
				if (Name(text).Equals("DisConnect", StringComparison.OrdinalIgnoreCase)) break;
				byte[] l = line;
				ui.Invoke((MethodInvoker)(() => Execute(service, l)));
			}
		}
	}

	/// <summary>One line up to LF, without CR-LF; null at the end of the stream.</summary>
	static byte[] ReadLine(Stream s)
	{
		MemoryStream m = new MemoryStream();
		int c;
		while ((c = s.ReadByte()) >= 0 && c != '\n') m.WriteByte((byte)c);
		if (c < 0 && m.Length == 0) return null;
		byte[] b = m.ToArray();
		return b.Length > 0 && b[b.Length - 1] == '\r' ? SubArray(b, 0, b.Length - 1) : b;
	}

	/// <summary>A line ending in '&amp;' goes on with the quoted binary data on the next line, up to
	/// its closing quote and CR-LF: the head is returned with the data appended.</summary>
	static byte[] ReadData(Stream s, byte[] head)
	{
		MemoryStream m = new MemoryStream();
		m.Write(head, 0, head.Length);
		int c, prev2 = 0, prev1 = 0;
		while ((c = s.ReadByte()) >= 0)
		{
			m.WriteByte((byte)c);
			if (c == '\n' && prev1 == '\r' && prev2 == '"') break;
			prev2 = prev1;
			prev1 = c;
		}
		byte[] b = m.ToArray();
		return SubArray(b, 0, Math.Max(head.Length, b.Length - 2));
	}

	static byte[] SubArray(byte[] b, int start, int len)
	{
		byte[] r = new byte[len];
		Buffer.BlockCopy(b, start, r, 0, len);
		return r;
	}

	static string Name(string text)
	{
		int i = 0;
		while (i < text.Length && !char.IsWhiteSpace(text[i]) && text[i] != ',') i++;
		return text.Substring(0, i);
	}

	/// <summary>The arguments after the command name: quoted strings (as bytes, quotes dropped) or
	/// the text between commas and blanks.</summary>
	static List<byte[]> Args(byte[] line)
	{
		List<byte[]> args = new List<byte[]>();
		int i = 0, n = line.Length;
		while (i < n && line[i] != ' ' && line[i] != ',') i++;
		while (i < n)
		{
			while (i < n && (line[i] == ' ' || line[i] == ',' || line[i] == '\t' || line[i] == '\r' || line[i] == '\n')) i++;
			if (i >= n) break;
			int start = i;
			if (line[i] == '"')
			{
				i++;
				start = i;
				while (i < n && line[i] != '"') i++;
				args.Add(SubArray(line, start, i - start));
				i++;
			}
			else
			{
				while (i < n && line[i] != ' ' && line[i] != ',' && line[i] != '\t') i++;
				args.Add(SubArray(line, start, i - start));
			}
		}
		return args;
	}

	static void Execute(IPlotService service, byte[] line)
	{
		string text = Encoding.Default.GetString(line);
		string name = Name(text.Trim());
		int s0 = 0;
		while (s0 < line.Length && line[s0] == ' ') s0++;
		List<byte[]> args = Args(SubArray(line, s0, line.Length - s0));
		KCmd* cmd = (KCmd*)Module.@new((uint)sizeof(KCmd));
		*cmd = default(KCmd);
		Module.hkf = false;  // a new command starts: its first error is shown
		try
		{
			foreach (byte[] a in args) Module.AddArg(cmd, Encoding.Default.GetString(a));
			Handler h;
			if (handlers.TryGetValue(name, out h))
				h(cmd);
			else
				CallService(service, name, args, cmd);
		}
		catch (Exception e)
		{
			Module.hnv(&cmd->st, 3, 0, 3, 0, 0);
			Show(cmd, name + ": " + (e.InnerException ?? e).Message);
		}
		try
		{
			if (Module.hnx(&cmd->st))
				Show(cmd, name + ": wrong or missing argument");
			Module.kdj(cmd);
		}
		finally
		{
			Module.delete(cmd);
		}
	}

	/// <summary>Shows msg through the module's error display, once per command.</summary>
	static void Show(KCmd* cmd, string msg)
	{
		KString s = default(KString);
		Put(&s, msg);
		Module.hsr(cmd, null, &s);
		Module.hop(&s);
	}

	/// <summary>Calls the PlotService method of the command's name whose parameter count fits the
	/// arguments best, converting each argument to its parameter's type.</summary>
	static void CallService(IPlotService service, string name, List<byte[]> args, KCmd* cmd)
	{
		string method;
		if (!methodNames.TryGetValue(name, out method)) method = name;
		string[] order = method.Split(' ');
		method = order[0];
		if (order.Length > 1)
		{
			List<byte[]> sent = args;
			args = new List<byte[]>();
			for (int i = 1; i < order.Length && (order[i] == "-" || int.Parse(order[i]) < sent.Count); i++)
				args.Add(order[i] == "-" ? new byte[0] : sent[int.Parse(order[i])]);
		}
		MethodInfo best = null;
		int bestScore = int.MaxValue;
		foreach (Type t in Interfaces())
			foreach (MethodInfo m in t.GetMethods())
				if (m.Name.Equals(method, StringComparison.OrdinalIgnoreCase) && Score(m, args) < bestScore)
				{
					best = m;
					bestScore = Score(m, args);
				}
		if (best == null)
		{
			Module.hnv(&cmd->st, 4, 0, 3, 0, 0);
			Show(cmd, "unknown command " + name);
			return;
		}
		ParameterInfo[] ps = best.GetParameters();
		object[] values = new object[ps.Length];
		for (int i = 0; i < ps.Length; i++)
			values[i] = i < args.Count ? Convert(args[i], ps[i].ParameterType) : Default(ps[i].ParameterType);
		if (false.Equals(best.Invoke(service, values)))
		{
			Module.hnv(&cmd->st, 5, 0, 3, 0, 0);
			Show(cmd, name + ": " + best.Name + " failed");
		}
	}

	static IEnumerable<Type> Interfaces()
	{
		yield return typeof(IPlotService);
		foreach (Type t in typeof(IPlotService).GetInterfaces()) yield return t;
	}

	/// <summary>How badly m fits the arguments: the difference of the counts, and much more when a
	/// text argument would go to a number parameter.</summary>
	static int Score(MethodInfo m, List<byte[]> args)
	{
		return Math.Abs(m.GetParameters().Length - args.Count) + (StringsFit(m, args) ? 0 : 1000);
	}

	/// <summary>Every argument that is no number goes to a string parameter (InsertPage(int, string, int)).</summary>
	static bool StringsFit(MethodInfo m, List<byte[]> args)
	{
		ParameterInfo[] ps = m.GetParameters();
		for (int i = 0; i < ps.Length && i < args.Count; i++)
		{
			double d;
			if (!double.TryParse(Encoding.Default.GetString(args[i]), NumberStyles.Float, CultureInfo.InvariantCulture, out d) && ps[i].ParameterType != typeof(string))
				return false;
		}
		return true;
	}

	static object Default(Type t)
	{
		return t.IsValueType ? Activator.CreateInstance(t) : null;
	}

	static object Convert(byte[] a, Type t)
	{
		string s = Encoding.Default.GetString(a).Trim();
		if (t == typeof(string)) return Encoding.Default.GetString(a);
		if (t == typeof(bool)) return s != "0" && s.Length > 0 && !s.Equals("false", StringComparison.OrdinalIgnoreCase);
		if (t == typeof(IEnumerable) || t == typeof(ICollection) || t == typeof(IList)) return Points(a);
		if (t == typeof(byte[])) return a;
		if (t.IsEnum) return Enum.ToObject(t, int.Parse(s, CultureInfo.InvariantCulture));
		return System.Convert.ChangeType(double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture), t, CultureInfo.InvariantCulture);
	}

	/// <summary>The LPoint records (x, y, p, d as doubles, cls, pta, dva as ints: 48 bytes each) of
	/// BinEncode data, as plot points.</summary>
	static ArrayList Points(byte[] e)
	{
		byte[] d = BinDecode(e);
		ArrayList points = new ArrayList();
		for (int i = 0; i + 48 <= d.Length; i += 48)
			points.Add(new Drareno.Drawing.Pt2d((float)BitConverter.ToDouble(d, i), (float)BitConverter.ToDouble(d, i + 8),
				(float)BitConverter.ToDouble(d, i + 16), (float)BitConverter.ToDouble(d, i + 24),
				BitConverter.ToInt32(d, i + 32), BitConverter.ToInt32(d, i + 36), BitConverter.ToInt32(d, i + 40)));
		return points;
	}

	/// <summary>Undoes BevelPlotServer.BinEncode: the source length sits in the 4 bytes before the
	/// last (bits 0..3 of the last byte mark those raised by one); after the data come the masks,
	/// one per 7 data bytes, whose bits 0..6 mark the data bytes that were raised by one.</summary>
	static byte[] BinDecode(byte[] e)
	{
		int tlen = e.Length;
		if (tlen < 5) return new byte[0];
		byte[] len = SubArray(e, tlen - 5, 4);
		for (int k = 0; k < 4; k++)
			if ((e[tlen - 1] & (1 << k)) != 0) len[k]--;  // length bytes raised like the data
		int slen = BitConverter.ToInt32(len, 0);
		if (slen < 0 || slen > tlen - 5) return new byte[0];
		byte[] d = SubArray(e, 0, slen);
		for (int cp = 0; cp < slen; cp++)
			if ((e[slen + cp / 7] & (1 << (cp % 7))) != 0)
				d[cp]--;
		return d;
	}
}
