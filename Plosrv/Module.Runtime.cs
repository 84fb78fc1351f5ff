// The runtime class Module calls and its own files do not declare: the C runtime and Win32 calls
// (@new/delete, fabs, sqrt, strlen, wcslen, Wait, FreeConsole, SetThreadPriority,
// GetLastW32Error), the error-state, string, array, table, command-argument, registry and device
// helpers, written from what the callers show. Names are the module's own.
//
// Memory: Module keeps every pointer in a 32-bit int (reads *(int*)(a + 16) and turns ints back
// into pointers), so @new hands out memory below 2 GB: under Mono on Linux from anonymous
// mappings placed below 2 GB (Map32), elsewhere (a 32-bit process) from the process heap. Pointer
// slots are read and written here as 32-bit ints (Slot, SetSlot), as Module.cs does; the typed
// slot accessors of ModuleCS.cs (hvi, hum, hvb, hue, hvf: 8-byte strides in a 64-bit process)
// stay off the server's paths.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Microsoft.Win32;

internal unsafe partial class Module
{
	#region memory below 2 GB

	[DllImport("libc", SetLastError = true)]
	static extern IntPtr mmap(IntPtr addr, UIntPtr length, int prot, int flags, int fd, IntPtr offset);
	[DllImport("libc", SetLastError = true)]
	static extern int munmap(IntPtr addr, UIntPtr length);

	const int PROT_RW = 3, MAP_PRIVATE_ANON = 0x02 | 0x20, MAP_FIXED_NOREPLACE = 0x100000;
	const int HeadSize = 8, ChunkSize = 1 << 20, SmallMax = 16;  // classes 2^4 .. 2^16 come from chunks
	static readonly object heapLock = new object();
	static readonly int[] freeList = new int[32];
	static int chunkPos, chunkEnd;
	static long nextMap = 0x10000000;

	/// <summary>Maps size bytes below 2 GB: each try asks for a free place from 256 MB upwards
	/// (MAP_FIXED_NOREPLACE keeps what is mapped there; MAP_32BIT exists on x86-64 only).</summary>
	static byte* Map32(uint size)
	{
		for (long at = nextMap; at + size < 0x80000000L; at += 0x100000)
		{
			IntPtr p = mmap((IntPtr)at, (UIntPtr)size, PROT_RW, MAP_PRIVATE_ANON | MAP_FIXED_NOREPLACE, -1, IntPtr.Zero);
			if (p == new IntPtr(-1)) continue;
			if (p.ToInt64() + size < 0x80000000L)
			{
				nextMap = (p.ToInt64() + size + 0xFFFFF) & ~0xFFFFFL;
				return (byte*)p;
			}
			munmap(p, (UIntPtr)size);
		}
		throw new OutOfMemoryException("no memory below 2 GB");
	}

	/// <summary>operator new: size bytes below 2 GB. Each block has an 8-byte head with its size class.</summary>
	public static void* @new(uint size)
	{
		if (Environment.OSVersion.Platform != PlatformID.Unix)
			return (byte*)Marshal.AllocHGlobal((int)size + HeadSize) + HeadSize;
		int k = 4;
		while ((1u << k) < size + HeadSize) k++;
		byte* b;
		lock (heapLock)
		{
			if (k > SmallMax)
				b = Map32(1u << k);
			else if (freeList[k] != 0)
			{
				b = (byte*)freeList[k];
				freeList[k] = *(int*)(b + HeadSize);
			}
			else
			{
				if (chunkEnd - chunkPos < (1 << k))
				{
					chunkPos = (int)Map32(ChunkSize);
					chunkEnd = chunkPos + ChunkSize;
				}
				b = (byte*)chunkPos;
				chunkPos += 1 << k;
			}
		}
		*(int*)b = k;
		return b + HeadSize;
	}

	/// <summary>operator delete: gives a block of @new back. Null is ignored.</summary>
	public static void delete(void* p)
	{
		if (p == null) return;
		byte* b = (byte*)p - HeadSize;
		if (Environment.OSVersion.Platform != PlatformID.Unix) { Marshal.FreeHGlobal((IntPtr)b); return; }
		int k = *(int*)b;
		lock (heapLock)
		{
			if (k > SmallMax) { munmap((IntPtr)b, (UIntPtr)(1u << k)); return; }
			*(int*)(b + HeadSize) = freeList[k];
			freeList[k] = (int)b;
		}
	}

