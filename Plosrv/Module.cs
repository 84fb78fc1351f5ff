/*
 * Gathers helpers for growable arrays, length-tracked strings, a five-float box, plotting commands
 * and many groups of numeric constants. Each array record keeps a count at offset 4, a capacity at
 * offset 8, a growth step at offset 12 and a buffer pointer at offset 16. The push routines hwu
 * and hwp raise the count and first call a resize routine such as hvv when the new count passes
 * the capacity. The element accessors then index that buffer from 1. The command handlers read
 * optional numbered arguments through hsv and hrh, fall back to defaults, create the service
 * registry once under the shared nf flag, and forward to the plot service singleton. The constant
 * setters each fill one static field, and any setter that derives its value from another field
 * must run after the setter of that field.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module
{
	/// <summary>
	/// Gives the pointer array a a new buffer. When shrinking, the buffer holds exactly len slots;
	/// when growing, it holds len rounded up to the growth step. The kept elements are copied into
	/// the new allocation and the old buffer is freed. The count at offset 4 is read but never
	/// written here, so callers such as hwu store it afterwards.
	/// </summary>
	public static unsafe void hvv(an* a, uint len)
	{
		KString** b;
		uint c;
		KString** e;
		KString** f;
		KString** h;
		KString** i;
		KString** j;
		uint l;
		uint n;
		uint p;
		uint r;
		uint s;
		uint t;
		uint u;
		
		// Old buffer; both paths free it once its elements have been copied.
		h = (KString**)*(int*)((nint)a + 16);
		b = null;
		r = 0u;
		// Shrink path, taken only when len is below the current capacity.
		if (len < (uint)(*(int*)((nint)a + 8)))
		{
			// With len 0 nothing is allocated, so the record ends with a null buffer and capacity
			// 0.
			if (len > 0u)
			{
				r = len;
				t = (uint)(*(int*)((nint)a + 4));
				// Copies at most len elements, so entries past the new size are dropped; with
				// count 10 and len 4, only the first 4 survive.
				if (len < t)
				{
					p = len;
				}
				else
				{
					p = (uint)(*(int*)((nint)a + 4));
				}
				// Each slot is 4 bytes, so len << 2 is the byte size.
				b = (KString**)@new(len << 2);
				if (0u < p)
				{
					f = b;
					// Holds the distance between the old and new buffers, so adding it to the
					// moving destination pointer f gives the source slot at the same index.
					i = (KString**)((nint)h - (nint)b);
					n = p;
					do
					{
						*(int*)(f) = *(int*)((nint)i + (nint)f);
						f = (KString**)((nint)f + 4);
						n = n - 1u;
					} while (n > 0u);
				}
			}
			// Freed even when len is 0, which leaves the record with no buffer at all.
			delete((void*)h);
		}
		else
		{
			// Grow path; the step c must be nonzero because len is divided by it.
			c = (uint)(*(int*)((nint)a + 12));
			if (len % c == 0u)
			{
				l = len;
			}
			else
			{
				// Rounds len up to the next multiple of c; with c 8 and len 13, 13 / 8 is 1, so l
				// becomes 16 and 64 bytes are allocated.
				l = (len / c + 1u) * c;
			}
			// Keeps the capacity at least one step: with len 0, l is 0, so the new capacity
			// becomes c.
			if (c > l)
			{
				s = c;
			}
			else
			{
				s = l;
			}
			r = s;
			b = (KString**)@new(s << 2);
			// Copies every one of the count elements, using the same offset trick as the shrink
			// path.
			u = (uint)(*(int*)((nint)a + 4));
			if (0u < u)
			{
				e = b;
				j = (KString**)((nint)h - (nint)b);
				do
				{
					*(int*)(e) = *(int*)((nint)e + (nint)j);
					e = (KString**)((nint)e + 4);
					u = u - 1u;
				} while (u > 0u);
			}
			delete((void*)h);
		}
		*(int*)((nint)a + 16) = (int)b;
		*(int*)((nint)a + 8) = (int)r;
	}

	/// <summary>
	/// Returns the larger of two unsigned values; on a tie b is returned.
	/// </summary>
	public static uint hvy(uint a, uint b)
	{
		uint result;
		
		if (a > b)
		{
			result = a;
		}
		else
		{
			result = b;
		}
		return result;
	}

	/// <summary>
	/// Returns one more than the count of a; key is not read.
	/// </summary>
	public static unsafe uint hvz(ag* a, KErro* key)
	{
		return (uint)(*(int*)((nint)a + 4) + 1);
	}

	/// <summary>
	/// Returns the capacity field of a.
	/// </summary>
	public static unsafe uint hwb(ah* a)
	{
		return (uint)(*(int*)((nint)a + 8));
	}

	/// <summary>
	/// Returns the capacity field of a, which hvv sets.
	/// </summary>
	public static unsafe uint hwe(an* a)
	{
		return (uint)(*(int*)((nint)a + 8));
	}

	/// <summary>
	/// True when hwi returns a nonzero result for key in a.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool hwf(am* a, KString* key)
	{
		int result;
		if (hwi(a, key) == 0u)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result != 0;
	}

	/// <summary>
	/// Returns the address of the i-th slot counting from 1, so i of 1 gives the buffer start and i
	/// of 3 gives start plus 8 bytes. No bounds check is made, so i must lie between 1 and the
	/// count.
	/// </summary>
	public static unsafe KErro** hwm(ah* a, uint i)
	{
		return (KErro**)((int)(i * 4u) + *(int*)((nint)a + 16) - 4);
	}

	/// <summary>
	/// Computes the same 1-based slot address as hwm.
	/// </summary>
	public static unsafe KErro** hwn(ah* a, uint i)
	{
		return (KErro**)((int)(i * 4u) + *(int*)((nint)a + 16) - 4);
	}

	/// <summary>
	/// Lowers the count by l and returns the new count; buffer and capacity stay as they are, so l
	/// must not exceed the count.
	/// </summary>
	public static unsafe uint hwo(ah* a, uint l)
	{
		*(int*)((nint)a + 4) = *(int*)((nint)a + 4) - (int)l;
		return (uint)(*(int*)((nint)a + 4));
	}

	/// <summary>
	/// Appends one slot. The new count l is also the 1-based index of that slot for hwm or hwn.
	/// When l passes the capacity, hvi is called with l before the count is stored, so the buffer
	/// can grow first.
	/// </summary>
	public static unsafe uint hwp(ah* a)
	{
		uint l;
		l = (uint)(*(int*)((nint)a + 4) + 1);
		if (l > (uint)(*(int*)((nint)a + 8)))
		{
			hvi(a, l);
		}
		*(int*)((nint)a + 4) = (int)l;
		return l;
	}

	/// <summary>
	/// Returns the 1-based slot address in the KString pointer buffer, with the same arithmetic and
	/// lack of checks as hwm.
	/// </summary>
	public static unsafe KString** hwr(an* a, uint i)
	{
		return (KString**)((int)(i * 4u) + *(int*)((nint)a + 16) - 4);
	}

	/// <summary>
	/// Computes the same 1-based slot address as hwr.
	/// </summary>
	public static unsafe KString** hws(an* a, uint i)
	{
		return (KString**)((int)(i * 4u) + *(int*)((nint)a + 16) - 4);
	}

	/// <summary>
	/// Lowers the count of a by l and returns the new count; the buffer is left untouched.
	/// </summary>
	public static unsafe uint hwt(an* a, uint l)
	{
		*(int*)((nint)a + 4) = *(int*)((nint)a + 4) - (int)l;
		return (uint)(*(int*)((nint)a + 4));
	}

	/// <summary>
	/// Appends one slot to a and returns its 1-based index. hvv grows the buffer to at least l,
	/// rounded to the step, before the count is written; with count 4, capacity 4 and step 8, the
	/// capacity becomes 8 and 5 is returned.
	/// </summary>
	public static unsafe uint hwu(an* a)
	{
		uint l;
		l = (uint)(*(int*)((nint)a + 4) + 1);
		if (l > (uint)(*(int*)((nint)a + 8)))
		{
			hvv(a, l);
		}
		*(int*)((nint)a + 4) = (int)l;
		return l;
	}

	/// <summary>
	/// Starts one group of constant setters; the same group recurs below with other fields.
	/// </summary>
	public static void hwx()
	{
		tj = sqrt(2d);
	}

	public static void hwy()
	{
		tk = sqrt(3d);
	}

	/// <summary>
	/// Divides by tj, so hwx must have run first; otherwise tj is still zero and te becomes
	/// infinity.
	/// </summary>
	public static void hwz()
	{
		te = 1d / tj;
	}

	public static void hxa()
	{
		sp = 5.329070518200751E-15;
	}

	public static void hxb()
	{
		si = 7.275957614183426E-12;
	}

	public static void hxc()
	{
		sw = 0.9999999999999998;
	}

	public static void hxd()
	{
		sf = 1.000001;
	}

	public static void hxe()
	{
		ug = 6.283185307179586;
	}

	public static void hxf()
	{
		ud = 1.5707963267948966;
	}

	public static void hxg()
	{
		sr = 0.017453292519943295;
	}

	public static void hxh()
	{
		sg = 57.29577951308232;
	}

	public static void hxi()
	{
		td = 4.7683716E-07f;
	}

	public static void hxj()
	{
		tv = 0.9999999f;
	}

	public static void hxk()
	{
		tp = 1E-06f;
	}

	public static void hxl()
	{
		// Narrows sf to float, so hxd must run first. In the same way, hxm needs hxg, hxn needs
		// hxh and hxp needs hxe.
		tl = (float)sf;
	}

	public static void hxm()
	{
		sn = (float)sr;
	}

	public static void hxn()
	{
		tx = (float)sg;
	}

	public static void hxo()
	{
		sm = 3.1415927f;
	}

	public static void hxp()
	{
		sj = (float)ug;
	}

	/// <summary>
	/// Repeats the group for another set of fields: hxt needs hxr, and hyf, hyg, hyh and hyj need
	/// hxx, hya, hyb and hxy.
	/// </summary>
	public static void hxr()
	{
		wn = sqrt(2d);
	}

	public static void hxs()
	{
		wo = sqrt(3d);
	}

	public static void hxt()
	{
		wi = 1d / wn;
	}

	public static void hxu()
	{
		vw = 5.329070518200751E-15;
	}

	public static void hxv()
	{
		vp = 7.275957614183426E-12;
	}

	public static void hxw()
	{
		wb = 0.9999999999999998;
	}

	public static void hxx()
	{
		vm = 1.000001;
	}

	public static void hxy()
	{
		xh = 6.283185307179586;
	}

	public static void hxz()
	{
		xe = 1.5707963267948966;
	}

	public static void hya()
	{
		vy = 0.017453292519943295;
	}

	public static void hyb()
	{
		vn = 57.29577951308232;
	}

	public static void hyc()
	{
		wh = 4.7683716E-07f;
	}

	public static void hyd()
	{
		ww = 0.9999999f;
	}

	public static void hye()
	{
		ws = 1E-06f;
	}

	public static void hyf()
	{
		wp = (float)vm;
	}

	public static void hyg()
	{
		vu = (float)vy;
	}

	public static void hyh()
	{
		wy = (float)vn;
	}

	public static void hyi()
	{
		vt = 3.1415927f;
	}

	public static void hyj()
	{
		vq = (float)xh;
	}

	/// <summary>
	/// Empties the string by zeroing its length field, then passes b and its strlen length to leg;
	/// a null b gives length 0. Returns the length field as leg leaves it.
	/// </summary>
	public static unsafe uint hyk(KString* a, byte* b)
	{
		*(int*)((nint)a + 4) = 0;
		uint x;
		x = 0u;
		if (b != null)
		{
			x = strlen(b);
		}
		leg(a, b, x);
		return (uint)(*(int*)((nint)a + 4));
	}

	/// <summary>
	/// Unlike hyk and hof, leaves the length field as it is before calling leg, and returns
	/// whatever leg returns.
	/// </summary>
	public static unsafe KString* hyl(KString* a, byte* b)
	{
		uint x;
		x = 0u;
		if (b != null)
		{
			x = strlen(b);
		}
		return leg(a, b, x);
	}

	/// <summary>
	/// Returns the plot service singleton. The registry's GetInstance result is discarded; it is
	/// called only for its effect, and only once, since nf records that it has run.
	/// </summary>
	public static Drareno.Services.Plotting.IPlotService hym()
	{
		if (!nf)
		{
			Drareno.Services.ServiceRegistry.GetInstance();
			nf = true;
		}
		return Drareno.Plotting.Model.PlotService.Instance;
	}

	/// <summary>
	/// Handles the insert page command. Each of arguments 1 to 3 is read with hrh only when hsv
	/// reports it, and is 0 otherwise. The three values go to InsertPage in that order.
	/// </summary>
	public static unsafe void hyx(KInsertPage* a)
	{
		int l;
		int m;
		int p;
		p = 0;
		if (hsv((KCmd*)a, 1u, false))
		{
			p = hrh((KCmd*)a, 1u);
		}
		m = 0;
		if (hsv((KCmd*)a, 2u, false))
		{
			m = hrh((KCmd*)a, 2u);
		}
		l = 0;
		if (hsv((KCmd*)a, 3u, false))
		{
			l = hrh((KCmd*)a, 3u);
		}
		// Repeats the one-time registry setup from hym before PlotService.Instance is touched.
		if (!nf)
		{
			Drareno.Services.ServiceRegistry.GetInstance();
			nf = true;
		}
		((Drareno.Services.Plotting.IPageDepository)Drareno.Plotting.Model.PlotService.Instance).InsertPage(p, m, l);
	}

	/// <summary>
	/// Handles set container props. Arguments 1 and 2 default to 0 and argument 3 defaults to 1.
	/// </summary>
	public static unsafe void hyz(KSetContainerProps* a)
	{
		int m;
		int p;
		int v;
		Drareno.Services.Plotting.IPlotService r;
		int s;
		int t;
		int u;
		
		v = 0;
		if (hsv((KCmd*)a, 1u, false))
		{
			v = hrh((KCmd*)a, 1u);
		}
		m = 0;
		if (hsv((KCmd*)a, 2u, false))
		{
			m = hrh((KCmd*)a, 2u);
		}
		p = 1;
		if (hsv((KCmd*)a, 3u, false))
		{
			p = hrh((KCmd*)a, 3u);
		}
		if (!nf)
		{
			Drareno.Services.ServiceRegistry.GetInstance();
			nf = true;
		}
		r = Drareno.Plotting.Model.PlotService.Instance;
		s = v;
		t = m;
		// Turns argument 3 into a flag that is false only when it equals 0, so a missing third
		// argument gives true.
		if (p == 0)
		{
			u = 0;
		}
		else
		{
			u = 1;
		}
		((Drareno.Services.Plotting.IPageDepository)r).SetContainerProps(s, t, u != 0);
	}

	/// <summary>
	/// Passes argument 1, or 0 when absent, to AddHpglPage.
	/// </summary>
	public static unsafe void hza(KAddHpglPage* a)
	{
		int l;
		l = 0;
		if (hsv((KCmd*)a, 1u, false))
		{
			l = hrh((KCmd*)a, 1u);
		}
		if (!nf)
		{
			Drareno.Services.ServiceRegistry.GetInstance();
			nf = true;
		}
		((Drareno.Services.Plotting.IPageDepository)Drareno.Plotting.Model.PlotService.Instance).AddHpglPage(l);
	}

	/// <summary>
	/// Another copy of the constant group: hzl needs hzj, and hzx, hzy, hzz and iab need hzp, hzs,
	/// hzt and hzq.
	/// </summary>
	public static void hzj()
	{
		aad = sqrt(2d);
	}

	public static void hzk()
	{
		aag = sqrt(3d);
	}

	public static void hzl()
	{
		zs = 1d / aad;
	}

	public static void hzm()
	{
		yu = 5.329070518200751E-15;
	}

	public static void hzn()
	{
		yc = 7.275957614183426E-12;
	}

	public static void hzo()
	{
		zd = 0.9999999999999998;
	}

	public static void hzp()
	{
		xy = 1.000001;
	}

	public static void hzq()
	{
		abl = 6.283185307179586;
	}

	public static void hzr()
	{
		abh = 1.5707963267948966;
	}

	public static void hzs()
	{
		yy = 0.017453292519943295;
	}

	public static void hzt()
	{
		xz = 57.29577951308232;
	}

	public static void hzu()
	{
		zp = 4.7683716E-07f;
	}

	public static void hzv()
	{
		aau = 0.9999999f;
	}

	public static void hzw()
	{
		aan = 1E-06f;
	}

	public static void hzx()
	{
		aaj = (float)xy;
	}

	public static void hzy()
	{
		yp = (float)yy;
	}

	public static void hzz()
	{
		aay = (float)xz;
	}

	public static void iaa()
	{
		yo = 3.1415927f;
	}

	public static void iab()
	{
		yd = (float)abl;
	}

	/// <summary>
	/// Runs iaj on a, then hnp on the KState that sits 40 bytes into a.
	/// </summary>
	public static unsafe void ial(KFieldPath* a)
	{
		iaj(a);
		hnp((KState*)((nint)a + 40));
	}

	/// <summary>
	/// Returns the count field of a.
	/// </summary>
	public static unsafe uint iba(ar* a)
	{
		return (uint)(*(int*)((nint)a + 4));
	}

	/// <summary>
	/// Returns the 1-based slot address in the KName pointer buffer, unchecked, like hwr.
	/// </summary>
	public static unsafe KName** ibb(ar* a, uint i)
	{
		return (KName**)((int)(i * 4u) + *(int*)((nint)a + 16) - 4);
	}

	/// <summary>
	/// Returns the ushort buffer of a without checks; it is null after ibt resizes to 0.
	/// </summary>
	public static unsafe ushort* ibf(dc* a)
	{
		return (ushort*)*(int*)((nint)a + 16);
	}

	/// <summary>
	/// Empties a by zeroing its count; the buffer and capacity are kept, so later appends reuse
	/// them.
	/// </summary>
	public static unsafe void ibg(dc* a)
	{
		*(int*)((nint)a + 4) = 0;
	}

	/// <summary>
	/// Makes sure the capacity is at least len, growing through ibq, and returns the capacity. The
	/// result may exceed len after rounding to the step; the buffer is never shrunk here.
	/// </summary>
	public static unsafe uint ibm(ar* a, uint len)
	{
		if (len > (uint)(*(int*)((nint)a + 8)))
		{
			ibq(a, len);
		}
		return (uint)(*(int*)((nint)a + 8));
	}

	public static unsafe KName** ibn(ar* a, uint i)
	{
		return (KName**)((int)(i * 4u) + *(int*)((nint)a + 16) - 4);
	}

	/// <summary>
	/// Same capacity check as ibm.
	/// </summary>
	public static unsafe uint ibo(ar* a, uint len)
	{
		if (len > (uint)(*(int*)((nint)a + 8)))
		{
			ibq(a, len);
		}
		return (uint)(*(int*)((nint)a + 8));
	}

	/// <summary>
	/// Performs the same resize as hvv for ar records with 4-byte slots, including the null buffer
	/// left when len is 0.
	/// </summary>
	public static unsafe void ibq(ar* a, uint len)
	{
		KName** b;
		uint c;
		KName** e;
		KName** f;
		KName** h;
		KName** i;
		KName** j;
		uint l;
		uint n;
		uint p;
		uint r;
		uint s;
		uint t;
		uint u;
		
		h = (KName**)*(int*)((nint)a + 16);
		b = null;
		r = 0u;
		if (len < (uint)(*(int*)((nint)a + 8)))
		{
			if (len > 0u)
			{
				r = len;
				t = (uint)(*(int*)((nint)a + 4));
				if (len < t)
				{
					p = len;
				}
				else
				{
					p = (uint)(*(int*)((nint)a + 4));
				}
				b = (KName**)@new(len << 2);
				if (0u < p)
				{
					f = b;
					i = (KName**)((nint)h - (nint)b);
					n = p;
					do
					{
						*(int*)(f) = *(int*)((nint)i + (nint)f);
						f = (KName**)((nint)f + 4);
						n = n - 1u;
					} while (n > 0u);
				}
			}
			delete((void*)h);
		}
		else
		{
			c = (uint)(*(int*)((nint)a + 12));
			if (len % c == 0u)
			{
				l = len;
			}
			else
			{
				l = (len / c + 1u) * c;
			}
			if (c > l)
			{
				s = c;
			}
			else
			{
				s = l;
			}
			r = s;
			b = (KName**)@new(s << 2);
			u = (uint)(*(int*)((nint)a + 4));
			if (0u < u)
			{
				e = b;
				j = (KName**)((nint)h - (nint)b);
				do
				{
					*(int*)(e) = *(int*)((nint)e + (nint)j);
					e = (KName**)((nint)e + 4);
					u = u - 1u;
				} while (u > 0u);
			}
			delete((void*)h);
		}
		*(int*)((nint)a + 16) = (int)b;
		*(int*)((nint)a + 8) = (int)r;
	}

	/// <summary>
	/// Performs the same resize for dc records of 2-byte ushort elements, so byte sizes are len
	/// &lt;&lt; 1 and the copy moves two bytes per element. With step 16 and len 20, the capacity
	/// becomes 32 and 64 bytes are allocated.
	/// </summary>
	public static unsafe void ibt(dc* a, uint len)
	{
		ushort* b;
		uint c;
		ushort* e;
		ushort* f;
		ushort* h;
		ushort* i;
		ushort* j;
		uint l;
		uint n;
		uint p;
		uint r;
		uint s;
		uint t;
		uint u;
		
		h = (ushort*)*(int*)((nint)a + 16);
		b = null;
		r = 0u;
		if (len < (uint)(*(int*)((nint)a + 8)))
		{
			if (len > 0u)
			{
				r = len;
				t = (uint)(*(int*)((nint)a + 4));
				if (len < t)
				{
					p = len;
				}
				else
				{
					p = (uint)(*(int*)((nint)a + 4));
				}
				b = (ushort*)@new(len << 1);
				if (0u < p)
				{
					f = b;
					i = (ushort*)((nint)h - (nint)b);
					n = p;
					do
					{
						*(short*)(f) = *(short*)((nint)i + (nint)f);
						f = (ushort*)((nint)f + 2);
						n = n - 1u;
					} while (n > 0u);
				}
			}
			delete((void*)h);
		}
		else
		{
			c = (uint)(*(int*)((nint)a + 12));
			if (len % c == 0u)
			{
				l = len;
			}
			else
			{
				l = (len / c + 1u) * c;
			}
			if (c > l)
			{
				s = c;
			}
			else
			{
				s = l;
			}
			r = s;
			b = (ushort*)@new(s << 1);
			u = (uint)(*(int*)((nint)a + 4));
			if (0u < u)
			{
				e = b;
				j = (ushort*)((nint)h - (nint)b);
				do
				{
					*(short*)(e) = *(short*)((nint)e + (nint)j);
					e = (ushort*)((nint)e + 2);
					u = u - 1u;
				} while (u > 0u);
			}
			delete((void*)h);
		}
		*(int*)((nint)a + 16) = (int)b;
		*(int*)((nint)a + 8) = (int)r;
	}

	/// <summary>
	/// Constant group: ibx needs ibv, and icj, ick, icl and icn need icb, ice, icf and icc.
	/// </summary>
	public static void ibv()
	{
		adv = sqrt(2d);
	}

	public static void ibw()
	{
		adw = sqrt(3d);
	}

	public static void ibx()
	{
		adp = 1d / adv;
	}

	public static void iby()
	{
		adc = 5.329070518200751E-15;
	}

	public static void ibz()
	{
		acv = 7.275957614183426E-12;
	}

	public static void ica()
	{
		adi = 0.9999999999999998;
	}

	public static void icb()
	{
		acs = 1.000001;
	}

	public static void icc()
	{
		aep = 6.283185307179586;
	}

	public static void icd()
	{
		aem = 1.5707963267948966;
	}

	public static void ice()
	{
		adf = 0.017453292519943295;
	}

	public static void icf()
	{
		act = 57.29577951308232;
	}

	public static void icg()
	{
		ado = 4.7683716E-07f;
	}

	public static void ich()
	{
		aee = 0.9999999f;
	}

	public static void ici()
	{
		aea = 1E-06f;
	}

	public static void icj()
	{
		adx = (float)acs;
	}

	public static void ick()
	{
		ada = (float)adf;
	}

	public static void icl()
	{
		aeg = (float)act;
	}

	public static void icm()
	{
		acz = 3.1415927f;
	}

	public static void icn()
	{
		acw = (float)aep;
	}

	/// <summary>
	/// Behaves like hyk but returns the result of leg instead of the length field.
	/// </summary>
	public static unsafe KString* hof(KString* a, byte* b)
	{
		*(int*)((nint)a + 4) = 0;
		uint x;
		x = 0u;
		if (b != null)
		{
			x = strlen(b);
		}
		return leg(a, b, x);
	}

	/// <summary>
	/// True when the count at offset 4 of a is zero.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool icp(ai* a)
	{
		return *(int*)((nint)a + 4) == 0;
	}

	/// <summary>
	/// Constant group: ics needs icq, and ide, idf, idg and idi need icw, icz, ida and icx.
	/// </summary>
	public static void icq()
	{
		agb = sqrt(2d);
	}

	public static void icr()
	{
		agc = sqrt(3d);
	}

	public static void ics()
	{
		afw = 1d / agb;
	}

	public static void ict()
	{
		afk = 5.329070518200751E-15;
	}

	public static void icu()
	{
		afd = 7.275957614183426E-12;
	}

	public static void icv()
	{
		afp = 0.9999999999999998;
	}

	public static void icw()
	{
		afa = 1.000001;
	}

	public static void icx()
	{
		agv = 6.283185307179586;
	}

	public static void icy()
	{
		ags = 1.5707963267948966;
	}

	public static void icz()
	{
		afm = 0.017453292519943295;
	}

	public static void ida()
	{
		afb = 57.29577951308232;
	}

	public static void idb()
	{
		afv = 4.7683716E-07f;
	}

	public static void idc()
	{
		agk = 0.9999999f;
	}

	public static void idd()
	{
		agg = 1E-06f;
	}

	public static void ide()
	{
		agd = (float)afa;
	}

	public static void idf()
	{
		afi = (float)afm;
	}

	public static void idg()
	{
		agm = (float)afb;
	}

	public static void idh()
	{
		afh = 3.1415927f;
	}

	public static void idi()
	{
		afe = (float)agv;
	}

	/// <summary>
	/// Constant group: idn needs idl, and idz, iea, ieb and ied need idr, idu, idv and ids.
	/// </summary>
	public static void idl()
	{
		aik = sqrt(2d);
	}

	public static void idm()
	{
		ail = sqrt(3d);
	}

	public static void idn()
	{
		aif = 1d / aik;
	}

	public static void ido()
	{
		aht = 5.329070518200751E-15;
	}

	public static void idp()
	{
		ahm = 7.275957614183426E-12;
	}

	public static void idq()
	{
		ahy = 0.9999999999999998;
	}

	public static void idr()
	{
		ahj = 1.000001;
	}

	public static void ids()
	{
		aje = 6.283185307179586;
	}

	public static void idt()
	{
		ajb = 1.5707963267948966;
	}

	public static void idu()
	{
		ahv = 0.017453292519943295;
	}

	public static void idv()
	{
		ahk = 57.29577951308232;
	}

	public static void idw()
	{
		aie = 4.7683716E-07f;
	}

	public static void idx()
	{
		ait = 0.9999999f;
	}

	public static void idy()
	{
		aip = 1E-06f;
	}

	public static void idz()
	{
		aim = (float)ahj;
	}

	public static void iea()
	{
		ahr = (float)ahv;
	}

	public static void ieb()
	{
		aiv = (float)ahk;
	}

	public static void iec()
	{
		ahq = 3.1415927f;
	}

	public static void ied()
	{
		ahn = (float)aje;
	}

	/// <summary>
	/// Constant group: ien needs iel, and iez, ifa, ifb and ifd need ier, ieu, iev and ies.
	/// </summary>
	public static void iel()
	{
		akr = sqrt(2d);
	}

	public static void iem()
	{
		aks = sqrt(3d);
	}

	public static void ien()
	{
		akm = 1d / akr;
	}

	public static void ieo()
	{
		aka = 5.329070518200751E-15;
	}

	public static void iep()
	{
		ajt = 7.275957614183426E-12;
	}

	public static void ieq()
	{
		akf = 0.9999999999999998;
	}

	public static void ier()
	{
		ajq = 1.000001;
	}

	public static void ies()
	{
		all = 6.283185307179586;
	}

	public static void iet()
	{
		ali = 1.5707963267948966;
	}

	public static void ieu()
	{
		akc = 0.017453292519943295;
	}

	public static void iev()
	{
		ajr = 57.29577951308232;
	}

	public static void iew()
	{
		akl = 4.7683716E-07f;
	}

	public static void iex()
	{
		ala = 0.9999999f;
	}

	public static void iey()
	{
		akw = 1E-06f;
	}

	public static void iez()
	{
		akt = (float)ajq;
	}

	public static void ifa()
	{
		ajy = (float)akc;
	}

	public static void ifb()
	{
		alc = (float)ajr;
	}

	public static void ifc()
	{
		ajx = 3.1415927f;
	}

	public static void ifd()
	{
		aju = (float)all;
	}

	/// <summary>
	/// Constant group: ifi needs ifg, and ifu, ifv, ifw and ify need ifm, ifp, ifq and ifn.
	/// </summary>
	public static void ifg()
	{
		ana = sqrt(2d);
	}

	public static void ifh()
	{
		anb = sqrt(3d);
	}

	public static void ifi()
	{
		amv = 1d / ana;
	}

	public static void ifj()
	{
		amj = 5.329070518200751E-15;
	}

	public static void ifk()
	{
		amc = 7.275957614183426E-12;
	}

	public static void ifl()
	{
		amo = 0.9999999999999998;
	}

	public static void ifm()
	{
		alz = 1.000001;
	}

	public static void ifn()
	{
		anv = 6.283185307179586;
	}

	public static void ifo()
	{
		ans = 1.5707963267948966;
	}

	public static void ifp()
	{
		aml = 0.017453292519943295;
	}

	public static void ifq()
	{
		ama = 57.29577951308232;
	}

	public static void ifr()
	{
		amu = 4.7683716E-07f;
	}

	public static void ifs()
	{
		ank = 0.9999999f;
	}

	public static void ift()
	{
		ang = 1E-06f;
	}

	public static void ifu()
	{
		anc = (float)alz;
	}

	public static void ifv()
	{
		amh = (float)aml;
	}

	public static void ifw()
	{
		anm = (float)ama;
	}

	public static void ifx()
	{
		amg = 3.1415927f;
	}

	public static void ify()
	{
		amd = (float)anv;
	}

	/// <summary>
	/// Constant group: igi needs igg, and igu, igv, igw and igy need igm, igp, igq and ign.
	/// </summary>
	public static void igg()
	{
		api = sqrt(2d);
	}

	public static void igh()
	{
		apj = sqrt(3d);
	}

	public static void igi()
	{
		apd = 1d / api;
	}

	public static void igj()
	{
		aor = 5.329070518200751E-15;
	}

	public static void igk()
	{
		aok = 7.275957614183426E-12;
	}

	public static void igl()
	{
		aow = 0.9999999999999998;
	}

	public static void igm()
	{
		aoh = 1.000001;
	}

	public static void ign()
	{
		aqc = 6.283185307179586;
	}

	public static void igo()
	{
		apz = 1.5707963267948966;
	}

	public static void igp()
	{
		aot = 0.017453292519943295;
	}

	public static void igq()
	{
		aoi = 57.29577951308232;
	}

	public static void igr()
	{
		apc = 4.7683716E-07f;
	}

	public static void igs()
	{
		apr = 0.9999999f;
	}

	public static void igt()
	{
		apn = 1E-06f;
	}

	public static void igu()
	{
		apk = (float)aoh;
	}

	public static void igv()
	{
		aop = (float)aot;
	}

	public static void igw()
	{
		apt = (float)aoi;
	}

	public static void igx()
	{
		aoo = 3.1415927f;
	}

	public static void igy()
	{
		aol = (float)aqc;
	}

	/// <summary>
	/// Zeroes all five floats of the box at offsets 0 to 16 and returns the same pointer, so the
	/// call can serve as an initializer.
	/// </summary>
	[SpecialName]
	public static unsafe KSimpleBox* hql(KSimpleBox* a)
	{
		*(float*)a = 0f;
		*(float*)((nint)a + 4) = 0f;
		*(float*)((nint)a + 8) = 0f;
		*(float*)((nint)a + 12) = 0f;
		*(float*)((nint)a + 16) = 0f;
		return a;
	}

	/// <summary>
	/// Reads the float at offset 0; iha, ihb, ihc and ihd read offsets 4, 8, 12 and 16.
	/// </summary>
	public static unsafe float igz(KSimpleBox* a)
	{
		return *(float*)a;
	}

	public static unsafe float iha(KSimpleBox* a)
	{
		return *(float*)((nint)a + 4);
	}

	public static unsafe float ihb(KSimpleBox* a)
	{
		return *(float*)((nint)a + 8);
	}

	public static unsafe float ihc(KSimpleBox* a)
	{
		return *(float*)((nint)a + 12);
	}

	public static unsafe float ihd(KSimpleBox* a)
	{
		return *(float*)((nint)a + 16);
	}

	/// <summary>
	/// Resets the box to zeros like hql, without returning it.
	/// </summary>
	public static unsafe void ihe(KSimpleBox* a)
	{
		*(float*)a = 0f;
		*(float*)((nint)a + 4) = 0f;
		*(float*)((nint)a + 8) = 0f;
		*(float*)((nint)a + 12) = 0f;
		*(float*)((nint)a + 16) = 0f;
	}

	/// <summary>
	/// Constant group: ihl needs ihj, and ihx, ihy, ihz and iib need ihp, ihs, iht and ihq.
	/// </summary>
	public static void ihj()
	{
		aro = sqrt(2d);
	}

	public static void ihk()
	{
		arp = sqrt(3d);
	}

	public static void ihl()
	{
		arj = 1d / aro;
	}

	public static void ihm()
	{
		aqx = 5.329070518200751E-15;
	}

	public static void ihn()
	{
		aqq = 7.275957614183426E-12;
	}

	public static void iho()
	{
		arc = 0.9999999999999998;
	}

	public static void ihp()
	{
		aqn = 1.000001;
	}

	public static void ihq()
	{
		asi = 6.283185307179586;
	}

	public static void ihr()
	{
		asf = 1.5707963267948966;
	}

	public static void ihs()
	{
		aqz = 0.017453292519943295;
	}

	public static void iht()
	{
		aqo = 57.29577951308232;
	}

	public static void ihu()
	{
		ari = 4.7683716E-07f;
	}

	public static void ihv()
	{
		arx = 0.9999999f;
	}

	public static void ihw()
	{
		art = 1E-06f;
	}

	public static void ihx()
	{
		arq = (float)aqn;
	}

	public static void ihy()
	{
		aqv = (float)aqz;
	}

	public static void ihz()
	{
		arz = (float)aqo;
	}

	public static void iia()
	{
		aqu = 3.1415927f;
	}

	public static void iib()
	{
		aqr = (float)asi;
	}

	/// <summary>
	/// Prints all pages after the registry setup; nothing is read from a.
	/// </summary>
	public static unsafe void iid(KPrintAllPages* a)
	{
		if (!nf)
		{
			Drareno.Services.ServiceRegistry.GetInstance();
			nf = true;
		}
		((Drareno.Services.Plotting.IPrinterHandler)Drareno.Plotting.Model.PlotService.Instance).PrintAllPages();
	}

	/// <summary>
	/// Constant group: iih needs iif, and iit, iiu, iiv and iix need iil, iio, iip and iim.
	/// </summary>
	public static void iif()
	{
		atv = sqrt(2d);
	}

	public static void iig()
	{
		atw = sqrt(3d);
	}

	public static void iih()
	{
		atq = 1d / atv;
	}

	public static void iii()
	{
		atd = 5.329070518200751E-15;
	}

	public static void iij()
	{
		asw = 7.275957614183426E-12;
	}

	public static void iik()
	{
		ati = 0.9999999999999998;
	}

	public static void iil()
	{
		ast = 1.000001;
	}

	public static void iim()
	{
		aup = 6.283185307179586;
	}

	public static void iin()
	{
		aum = 1.5707963267948966;
	}

	public static void iio()
	{
		atf = 0.017453292519943295;
	}

	public static void iip()
	{
		asu = 57.29577951308232;
	}

	public static void iiq()
	{
		atp = 4.7683716E-07f;
	}

	public static void iir()
	{
		aue = 0.9999999f;
	}

	public static void iis()
	{
		aua = 1E-06f;
	}

	public static void iit()
	{
		atx = (float)ast;
	}

	public static void iiu()
	{
		atb = (float)atf;
	}

	public static void iiv()
	{
		aug = (float)asu;
	}

	public static void iiw()
	{
		ata = 3.1415927f;
	}

	public static void iix()
	{
		asx = (float)aup;
	}

	/// <summary>
	/// Passes arguments 1 and 2, each 0 when absent, to SelectPage in that order.
	/// </summary>
	public static unsafe void iiy(KSelPage* a)
	{
		int l;
		int m;

		if (hsv((KCmd*)a, 1u, false))
		{
			m = hrh((KCmd*)a, 1u);
		}
		else
		{
			m = 0;
		}
		if (hsv((KCmd*)a, 2u, false))
		{
			l = hrh((KCmd*)a, 2u);
		}
		else
		{
			l = 0;
		}
		if (!nf)
		{
			Drareno.Services.ServiceRegistry.GetInstance();
			nf = true;
		}
		((Drareno.Services.Plotting.IPageDepository)Drareno.Plotting.Model.PlotService.Instance).SelectPage(m, l);
	}

	/// <summary>
	/// Passes argument 1, or 0 when absent, to DelPage.
	/// </summary>
	public static unsafe void iiz(KDelPage* a)
	{
		int l;

		if (hsv((KCmd*)a, 1u, false))
		{
			l = hrh((KCmd*)a, 1u);
		}
		else
		{
			l = 0;
		}
		if (!nf)
		{
			Drareno.Services.ServiceRegistry.GetInstance();
			nf = true;
		}
		((Drareno.Services.Plotting.IPageDepository)Drareno.Plotting.Model.PlotService.Instance).DelPage(l);
	}

	/// <summary>
	/// Calls DelAllPages after the registry setup; a is not read.
	/// </summary>
	public static unsafe void ija(KDelAllPages* a)
	{
		if (!nf)
		{
			Drareno.Services.ServiceRegistry.GetInstance();
			nf = true;
		}
		((Drareno.Services.Plotting.IPageDepository)Drareno.Plotting.Model.PlotService.Instance).DelAllPages();
	}

	/// <summary>
	/// Constant group: ijd needs ijb, and ijp, ijq, ijr and ijt need ijh, ijk, ijl and iji.
	/// </summary>
	public static void ijb()
	{
		awb = sqrt(2d);
	}

	public static void ijc()
	{
		awc = sqrt(3d);
	}

	public static void ijd()
	{
		avw = 1d / awb;
	}

	public static void ije()
	{
		avk = 5.329070518200751E-15;
	}

	public static void ijf()
	{
		avd = 7.275957614183426E-12;
	}

	public static void ijg()
	{
		avp = 0.9999999999999998;
	}

	public static void ijh()
	{
		ava = 1.000001;
	}

	public static void iji()
	{
		awv = 6.283185307179586;
	}

	public static void ijj()
	{
		aws = 1.5707963267948966;
	}

	public static void ijk()
	{
		avm = 0.017453292519943295;
	}

	public static void ijl()
	{
		avb = 57.29577951308232;
	}

	public static void ijm()
	{
		avv = 4.7683716E-07f;
	}

	public static void ijn()
	{
		awk = 0.9999999f;
	}

	public static void ijo()
	{
		awg = 1E-06f;
	}

	public static void ijp()
	{
		awd = (float)ava;
	}

	public static void ijq()
	{
		avi = (float)avm;
	}

	public static void ijr()
	{
		awm = (float)avb;
	}

	public static void ijs()
	{
		avh = 3.1415927f;
	}

	public static void ijt()
	{
		ave = (float)awv;
	}

	/// <summary>
	/// Constant group: ikb needs ijz, and ikn, iko, ikp and ikr need ikf, iki, ikj and ikg.
	/// </summary>
	public static void ijz()
	{
		ayi = sqrt(2d);
	}

	public static void ika()
	{
		ayj = sqrt(3d);
	}

	public static void ikb()
	{
		ayd = 1d / ayi;
	}

	public static void ikc()
	{
		axr = 5.329070518200751E-15;
	}

	public static void ikd()
	{
		axk = 7.275957614183426E-12;
	}

	public static void ike()
	{
		axw = 0.9999999999999998;
	}

	public static void ikf()
	{
		axh = 1.000001;
	}

	public static void ikg()
	{
		azc = 6.283185307179586;
	}

	public static void ikh()
	{
		ayz = 1.5707963267948966;
	}

	public static void iki()
	{
		axt = 0.017453292519943295;
	}

	public static void ikj()
	{
		axi = 57.29577951308232;
	}

	public static void ikk()
	{
		ayc = 4.7683716E-07f;
	}

	public static void ikl()
	{
		ayr = 0.9999999f;
	}

	public static void ikm()
	{
		ayn = 1E-06f;
	}

	public static void ikn()
	{
		ayk = (float)axh;
	}

	public static void iko()
	{
		axp = (float)axt;
	}

	public static void ikp()
	{
		ayt = (float)axi;
	}

	public static void ikq()
	{
		axo = 3.1415927f;
	}

	public static void ikr()
	{
		axl = (float)azc;
	}

	/// <summary>
	/// Constant group: ikx needs ikv, and ilj, ilk, ill and iln need ilb, ile, ilf and ilc.
	/// </summary>
	public static void ikv()
	{
		bas = sqrt(2d);
	}

	public static void ikw()
	{
		bat = sqrt(3d);
	}

	public static void ikx()
	{
		ban = 1d / bas;
	}

	public static void iky()
	{
		bab = 5.329070518200751E-15;
	}

	public static void ikz()
	{
		azu = 7.275957614183426E-12;
	}

	public static void ila()
	{
		bag = 0.9999999999999998;
	}

	public static void ilb()
	{
		azr = 1.000001;
	}

	public static void ilc()
	{
		bbm = 6.283185307179586;
	}

	public static void ild()
	{
		bbj = 1.5707963267948966;
	}

	public static void ile()
	{
		bad = 0.017453292519943295;
	}

	public static void ilf()
	{
		azs = 57.29577951308232;
	}

	public static void ilg()
	{
		bam = 4.7683716E-07f;
	}

	public static void ilh()
	{
		bbb = 0.9999999f;
	}

	public static void ili()
	{
		bax = 1E-06f;
	}

	public static void ilj()
	{
		bau = (float)azr;
	}

	public static void ilk()
	{
		azz = (float)bad;
	}

	public static void ill()
	{
		bbd = (float)azs;
	}

	public static void ilm()
	{
		azy = 3.1415927f;
	}

	public static void iln()
	{
		azv = (float)bbm;
	}

	/// <summary>
	/// Returns the larger of two signed values, with b on a tie; imc(-3, 2) gives 2.
	/// </summary>
	public static int imc(int a, int b)
	{
		int result;
		
		if (a > b)
		{
			result = a;
		}
		else
		{
			result = b;
		}
		return result;
	}

	/// <summary>
	/// Constant group: imf divides by bcy, so imd must run before it.
	/// </summary>
	public static void imd()
	{
		bcy = sqrt(2d);
	}

	public static void ime()
	{
		bcz = sqrt(3d);
	}

	public static void imf()
	{
		bct = 1d / bcy;
	}

	public static void img()
	{
		bch = 5.329070518200751E-15;
	}

	public static void imh()
	{
		bca = 7.275957614183426E-12;
	}

	public static void imi()
	{
		bcm = 0.9999999999999998;
	}

	public static void imj()
	{
		bbx = 1.000001;
	}

	public static void imk()
	{
		bds = 6.283185307179586;
	}
}