	#endregion

	#region C runtime and Win32

	public static double fabs(double x) { return Math.Abs(x); }
	public static double sqrt(double x) { return Math.Sqrt(x); }

	public static uint strlen(byte* s)
	{
		uint n = 0;
		while (s[n] != 0) n++;
		return n;
	}

	public static uint wcslen(ushort* s)
	{
		uint n = 0;
		while (s[n] != 0) n++;
		return n;
	}

	/// <summary>Sleep for ms milliseconds (Wait_01 .. Wait_10).</summary>
	public static void Wait(int ms) { Thread.Sleep(ms); }

	public static int GetLastW32Error() { return Marshal.GetLastWin32Error(); }

	/// <summary>Detaches the program from its console: its console output goes nowhere after this.</summary>
	public static bool FreeConsole()
	{
		Console.SetOut(TextWriter.Null);
		Console.SetError(TextWriter.Null);
		return true;
	}

	/// <summary>Sets the priority of the thread whose handle is given (Win32 levels -2 .. 2).</summary>
	public static bool SetThreadPriority(int thread, int priority)
	{
		Thread th = Handle(thread) as Thread;
		if (th == null) return false;
		th.Priority = (ThreadPriority)Math.Max(0, Math.Min(4, priority + 2));
		return true;
	}

	#endregion

	#region handles (threads, events, registry keys, devices, command queues)

	static readonly List<object> handles = new List<object> { null };

	/// <summary>Keeps o and returns the int handle the native structs store for it.</summary>
	public static int NewHandle(object o)
	{
		lock (handles) { handles.Add(o); return handles.Count - 1; }
	}

	public static object Handle(int h)
	{
		lock (handles) { return h > 0 && h < handles.Count ? handles[h] : null; }
	}

	static void FreeHandle(int h)
	{
		lock (handles) { if (h > 0 && h < handles.Count) handles[h] = null; }
	}

	#endregion

	#region arrays

	/// <summary>The resize policy of hvi/hvn/hvq/hvt for any element size: below capacity it shrinks
	/// to len, else it grows to len rounded up to whole steps (at least one step).</summary>
	static void Realloc(void* a, uint len, uint size)
	{
		byte* old = (byte*)*(int*)((nint)a + 16);
		uint cap = (uint)*(int*)((nint)a + 8), nb = (uint)*(int*)((nint)a + 4), keep = nb, n = 0;
		byte* b = null;
		if (len < cap)
		{
			if (len > 0) { n = len; keep = hvo(nb, len); b = (byte*)@new(len * size); }
			else keep = 0;
		}
		else
		{
			uint c = (uint)*(int*)((nint)a + 12);
			uint l = len % c == 0 ? len : (len / c + 1) * c;
			n = hvy(c, l);
			b = (byte*)@new(n * size);
		}
		for (uint i = 0; i < keep * size; i++) b[i] = old[i];
		delete(old);
		*(int*)((nint)a + 16) = (int)b;
		*(int*)((nint)a + 8) = (int)n;
	}

	/// <summary>Grows the 16-byte command table items of a.</summary>
	public static void kab(ap* a, uint len) { Realloc(a, len, 16); }
	/// <summary>Grows the 12-byte sort items of a.</summary>
	public static void jpa(ed* a, uint len) { Realloc(a, len, 12); }
	/// <summary>Grows the 12-byte device table items of a.</summary>
	public static void juf(eq* a, uint len) { Realloc(a, len, 12); }

	/// <summary>Slot i (1-based) of a pointer array, read as the 32-bit int it is stored in.</summary>
	static void* Slot(void* a, uint i) { return (void*)*(int*)hwr((an*)a, i); }
	/// <summary>Stores p in slot i (1-based) of a pointer array as a 32-bit int.</summary>
	static void SetSlot(void* a, uint i, void* p) { *(int*)hwr((an*)a, i) = (int)p; }

	/// <summary>Cuts the error list to l entries, deleting the errors cut off; returns the new length.</summary>
	public static uint hvk(ag* a, uint l)
	{
		while ((uint)a->nb > l) { delete(Slot(a, (uint)a->nb)); a->nb--; }
		return (uint)a->nb;
	}

	/// <summary>Moves the errors of b from item i on (n of them, 0 for all) to the end of a.</summary>
	public static void hvl(ag* a, ag* b, uint i, uint n)
	{
		uint last = n == 0 ? (uint)b->nb : hvo((uint)b->nb, i + n - 1);
		if (a->step == 0) a->step = 4;
		for (uint k = i; k <= last; k++)
			SetSlot(a, hwu((an*)a), Slot(b, k));
		if (i <= last) b->nb = (int)(i - 1);
	}

	/// <summary>Cuts the string pointer array to l entries (the strings are not owned); returns the length.</summary>
	public static uint hvx(am* a, uint l)
	{
		if ((uint)a->nb > l) a->nb = (int)l;
		return (uint)a->nb;
	}

	/// <summary>Appends the pointer s.</summary>
	public static void hvw(am* a, KString* s)
	{
		SetSlot(a, hwu((an*)a), s);
	}

	/// <summary>1-based index of the first string equal to key, 0 when there is none.</summary>
	public static uint hwi(am* a, KString* key)
	{
		for (uint i = 1; i <= (uint)a->nb; i++)
			if (Text((KString*)Slot(a, i)) == Text(key)) return i;
		return 0;
	}

	/// <summary>Deletes items i to j (1-based) of a real vector, closing the gap.</summary>
	public static void hts(ak* a, uint i, uint j)
	{
		uint n = (uint)a->nb;
		if (i < 1 || j < i || i > n) return;
		j = hvo(j, n);
		for (uint k = j; k < n; k++) a->pz[i - 1 + k - j] = a->pz[k];
		a->nb = (int)(n - (j - i + 1));
	}

	/// <summary>Deletes items i to j (1-based) of an integer vector, closing the gap.</summary>
	public static void hua(al* a, uint i, uint j)
	{
		uint n = (uint)a->nb;
		if (i < 1 || j < i || i > n) return;
		j = hvo(j, n);
		for (uint k = j; k < n; k++) a->qz[i - 1 + k - j] = a->qz[k];
		a->nb = (int)(n - (j - i + 1));
	}

	/// <summary>Clears a real vector: its buffer is freed.</summary>
	public static void hpj(KVec* a) { hvq(&a->v, 0); a->v.nb = 0; }
	/// <summary>Clears an integer vector: its buffer is freed.</summary>
	public static void hpp(KIVec* a) { hvt(&a->v, 0); a->v.nb = 0; }

	/// <summary>Cuts the name array to l names, releasing the names cut off; returns the length.</summary>
	public static uint jxw(aq* a, uint l)
	{
		while ((uint)a->nb > l)
		{
			KName* n = (KName*)Slot(a, (uint)a->nb);
			a->nb--;
			if (n != null) { hqz(n); delete(n); }
		}
		return (uint)a->nb;
	}

	/// <summary>1-based index of the name equal to key (leb), 0 when there is none.</summary>
	public static uint jyb(aq* a, KName* key)
	{
		for (uint i = 1; i <= (uint)a->nb; i++)
			if (leb((KName*)Slot(a, i), key) == 0) return i;
		return 0;
	}

	/// <summary>1-based index of the command table item with key's id, 0 when there is none.</summary>
	public static uint kad(af* a, KCommandTable.TblItm* key)
	{
		for (uint i = 1; i <= (uint)a->nb; i++)
			if (TblItmAt((ap*)a, i)->id == key->id) return i;
		return 0;
	}

	/// <summary>1-based index of the device table item with key's key, 0 when there is none.</summary>
	public static uint jwg(em* a, KSioDevTbl.TblItm* key)
	{
		for (uint i = 1; i <= (uint)a->nb; i++)
			if (jwe((eq*)a, i)->key == key->key) return i;
		return 0;
	}

	/// <summary>Sets a table up empty with room for cap items and growth step step.</summary>
	public static void jtp(em* a, uint cap, uint step, bool sorted, bool unique)
	{
		*(int*)((nint)a + 4) = 0;
		*(int*)((nint)a + 8) = 0;
		*(int*)((nint)a + 12) = (int)hvy(step, 1);
		*(int*)((nint)a + 16) = 0;
		jua((eq*)a, cap);
	}

	/// <summary>Releases the item at the list position (+12): the last one after jud/jub set it.</summary>
	public static void juh(au* a)
	{
		uint pos = *(uint*)((nint)a + 12), n = *(uint*)((nint)a + 4);
		if (pos >= 1 && pos <= n) *(uint*)((nint)a + 4) = n - 1;
		*(uint*)((nint)a + 12) = *(uint*)((nint)a + 4);
	}

	/// <summary>Clears the error code of the list before an item is released.</summary>
	public static void jui(au* a) { ClearError(a); }

	#endregion

	#region error state

	/// <summary>Resets a state: its errors are deleted and its severity is 0.</summary>
	public static void hnp(KState* a)
	{
		hvk(&a->b, 0);
		a->xc = 0;
	}

	/// <summary>Records an error (code, id, severity, class, flags) in the state a.</summary>
	public static void hnv(KState* a, int ec, uint eid, int sv, int cl, int f)
	{
		KErro* e = (KErro*)@new((uint)sizeof(KErro));
		hnm(e, ec, eid, sv, cl, f);
		if (a->b.step == 0) a->b.step = 4;
		SetSlot(&a->b, hwu((an*)&a->b), e);
		hny(a, sv);
	}

	/// <summary>Traces a fatal error text.</summary>
	public static void lfe(byte* s)
	{
		Console.Error.WriteLine(Marshal.PtrToStringAnsi((IntPtr)s));
	}

	#endregion

	#region strings

	/// <summary>The text of a KString.</summary>
	public static string Text(KString* s)
	{
		if (s == null || s->nb <= 0) return "";
		return Encoding.Default.GetString(s->zy, s->nb);
	}

	/// <summary>Appends n bytes of b to a; returns a.</summary>
	public static KString* leg(KString* a, byte* b, uint n)
	{
		uint nb = (uint)a->nb;
		if (a->step == 0) a->step = 16;
		if (nb + n > (uint)a->mz) hvn((ai*)a, nb + n);
		for (uint i = 0; i < n; i++) a->zy[nb + i] = b[i];
		a->nb = (int)(nb + n);
		return a;
	}

	/// <summary>Appends the text of b to a (hyl in its KString form).</summary>
	public static KString* hyl(KString* a, KString* b)
	{
		return leg(a, b->zy, (uint)b->nb);
	}

	/// <summary>Releases the text buffer of a.</summary>
	public static void hop(KString* a)
	{
		delete(a->zy);
		a->zy = null;
		a->nb = 0;
		a->mz = 0;
	}

	/// <summary>Deletes the characters from position i to j (1-based) of a.</summary>
	public static void lea(KString* a, int i, uint j)
	{
		uint n = (uint)a->nb;
		if (i < 1 || j < (uint)i || (uint)i > n) return;
		j = hvo(j, n);
		for (uint k = j; k < n; k++) a->zy[i - 1 + k - j] = a->zy[k];
		a->nb = (int)(n - (j - (uint)i + 1));
	}

	/// <summary>Position (1-based) of the first character ch at or after i, 0 when there is none.</summary>
	public static uint leu(KString* a, int ch, int i)
	{
		for (int k = FirstPos(i); k <= a->nb; k++)
			if (a->zy[k - 1] == ch) return (uint)k;
		return 0;
	}

	/// <summary>The first character at or after position i that is not ch, 0 when there is none.</summary>
	public static uint lez(KString* a, int ch, int i)
	{
		for (int k = FirstPos(i); k <= a->nb; k++)
			if (a->zy[k - 1] != ch) return a->zy[k - 1];
		return 0;
	}

	/// <summary>Drops the characters ch at the end of a; returns the length left.</summary>
	public static uint lfc(KString* a, int ch)
	{
		while (a->nb > 0 && a->zy[a->nb - 1] == ch) a->nb--;
		return (uint)a->nb;
	}

	static int FirstPos(int i) { return i < 1 ? 1 : i; }

	/// <summary>Releases the text of a name.</summary>
	public static void hqz(KName* a) { hop(&a->s); }

	/// <summary>Orders two names by their indices (CompareNameIdx).</summary>
	public static int leb(KName* a, KName* b)
	{
		return CompareNameIdx(a->gct, a->jbz, b->gct, b->jbz);
	}

	/// <summary>The character at the parse position gm (1-based) of a, 0 past the end.</summary>
	public static uint how(KStr* a)
	{
		if (a->gm < 1 || a->gm > a->s.nb) return 0;
		return a->s.zy[a->gm - 1];
	}

	/// <summary>The real number written in b from its parse position on; the position moves past it.</summary>
	public static double ldy(KR8Xpr* a, KStr* b)
	{
		string s = Text(&b->s);
		int p = Math.Max(b->gm, 1) - 1, e = p;
		while (e < s.Length && s[e] != ',') e++;
		double v;
		if (p > s.Length || !double.TryParse(s.Substring(p, e - p).Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v))
		{
			hnv(&b->st, 2, 0, 3, 0, 0);
			v = 0;
		}
		b->gm = e + 1;
		return v;
	}

	/// <summary>Resets the parse position of the text at a to its first item.</summary>
	public static void hpd(KStr* a) { a->gm = 1; }
	/// <summary>Resets the text of a name to its first string.</summary>
	public static void hrd(KName* a) { a->gct = 0; a->jbz = 0; }
	/// <summary>Resets a number format to its first item.</summary>
	public static void hrv(KNStr* a) { hrs(a, 0u); }
	/// <summary>Resets a decimal string reader.</summary>
	public static void hrz(KDStr* a) { hnq(&a->st); }
	/// <summary>Resets a real value to 0.</summary>
	public static void hsb(KReal* a) { a->gj = 0; }
	/// <summary>Empties a field path.</summary>
	public static void iaj(KFieldPath* a) { a->s.nb = 0; }
	/// <summary>Rewinds an input stream.</summary>
	public static void jxs(KIStr* a) { a->pos = 0; }
	/// <summary>Releases the doubles of a real data device.</summary>
	public static void hpm(t* a) { Clear(a); }
	/// <summary>Releases the ints of an integer data device.</summary>
	public static void hps(z* a) { Clear(a); }

	#endregion

	#region commands and their arguments

	/// <summary>Argument i (1-based) of a command, null when the command has fewer.</summary>
	static KString* Arg(KCmd* a, uint i)
	{
		if (i < 1 || i > (uint)a->arg.nb) return null;
		return (KString*)Slot(&a->arg, i);
	}

	/// <summary>Appends an argument to a command (the reader fills commands this way).</summary>
	public static void AddArg(KCmd* a, string text)
	{
		KString* s = (KString*)@new((uint)sizeof(KString));
		*s = default(KString);
		byte[] b = Encoding.Default.GetBytes(text);
		fixed (byte* p = b) leg(s, p, (uint)b.Length);
		if (a->arg.step == 0) a->arg.step = 8;
		SetSlot(&a->arg, hwu(&a->arg), s);
	}

	/// <summary>True when argument i is given; when it is required and missing, the command's
	/// state gets an error.</summary>
	public static bool hsv(KCmd* a, uint i, bool required)
	{
		KString* s = Arg(a, i);
		bool given = s != null && Text(s).Trim().Length > 0;
		if (!given && required) hnv(&a->st, 1, i, 3, 0, 0);
		return given;
	}

	/// <summary>Argument i as an integer; a missing or wrong one puts an error in the command's state
	/// and ends the command.</summary>
	public static int hrh(KCmd* a, uint i)
	{
		int v;
		if (!int.TryParse(Text(Arg(a, i)).Trim(), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out v))
		{
			hnv(&a->st, 2, i, 3, 0, 0);
			throw new FormatException("wrong or missing argument");
		}
		return v;
	}

	/// <summary>Argument i as a field path (the quotes taken off); false and an error when it is
	/// required and missing.</summary>
	public static bool hrk(KCmd* a, uint i, KFieldPath* name, bool required)
	{
		if (!hsv(a, i, required)) return false;
		name->s.nb = 0;
		string s = Text(Arg(a, i)).Trim().Trim('"');
		byte[] b = Encoding.Default.GetBytes(s);
		fixed (byte* p = b) leg(&name->s, p, (uint)b.Length);
		return true;
	}

	/// <summary>Reads the numbers after argument i into box (x0, y0, w, h, p in that order) and
	/// returns how many were given.</summary>
	public static uint hsl(KCmd* a, uint i, KSimpleBox* box)
	{
		float* f = (float*)box;
		uint n = 0;
		for (uint k = i + 1; k <= (uint)a->arg.nb && n < 5; k++, n++)
		{
			float v;
			if (!float.TryParse(Text(Arg(a, k)).Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v))
			{
				hnv(&a->st, 2, k, 3, 0, 0);
				break;
			}
			f[n] = v;
		}
		return n;
	}

	/// <summary>Writes the command's arguments, comma separated, into b.</summary>
	public static void hrf(KCmd* a, KStr* b)
	{
		b->s.nb = 0;
		for (uint i = 1; i <= (uint)a->arg.nb; i++)
		{
			if (i > 1) { byte c = 44; leg(&b->s, &c, 1); }
			hyl(&b->s, Arg(a, i));
		}
		b->gm = 1;
	}

	/// <summary>Releases what a command holds: its arguments and its error state.</summary>
	public static void kdj(KCmd* a)
	{
		for (uint i = 1; i <= (uint)a->arg.nb; i++)
		{
			KString* s = Arg(a, i);
			hop(s);
			delete(s);
		}
		a->arg.nb = 0;
		if (a->arg.mz > 0) hvv(&a->arg, 0);
		hnp(&a->st);
	}

	/// <summary>Takes the next command from the command input a into *s, waiting up to tmo ms
	/// (-1: no limit); 0 when one came.</summary>
	public static int lav(at* a, KCmd** s, int tmo, bool vfy)
	{
		var q = Handle(*(int*)a) as System.Collections.Concurrent.BlockingCollection<IntPtr>;
		IntPtr c;
		if (q == null || !q.TryTake(out c, tmo)) return -1;
		*s = (KCmd*)c;
		return 0;
	}

	/// <summary>The key-in phase threads: each marks the phase it ran in its key-in state.</summary>
	public static void kyy(void* p) { ((KIpState*)p)->phase = 1; }
	public static void lau(void* p) { ((KIpState*)p)->phase = 2; }
	public static void lbx(void* p) { ((KIpState*)p)->phase = 4; }
	public static void lcw(void* p) { ((KIpState*)p)->phase = 5; }

	#endregion

	#region events and locks

	/// <summary>Waits up to tmo ms (-1: no limit) for the event; true when it was set.</summary>
	public static bool hqf(KEvent* a, int tmo)
	{
		var e = Handle(a->h) as EventWaitHandle;
		return e != null && e.WaitOne(tmo);
	}

	/// <summary>Releases the lock: its event is set.</summary>
	public static void jrr(KLock* a)
	{
		var e = Handle(a->e.h) as EventWaitHandle;
		if (e != null) e.Set();
	}

	#endregion

	#region devices

	/// <summary>Writes n characters (-1: all) of s to the device ed (its TextWriter; standard output
	/// when ed has none); returns the count written.</summary>
	public static int ldx(int ed, KString* s, int n)
	{
		string text = Text(s);
		if (n >= 0 && n < text.Length) text = text.Substring(0, n);
		TextWriter w = Handle(ed) as TextWriter ?? Console.Out;
		lock (w) { w.WriteLine(text); w.Flush(); }
		return text.Length;
	}

	/// <summary>Releases the device handle ed.</summary>
	public static void kde(int ed) { FreeHandle(ed); }

	#endregion

	#region registry

	/// <summary>Opens (or, with create, makes) the current-user key named key into regKey.</summary>
	public static void lfd(KCURegKey* regKey, KString* key, bool create)
	{
		string name = Text(key);
		RegistryKey k = create ? Registry.CurrentUser.CreateSubKey(name) : Registry.CurrentUser.OpenSubKey(name, true);
		regKey->key = k == null ? 0 : NewHandle(k);
	}

	/// <summary>Reads the value ValNam of the open key into s; false when there is none.</summary>
	public static bool lem(KSimpleRegKey* regKey, KString* ValNam, KString* s)
	{
		var k = Handle(regKey->key) as RegistryKey;
		object v = k == null ? null : k.GetValue(Text(ValNam));
		if (v == null) return false;
		s->nb = 0;
		byte[] b = Encoding.Default.GetBytes(v.ToString());
		fixed (byte* p = b) leg(s, p, (uint)b.Length);
		return true;
	}

	/// <summary>Restores the server address of the environment env (the value ServerAddress under
	/// the environment's key, its path at +28) into port; false when it is not set.</summary>
	public static bool joi(KEnv* env, KString* port)
	{
		KCURegKey k;
		jss(&k, &env->path, false);
		KString name = default(KString);
		byte[] b = Encoding.ASCII.GetBytes("ServerAddress");
		fixed (byte* p = b) leg(&name, p, (uint)b.Length);
		bool ok = lem((KSimpleRegKey*)&k, &name, port);
		hop(&name);
		FreeHandle(k.key);
		return ok;
	}

	#endregion
}
