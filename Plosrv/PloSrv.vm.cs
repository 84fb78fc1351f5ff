/*
 * Assigns numeric values to static fields of Module and forwards a few plotting commands to the
 * plot service. Most methods each write one field, in repeating runs: a double field gets a
 * literal or the value sqrt returns, and later methods narrow some of those doubles into float
 * fields, so within a run the double setter must run before its float copy. The command handlers
 * take a pointer to a command struct and read up to two integer arguments through hsv and hrh,
 * each with its own default. They call ServiceRegistry.GetInstance once, guarded by the shared nf
 * flag, and then call one method on PlotService.Instance through a plotting interface. iyr and izo
 * read raw 32-bit values at fixed byte offsets inside native structs.
 */
using System;

internal partial class Module
{
	/// <summary>
	/// Stores half of 3.141592653589793 at double precision. Like the other parameterless setters,
	/// it reads no input and writes one static field, so repeating the call changes nothing.
	/// </summary>
	public static void iml()
	{
		bdp = 1.5707963267948966d;
	}
	public static void imm()
	{
		bcj = 0.017453292519943295d;
	}
	public static void imn()
	{
		bby = 57.29577951308232d;
	}
	public static void imo()
	{
		bcs = 4.7683716E-07f;
	}
	public static void imp()
	{
		bdh = 0.9999999f;
	}
	public static void imq()
	{
		bdd = 1E-06f;
	}
	public static void imr()
	{
		// Narrows bbx to float with round-to-nearest, using bbx's value at call time. If bbx is
		// assigned later, bda keeps the older copy.
		bda = (System.Single)bbx;
	}
	public static void ims()
	{
		// Reads bcj, which imm assigns, so imm must run first. 0.017453292519943295 rounds to
		// about 0.017453292f.
		bcf = (System.Single)bcj;
	}
	public static void imt()
	{
		// Depends on imn having set bby. Float spacing near 57 is about 3.8e-6, so the copy of
		// 57.29577951308232 is within about 2e-6 of the double.
		bdj = (System.Single)bby;
	}
	public static void imu()
	{
		bce = 3.1415927f;
	}

	public static void imv()
	{
		// Copies bds into a float at call time and has the same ordering need as imr.
		bcb = (System.Single)bds;
	}
	public static unsafe void imw(KSync* a)
	{
		Int32 iNum;
		// The default of 2 is used unless hsv returns true for argument index 1. In that case
		// hrh's result for the same index replaces it, and the value reaches Sync as its second
		// parameter, with 0 as the first.
		iNum = 2;
		if (hsv((KCmd*)a, 1, false))
		{
			iNum = hrh((KCmd*)a, 1);
		}
		// nf is shared by every handler below, so only the first handler to get here calls
		// ServiceRegistry.GetInstance, and it does so before PlotService.Instance is read. The
		// returned value is discarded. nf is set only after the call returns, so if GetInstance
		// throws, nf stays false and the next handler tries again.
		if (nf == false)
		{
			Drareno.Services.ServiceRegistry.GetInstance();
			nf = true;
		}
		((Drareno.Services.Plotting.IPageDepository)Drareno.Plotting.Model.PlotService.Instance).Sync(0, iNum);
	}
	public static unsafe void imx(KLogDebug* a)
	{
		Int32 iNum;
		// LogDebug gets a bool made from this integer. Any nonzero value, such as -1 or 5, gives
		// true. A missing argument leaves 0 and gives false.
		iNum = 0;
		if (hsv((KCmd*)a, 1, false))
		{
			iNum = hrh((KCmd*)a, 1);
		}
		if (nf == false)
		{
			Drareno.Services.ServiceRegistry.GetInstance();
			nf = true;
		}
		((Drareno.Services.Plotting.IContextAttributeHandler)Drareno.Plotting.Model.PlotService.Instance).LogDebug(0 != iNum ? true : false);
	}
	public static unsafe void imy(KResetContextAtt* a)
	{
		Int32 iNum;
		// Unlike imx, the integer, default 0, reaches ResetContextAttribs unchanged.
		iNum = 0;
		if (hsv((KCmd*)a, 1, false))
		{
			iNum = hrh((KCmd*)a, 1);
		}
		if (nf == false)
		{
			Drareno.Services.ServiceRegistry.GetInstance();
			nf = true;
		}
		((Drareno.Services.Plotting.IContextAttributeHandler)Drareno.Plotting.Model.PlotService.Instance).ResetContextAttribs(iNum);
	}
	public static unsafe void imz(KSetDesignMode* a)
	{
		Int32 iNum;
		Int32 iNum2;
		// hsv checks each index separately, so argument 2 can be present while argument 1 is
		// missing. Argument 1 is passed to SetDesignMode as an integer, and for argument 2 only
		// zero versus nonzero matters.
		iNum2 = 0;
		if (hsv((KCmd*)a, 1, false))
		{
			iNum2 = hrh((KCmd*)a, 1);
		}
		iNum = 0;
		if (hsv((KCmd*)a, 2, false))
		{
			iNum = hrh((KCmd*)a, 2);
		}
		if (nf == false)
		{
			Drareno.Services.ServiceRegistry.GetInstance();
			nf = true;
		}
		((Drareno.Services.Plotting.IContextAttributeHandler)Drareno.Plotting.Model.PlotService.Instance).SetDesignMode(iNum2, 0 != iNum ? true : false);
	}
	public static unsafe void ina(KEnableBackground* a)
	{
		Int32 iNum;
		Int32 iNum2;
		// Same shape as imz: iNum2 passes through as an integer and iNum becomes a flag. Arguments
		// (3, 0) give EnableBackground(3, false), and (3, 7) give EnableBackground(3, true).
		iNum2 = 0;
		if (hsv((KCmd*)a, 1, false))
		{
			iNum2 = hrh((KCmd*)a, 1);
		}
		iNum = 0;
		if (hsv((KCmd*)a, 2, false))
		{
			iNum = hrh((KCmd*)a, 2);
		}
		if (nf == false)
		{
			Drareno.Services.ServiceRegistry.GetInstance();
			nf = true;
		}
		((Drareno.Services.Plotting.IContextAttributeHandler)Drareno.Plotting.Model.PlotService.Instance).EnableBackground(iNum2, 0 != iNum ? true : false);
	}
	public static unsafe void inh(KIgnoreColorsHpgl* a)
	{
		Int32 iNum;
		Int32 iNum2;
		// Both arguments default to 0, so a command with neither present calls IgnoreColorsHpgl(0,
		// false).
		iNum2 = 0;
		if (hsv((KCmd*)a, 1, false))
		{
			iNum2 = hrh((KCmd*)a, 1);
		}
		iNum = 0;
		if (hsv((KCmd*)a, 2, false))
		{
			iNum = hrh((KCmd*)a, 2);
		}
		if (nf == false)
		{
			Drareno.Services.ServiceRegistry.GetInstance();
			nf = true;
		}
		((Drareno.Services.Plotting.IContextAttributeHandler)Drareno.Plotting.Model.PlotService.Instance).IgnoreColorsHpgl(iNum2, 0 != iNum ? true : false);
	}
	/// <summary>
	/// Starts a run of setters that repeats many times below with other field names. Each run
	/// stores sqrt's result for 2 and 3, a reciprocal of the first, a set of fixed doubles and
	/// floats, and float copies of four doubles.
	/// </summary>
	public static void inl()
	{
		bfe = sqrt(2d);
	}
	public static void inm()
	{
		bff = sqrt(3d);
	}
	public static void inn()
	{
		// Divides by bfe, so inl must run first. If bfe is still zero, double division yields
		// positive infinity rather than throwing.
		bez = 1d / bfe;
	}
	public static void ino()
	{
		ben = 5.329070518200751E-15d;
	}
	public static void inp()
	{
		beg = 7.275957614183426E-12d;
	}
	public static void inq()
	{
		bes = 0.9999999999999998d;
	}
	public static void inr()
	{
		bed = 1.000001d;
	}
	public static void ins()
	{
		bfy = 6.283185307179586d;
	}
	public static void inu()
	{
		bfv = 1.5707963267948966d;
	}
	public static void inv()
	{
		bep = 0.017453292519943295d;
	}
	public static void inw()
	{
		bee = 57.29577951308232d;
	}
	public static void inx()
	{
		bey = 4.7683716E-07f;
	}
	public static void iny()
	{
		bfn = 0.9999999f;
	}
	public static void inz()
	{
		bfj = 1E-06f;
	}
	public static void ioa()
	{
		// Narrows bed, set by inr. Float spacing near 1 is about 1.19e-7, and 1e-6 divided by that
		// is about 8.39, so 1.000001 rounds to 1 + 8 × 2^-23, about 1.00000095f.
		bfg = (System.Single)bed;
	}
	public static void iob()
	{
		// Copies bep, so inv must run first.
		bel = (System.Single)bep;
	}
	public static void ioc()
	{
		// Copies bee, so inw must run first.
		bfp = (System.Single)bee;
	}
	public static void iod()
	{
		bek = 3.1415927f;
	}
	public static void ioe()
	{
		// Copies bfy from ins. 6.283185307179586 narrows to about 6.2831855f.
		beh = (System.Single)bfy;
	}
	public static void iog()
	{
		// Same pattern: ioi divides by bhl from iog. iou, iov, iow and ioy narrow bgj, bgw, bgk
		// and bif, which iom, iop, ioq and ion set.
		bhl = sqrt(2d);
	}
	public static void ioh()
	{
		bhm = sqrt(3d);
	}
	public static void ioi()
	{
		bhg = 1d / bhl;
	}
	public static void ioj()
	{
		bgu = 5.329070518200751E-15d;
	}
	public static void iok()
	{
		bgm = 7.275957614183426E-12d;
	}
	public static void iol()
	{
		bgz = 0.9999999999999998d;
	}
	public static void iom()
	{
		bgj = 1.000001d;
	}
	public static void ion()
	{
		bif = 6.283185307179586d;
	}
	public static void ioo()
	{
		bic = 1.5707963267948966d;
	}
	public static void iop()
	{
		bgw = 0.017453292519943295d;
	}
	public static void ioq()
	{
		bgk = 57.29577951308232d;
	}
	public static void ior()
	{
		bhf = 4.7683716E-07f;
	}
	public static void ios()
	{
		bhu = 0.9999999f;
	}
	public static void iot()
	{
		bhq = 1E-06f;
	}
	public static void iou()
	{
		bhn = (System.Single)bgj;
	}
	public static void iov()
	{
		bgs = (System.Single)bgw;
	}
	public static void iow()
	{
		bhw = (System.Single)bgk;
	}
	public static void iox()
	{
		bgr = 3.1415927f;
	}
	public static void ioy()
	{
		bgo = (System.Single)bif;
	}
	public static void ipa()
	{
		// ipc needs ipa first. ipo, ipp, ipq and ips copy biq, bjc, bir and bkl, which ipg, ipj,
		// ipk and iph set.
		bjr = sqrt(2d);
	}
	public static void ipb()
	{
		bjs = sqrt(3d);
	}
	public static void ipc()
	{
		bjm = 1d / bjr;
	}
	public static void ipd()
	{
		bja = 5.329070518200751E-15d;
	}
	public static void ipe()
	{
		bit = 7.275957614183426E-12d;
	}
	public static void ipf()
	{
		bjf = 0.9999999999999998d;
	}
	public static void ipg()
	{
		biq = 1.000001d;
	}
	public static void iph()
	{
		bkl = 6.283185307179586d;
	}
	public static void ipi()
	{
		bki = 1.5707963267948966d;
	}
	public static void ipj()
	{
		bjc = 0.017453292519943295d;
	}
	public static void ipk()
	{
		bir = 57.29577951308232d;
	}
	public static void ipl()
	{
		bjl = 4.7683716E-07f;
	}
	public static void ipm()
	{
		bka = 0.9999999f;
	}
	public static void ipn()
	{
		bjw = 1E-06f;
	}
	public static void ipo()
	{
		bjt = (System.Single)biq;
	}
	public static void ipp()
	{
		biy = (System.Single)bjc;
	}
	public static void ipq()
	{
		bkc = (System.Single)bir;
	}
	public static void ipr()
	{
		bix = 3.1415927f;
	}
	public static void ips()
	{
		biu = (System.Single)bkl;
	}
	public static void ipv()
	{
		// ipx needs ipv first. iqj, iqk, iql and iqn narrow bkx, blj, bky and bms from iqb, iqe,
		// iqf and iqc.
		bly = sqrt(2d);
	}
	public static void ipw()
	{
		blz = sqrt(3d);
	}
	public static void ipx()
	{
		blt = 1d / bly;
	}
	public static void ipy()
	{
		blh = 5.329070518200751E-15d;
	}
	public static void ipz()
	{
		bla = 7.275957614183426E-12d;
	}
	public static void iqa()
	{
		blm = 0.9999999999999998d;
	}
	public static void iqb()
	{
		bkx = 1.000001d;
	}
	public static void iqc()
	{
		bms = 6.283185307179586d;
	}
	public static void iqd()
	{
		bmp = 1.5707963267948966d;
	}
	public static void iqe()
	{
		blj = 0.017453292519943295d;
	}
	public static void iqf()
	{
		bky = 57.29577951308232d;
	}
	public static void iqg()
	{
		bls = 4.7683716E-07f;
	}
	public static void iqh()
	{
		bmh = 0.9999999f;
	}
	public static void iqi()
	{
		bmd = 1E-06f;
	}
	public static void iqj()
	{
		bma = (System.Single)bkx;
	}
	public static void iqk()
	{
		blf = (System.Single)blj;
	}
	public static void iql()
	{
		bmj = (System.Single)bky;
	}
	public static void iqm()
	{
		ble = 3.1415927f;
	}
	public static void iqn()
	{
		blb = (System.Single)bms;
	}
	public static void iqp()
	{
		// iqr divides by boe from iqp. ird, ire, irf and irh narrow bnd, bnp, bne and boz.
		boe = sqrt(2d);
	}
	public static void iqq()
	{
		bof = sqrt(3d);
	}
	public static void iqr()
	{
		bnz = 1d / boe;
	}
	public static void iqs()
	{
		bnn = 5.329070518200751E-15d;
	}
	public static void iqt()
	{
		bng = 7.275957614183426E-12d;
	}
	public static void iqu()
	{
		bns = 0.9999999999999998d;
	}
	public static void iqv()
	{
		bnd = 1.000001d;
	}
	public static void iqw()
	{
		boz = 6.283185307179586d;
	}
	public static void iqx()
	{
		bov = 1.5707963267948966d;
	}
	public static void iqy()
	{
		bnp = 0.017453292519943295d;
	}
	public static void iqz()
	{
		bne = 57.29577951308232d;
	}
	public static void ira()
	{
		bny = 4.7683716E-07f;
	}
	public static void irb()
	{
		bon = 0.9999999f;
	}
	public static void irc()
	{
		boj = 1E-06f;
	}
	public static void ird()
	{
		bog = (System.Single)bnd;
	}
	public static void ire()
	{
		bnl = (System.Single)bnp;
	}
	public static void irf()
	{
		bop = (System.Single)bne;
	}
	public static void irg()
	{
		bnk = 3.1415927f;
	}
	public static void irh()
	{
		bnh = (System.Single)boz;
	}
	public static unsafe void irk(KClearImagePath* a)
	{
		// Takes no arguments and so has no defaults. After the one-time registry call, it calls
		// ClearImagePath through IContainerHandler.
		if (nf == false)
		{
			Drareno.Services.ServiceRegistry.GetInstance();
			nf = true;
		}
		((Drareno.Services.Plotting.IContainerHandler)Drareno.Plotting.Model.PlotService.Instance).ClearImagePath();
	}
	public static void irl()
	{
		// irn needs irl first. irz, isa, isb and isd copy bpl, bpx, bpm and brg.
		bqm = sqrt(2d);
	}
	public static void irm()
	{
		bqn = sqrt(3d);
	}
	public static void irn()
	{
		bqh = 1d / bqm;
	}
	public static void iro()
	{
		bpv = 5.329070518200751E-15d;
	}
	public static void irp()
	{
		bpo = 7.275957614183426E-12d;
	}
	public static void irq()
	{
		bqa = 0.9999999999999998d;
	}
	public static void irr()
	{
		bpl = 1.000001d;
	}
	public static void irs()
	{
		brg = 6.283185307179586d;
	}
	public static void irt()
	{
		brd = 1.5707963267948966d;
	}
	public static void iru()
	{
		bpx = 0.017453292519943295d;
	}
	public static void irv()
	{
		bpm = 57.29577951308232d;
	}
	public static void irw()
	{
		bqg = 4.7683716E-07f;
	}
	public static void irx()
	{
		bqv = 0.9999999f;
	}
	public static void iry()
	{
		bqr = 1E-06f;
	}
	public static void irz()
	{
		bqo = (System.Single)bpl;
	}
	public static void isa()
	{
		bpt = (System.Single)bpx;
	}
	public static void isb()
	{
		bqx = (System.Single)bpm;
	}
	public static void isc()
	{
		bps = 3.1415927f;
	}
	public static void isd()
	{
		bpp = (System.Single)brg;
	}
	public static void isf()
	{
		// ish needs isf first. ist, isu, isv and isx copy brs, bse, brt and btn.
		bst = sqrt(2d);
	}
	public static void isg()
	{
		bsu = sqrt(3d);
	}
	public static void ish()
	{
		bso = 1d / bst;
	}
	public static void isi()
	{
		bsc = 5.329070518200751E-15d;
	}
	public static void isj()
	{
		brv = 7.275957614183426E-12d;
	}
	public static void isk()
	{
		bsh = 0.9999999999999998d;
	}
	public static void isl()
	{
		brs = 1.000001d;
	}
	public static void ism()
	{
		btn = 6.283185307179586d;
	}
	public static void isn()
	{
		btk = 1.5707963267948966d;
	}
	public static void iso()
	{
		bse = 0.017453292519943295d;
	}
	public static void isp()
	{
		brt = 57.29577951308232d;
	}
	public static void isq()
	{
		bsn = 4.7683716E-07f;
	}
	public static void isr()
	{
		btc = 0.9999999f;
	}
	public static void iss()
	{
		bsy = 1E-06f;
	}
	public static void ist()
	{
		bsv = (System.Single)brs;
	}
	public static void isu()
	{
		bsa = (System.Single)bse;
	}
	public static void isv()
	{
		bte = (System.Single)brt;
	}
	public static void isw()
	{
		brz = 3.1415927f;
	}
	public static void isx()
	{
		brw = (System.Single)btn;
	}
	public static void isz()
	{
		// itb needs isz first. itn, ito, itp and itr copy bty, buk, btz and bvt.
		buz = sqrt(2d);
	}
	public static void ita()
	{
		bva = sqrt(3d);
	}
	public static void itb()
	{
		buu = 1d / buz;
	}
	public static void itc()
	{
		bui = 5.329070518200751E-15d;
	}
	public static void itd()
	{
		bub = 7.275957614183426E-12d;
	}
	public static void ite()
	{
		bun = 0.9999999999999998d;
	}
	public static void itf()
	{
		bty = 1.000001d;
	}
	public static void itg()
	{
		bvt = 6.283185307179586d;
	}
	public static void ith()
	{
		bvq = 1.5707963267948966d;
	}
	public static void iti()
	{
		buk = 0.017453292519943295d;
	}
	public static void itj()
	{
		btz = 57.29577951308232d;
	}
	public static void itk()
	{
		but = 4.7683716E-07f;
	}
	public static void itl()
	{
		bvi = 0.9999999f;
	}
	public static void itm()
	{
		bve = 1E-06f;
	}
	public static void itn()
	{
		bvb = (System.Single)bty;
	}
	public static void ito()
	{
		bug = (System.Single)buk;
	}
	public static void itp()
	{
		bvk = (System.Single)btz;
	}
	public static void itq()
	{
		buf = 3.1415927f;
	}
	public static void itr()
	{
		buc = (System.Single)bvt;
	}
	public static void itx()
	{
		// itz needs itx first. iul, ium, iun and iup copy bwe, bwq, bwf and bxz.
		bxf = sqrt(2d);
	}
	public static void ity()
	{
		bxg = sqrt(3d);
	}
	public static void itz()
	{
		bxa = 1d / bxf;
	}
	public static void iua()
	{
		bwo = 5.329070518200751E-15d;
	}
	public static void iub()
	{
		bwh = 7.275957614183426E-12d;
	}
	public static void iuc()
	{
		bwt = 0.9999999999999998d;
	}
	public static void iud()
	{
		bwe = 1.000001d;
	}
	public static void iue()
	{
		bxz = 6.283185307179586d;
	}
	public static void iuf()
	{
		bxw = 1.5707963267948966d;
	}
	public static void iug()
	{
		bwq = 0.017453292519943295d;
	}
	public static void iuh()
	{
		bwf = 57.29577951308232d;
	}
	public static void iui()
	{
		bwz = 4.7683716E-07f;
	}
	public static void iuj()
	{
		bxo = 0.9999999f;
	}
	public static void iuk()
	{
		bxk = 1E-06f;
	}
	public static void iul()
	{
		bxh = (System.Single)bwe;
	}
	public static void ium()
	{
		bwm = (System.Single)bwq;
	}
	public static void iun()
	{
		bxq = (System.Single)bwf;
	}
	public static void iuo()
	{
		bwl = 3.1415927f;
	}
	public static void iup()
	{
		bwi = (System.Single)bxz;
	}
	public static void iur()
	{
		// iut needs iur first. ivf, ivg, ivh and ivj copy byk, byw, byl and caf.
		bzl = sqrt(2d);
	}
	public static void ius()
	{
		bzm = sqrt(3d);
	}
	public static void iut()
	{
		bzg = 1d / bzl;
	}
	public static void iuu()
	{
		byu = 5.329070518200751E-15d;
	}
	public static void iuv()
	{
		byn = 7.275957614183426E-12d;
	}
	public static void iuw()
	{
		byz = 0.9999999999999998d;
	}
	public static void iux()
	{
		byk = 1.000001d;
	}
	public static void iuy()
	{
		caf = 6.283185307179586d;
	}
	public static void iuz()
	{
		cac = 1.5707963267948966d;
	}
	public static void iva()
	{
		byw = 0.017453292519943295d;
	}
	public static void ivb()
	{
		byl = 57.29577951308232d;
	}
	public static void ivc()
	{
		bzf = 4.7683716E-07f;
	}
	public static void ivd()
	{
		bzu = 0.9999999f;
	}
	public static void ive()
	{
		bzq = 1E-06f;
	}
	public static void ivf()
	{
		bzn = (System.Single)byk;
	}
	public static void ivg()
	{
		bys = (System.Single)byw;
	}
	public static void ivh()
	{
		bzw = (System.Single)byl;
	}
	public static void ivi()
	{
		byr = 3.1415927f;
	}
	public static void ivj()
	{
		byo = (System.Single)caf;
	}
	public static void ivl()
	{
		// ivn needs ivl first. ivz, iwa, iwb and iwd copy caq, cbc, car and ccl.
		cbr = sqrt(2d);
	}
	public static void ivm()
	{
		cbs = sqrt(3d);
	}
	public static void ivn()
	{
		cbm = 1d / cbr;
	}
	public static void ivo()
	{
		cba = 5.329070518200751E-15d;
	}
	public static void ivp()
	{
		cat = 7.275957614183426E-12d;
	}
	public static void ivq()
	{
		cbf = 0.9999999999999998d;
	}
	public static void ivr()
	{
		caq = 1.000001d;
	}
	public static void ivs()
	{
		ccl = 6.283185307179586d;
	}
	public static void ivt()
	{
		cci = 1.5707963267948966d;
	}
	public static void ivu()
	{
		cbc = 0.017453292519943295d;
	}
	public static void ivv()
	{
		car = 57.29577951308232d;
	}
	public static void ivw()
	{
		cbl = 4.7683716E-07f;
	}
	public static void ivx()
	{
		cca = 0.9999999f;
	}
	public static void ivy()
	{
		cbw = 1E-06f;
	}
	public static void ivz()
	{
		cbt = (System.Single)caq;
	}
	public static void iwa()
	{
		cay = (System.Single)cbc;
	}
	public static void iwb()
	{
		ccc = (System.Single)car;
	}
	public static void iwc()
	{
		cax = 3.1415927f;
	}
	public static void iwd()
	{
		cau = (System.Single)ccl;
	}
	public static void iwf()
	{
		// iwh needs iwf first. iwt, iwu, iwv and iwx copy ccx, cdj, ccy and ces.
		cdy = sqrt(2d);
	}
	public static void iwg()
	{
		cdz = sqrt(3d);
	}
	public static void iwh()
	{
		cdt = 1d / cdy;
	}
	public static void iwi()
	{
		cdh = 5.329070518200751E-15d;
	}
	public static void iwj()
	{
		cda = 7.275957614183426E-12d;
	}
	public static void iwk()
	{
		cdm = 0.9999999999999998d;
	}
	public static void iwl()
	{
		ccx = 1.000001d;
	}
	public static void iwm()
	{
		ces = 6.283185307179586d;
	}
	public static void iwn()
	{
		cep = 1.5707963267948966d;
	}
	public static void iwo()
	{
		cdj = 0.017453292519943295d;
	}
	public static void iwp()
	{
		ccy = 57.29577951308232d;
	}
	public static void iwq()
	{
		cds = 4.7683716E-07f;
	}
	public static void iwr()
	{
		ceh = 0.9999999f;
	}
	public static void iws()
	{
		ced = 1E-06f;
	}
	public static void iwt()
	{
		cea = (System.Single)ccx;
	}
	public static void iwu()
	{
		cdf = (System.Single)cdj;
	}
	public static void iwv()
	{
		cej = (System.Single)ccy;
	}
	public static void iww()
	{
		cde = 3.1415927f;
	}
	public static void iwx()
	{
		cdb = (System.Single)ces;
	}
	public static void ixb()
	{
		// ixd needs ixb first. ixp, ixq, ixr and ixt copy cfe, cfq, cff and cgz.
		cgf = sqrt(2d);
	}
	public static void ixc()
	{
		cgg = sqrt(3d);
	}
	public static void ixd()
	{
		cga = 1d / cgf;
	}
	public static void ixe()
	{
		cfo = 5.329070518200751E-15d;
	}
	public static void ixf()
	{
		cfh = 7.275957614183426E-12d;
	}
	public static void ixg()
	{
		cft = 0.9999999999999998d;
	}
	public static void ixh()
	{
		cfe = 1.000001d;
	}
	public static void ixi()
	{
		cgz = 6.283185307179586d;
	}
	public static void ixj()
	{
		cgw = 1.5707963267948966d;
	}
	public static void ixk()
	{
		cfq = 0.017453292519943295d;
	}
	public static void ixl()
	{
		cff = 57.29577951308232d;
	}
	public static void ixm()
	{
		cfz = 4.7683716E-07f;
	}
	public static void ixn()
	{
		cgo = 0.9999999f;
	}
	public static void ixo()
	{
		cgk = 1E-06f;
	}
	public static void ixp()
	{
		cgh = (System.Single)cfe;
	}
	public static void ixq()
	{
		cfm = (System.Single)cfq;
	}
	public static void ixr()
	{
		cgq = (System.Single)cff;
	}
	public static void ixs()
	{
		cfl = 3.1415927f;
	}
	public static void ixt()
	{
		cfi = (System.Single)cgz;
	}
	public static void ixy()
	{
		// iya needs ixy first. iym, iyn, iyo and iyq copy chk, chx, chl and cjj.
		cin = sqrt(2d);
	}
	public static void ixz()
	{
		cio = sqrt(3d);
	}
	public static void iya()
	{
		cii = 1d / cin;
	}
	public static void iyb()
	{
		chv = 5.329070518200751E-15d;
	}
	public static void iyc()
	{
		chn = 7.275957614183426E-12d;
	}
	public static void iyd()
	{
		cia = 0.9999999999999998d;
	}
	public static void iye()
	{
		chk = 1.000001d;
	}
	public static void iyf()
	{
		cjj = 6.283185307179586d;
	}
	public static void iyg()
	{
		cjg = 1.5707963267948966d;
	}
	public static void iyh()
	{
		chx = 0.017453292519943295d;
	}
	public static void iyi()
	{
		chl = 57.29577951308232d;
	}
	public static void iyj()
	{
		cig = 4.7683716E-07f;
	}
	public static void iyk()
	{
		ciw = 0.9999999f;
	}
	public static void iyl()
	{
		cis = 1E-06f;
	}
	public static void iym()
	{
		cip = (System.Single)chk;
	}
	public static void iyn()
	{
		cht = (System.Single)chx;
	}
	public static void iyo()
	{
		ciz = (System.Single)chl;
	}
	public static void iyp()
	{
		chs = 3.1415927f;
	}
	public static void iyq()
	{
		cho = (System.Single)cjj;
	}
	public static unsafe System.Byte* iyr(KString* a)
	{
		// Reads the 32-bit integer stored 16 bytes into the KString and converts it to a byte
		// pointer. There is no null check, so a must point to a live KString whose layout keeps
		// that value at offset 16.
		return (System.Byte*)(*((System.Int32*)((System.Byte*)a + 16)));
	}
	/// <summary>
	/// U1 marshaling sends the bool across to native code as a single byte. The value comes from
	/// the 32-bit integer 4 bytes into the ai struct: 0 gives false, and any other value, such as 2
	/// or -1, gives true.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	public static unsafe System.Boolean izo(ai* a)
	{
		return *((System.Int32*)((System.Byte*)a + 4))!=0?true:false;
	}
	public static void izp()
	{
		// izr needs izp first. jad, jae, jaf and jah copy cjw, cki, cjx and clr.
		ckx = sqrt(2d);
	}
	public static void izq()
	{
		cky = sqrt(3d);
	}
	public static void izr()
	{
		cks = 1d / ckx;
	}
	public static void izs()
	{
		ckg = 5.329070518200751E-15d;
	}
	public static void izt()
	{
		cjz = 7.275957614183426E-12d;
	}
	public static void izu()
	{
		ckl = 0.9999999999999998d;
	}
	public static void izv()
	{
		cjw = 1.000001d;
	}
	public static void izw()
	{
		clr = 6.283185307179586d;
	}
	public static void izx()
	{
		clo = 1.5707963267948966d;
	}
	public static void izy()
	{
		cki = 0.017453292519943295d;
	}
	public static void izz()
	{
		cjx = 57.29577951308232d;
	}
	public static void jaa()
	{
		ckr = 4.7683716E-07f;
	}
	public static void jab()
	{
		clg = 0.9999999f;
	}
	public static void jac()
	{
		clc = 1E-06f;
	}
	public static void jad()
	{
		ckz = (System.Single)cjw;
	}
	public static void jae()
	{
		cke = (System.Single)cki;
	}
	public static void jaf()
	{
		cli = (System.Single)cjx;
	}
	public static void jag()
	{
		ckd = 3.1415927f;
	}
	public static void jah()
	{
		cka = (System.Single)clr;
	}
	public static void jam()
	{
		// jao needs jam first. jba, jbb, jbc and jbe copy cmc, cmp, cme and cny.
		cne = sqrt(2d);
	}
	public static void jan()
	{
		cnf = sqrt(3d);
	}
	public static void jao()
	{
		cmz = 1d / cne;
	}
	public static void jap()
	{
		cmn = 5.329070518200751E-15d;
	}
	public static void jaq()
	{
		cmg = 7.275957614183426E-12d;
	}
	public static void jar()
	{
		cms = 0.9999999999999998d;
	}
	public static void jas()
	{
		cmc = 1.000001d;
	}
	public static void jat()
	{
		cny = 6.283185307179586d;
	}
	public static void jau()
	{
		cnv = 1.5707963267948966d;
	}
	public static void jav()
	{
		cmp = 0.017453292519943295d;
	}
	public static void jaw()
	{
		cme = 57.29577951308232d;
	}
	public static void jax()
	{
		cmy = 4.7683716E-07f;
	}
	public static void jay()
	{
		cnn = 0.9999999f;
	}
	public static void jaz()
	{
		cnj = 1E-06f;
	}
	public static void jba()
	{
		cng = (System.Single)cmc;
	}
	public static void jbb()
	{
		cml = (System.Single)cmp;
	}
	public static void jbc()
	{
		cnp = (System.Single)cme;
	}
	public static void jbd()
	{
		cmk = 3.1415927f;
	}
	public static void jbe()
	{
		cmh = (System.Single)cny;
	}
	public static void jbi()
	{
		// jbk needs jbi first. jbw, jbx, jby and jca copy coj, cov, cok and cqe.
		cpk = sqrt(2d);
	}
	public static void jbj()
	{
		cpl = sqrt(3d);
	}
	public static void jbk()
	{
		cpf = 1d / cpk;
	}
	public static void jbl()
	{
		cot = 5.329070518200751E-15d;
	}
	public static void jbm()
	{
		com = 7.275957614183426E-12d;
	}
	public static void jbn()
	{
		coy = 0.9999999999999998d;
	}
	public static void jbo()
	{
		coj = 1.000001d;
	}
	public static void jbp()
	{
		cqe = 6.283185307179586d;
	}
	public static void jbq()
	{
		cqb = 1.5707963267948966d;
	}
	public static void jbr()
	{
		cov = 0.017453292519943295d;
	}
	public static void jbs()
	{
		cok = 57.29577951308232d;
	}
	public static void jbt()
	{
		cpe = 4.7683716E-07f;
	}
	public static void jbu()
	{
		cpt = 0.9999999f;
	}
	public static void jbv()
	{
		cpp = 1E-06f;
	}
	public static void jbw()
	{
		cpm = (System.Single)coj;
	}
	public static void jbx()
	{
		cor = (System.Single)cov;
	}
	public static void jby()
	{
		cpv = (System.Single)cok;
	}
	public static void jbz()
	{
		coq = 3.1415927f;
	}
	public static void jca()
	{
		con = (System.Single)cqe;
	}
	public static void jce()
	{
		// jcg needs jce first. jcs, jct, jcu and jcw copy cqp, crb, cqq and csk.
		crq = sqrt(2d);
	}
	public static void jcf()
	{
		crr = sqrt(3d);
	}
	public static void jcg()
	{
		crl = 1d / crq;
	}
	public static void jch()
	{
		cqz = 5.329070518200751E-15d;
	}
	public static void jci()
	{
		cqs = 7.275957614183426E-12d;
	}
	public static void jcj()
	{
		cre = 0.9999999999999998d;
	}
	public static void jck()
	{
		cqp = 1.000001d;
	}
	public static void jcl()
	{
		csk = 6.283185307179586d;
	}
	public static void jcm()
	{
		csh = 1.5707963267948966d;
	}
	public static void jcn()
	{
		crb = 0.017453292519943295d;
	}
	public static void jco()
	{
		cqq = 57.29577951308232d;
	}
	public static void jcp()
	{
		crk = 4.7683716E-07f;
	}
	public static void jcq()
	{
		crz = 0.9999999f;
	}
	public static void jcr()
	{
		crv = 1E-06f;
	}
	public static void jcs()
	{
		crs = (System.Single)cqp;
	}
	public static void jct()
	{
		cqx = (System.Single)crb;
	}
	public static void jcu()
	{
		csb = (System.Single)cqq;
	}
	public static void jcv()
	{
		cqw = 3.1415927f;
	}
	public static void jcw()
	{
		cqt = (System.Single)csk;
	}
	public static void jcy()
	{
		// jda needs jcy first. jdm, jdn, jdo and jdq copy csx, ctj, csy and cus.
		cty = sqrt(2d);
	}
	public static void jcz()
	{
		ctz = sqrt(3d);
	}
	public static void jda()
	{
		ctt = 1d / cty;
	}
	public static void jdb()
	{
		cth = 5.329070518200751E-15d;
	}
	public static void jdc()
	{
		cta = 7.275957614183426E-12d;
	}
	public static void jdd()
	{
		ctm = 0.9999999999999998d;
	}
	public static void jde()
	{
		csx = 1.000001d;
	}
	public static void jdf()
	{
		cus = 6.283185307179586d;
	}
	public static void jdg()
	{
		cup = 1.5707963267948966d;
	}
	public static void jdh()
	{
		ctj = 0.017453292519943295d;
	}
	public static void jdi()
	{
		csy = 57.29577951308232d;
	}
	public static void jdj()
	{
		cts = 4.7683716E-07f;
	}
	public static void jdk()
	{
		cuh = 0.9999999f;
	}
	public static void jdl()
	{
		cud = 1E-06f;
	}
	public static void jdm()
	{
		cua = (System.Single)csx;
	}
	public static void jdn()
	{
		ctf = (System.Single)ctj;
	}
	public static void jdo()
	{
		cuj = (System.Single)csy;
	}
	public static void jdp()
	{
		cte = 3.1415927f;
	}
	public static void jdq()
	{
		ctb = (System.Single)cus;
	}
	public static void jdt()
	{
		// jdv needs jdt first. jeh, jei, jej and jel copy cvd, cvp, cve and cwy.
		cwe = sqrt(2d);
	}
	public static void jdu()
	{
		cwf = sqrt(3d);
	}
	public static void jdv()
	{
		cvz = 1d / cwe;
	}
	public static void jdw()
	{
		cvn = 5.329070518200751E-15d;
	}
	public static void jdx()
	{
		cvg = 7.275957614183426E-12d;
	}
	public static void jdy()
	{
		cvs = 0.9999999999999998d;
	}
	public static void jdz()
	{
		cvd = 1.000001d;
	}
	public static void jea()
	{
		cwy = 6.283185307179586d;
	}
	public static void jeb()
	{
		cwv = 1.5707963267948966d;
	}
	public static void jec()
	{
		cvp = 0.017453292519943295d;
	}
	public static void jed()
	{
		cve = 57.29577951308232d;
	}
	public static void jee()
	{
		cvy = 4.7683716E-07f;
	}
	public static void jef()
	{
		cwn = 0.9999999f;
	}
	public static void jeg()
	{
		cwj = 1E-06f;
	}
	public static void jeh()
	{
		cwg = (System.Single)cvd;
	}
	public static void jei()
	{
		cvl = (System.Single)cvp;
	}
	public static void jej()
	{
		cwp = (System.Single)cve;
	}
	public static void jek()
	{
		cvk = 3.1415927f;
	}
	public static void jel()
	{
		cvh = (System.Single)cwy;
	}
	public static unsafe void jen(KDfnBadPointAtt* a)
	{
		Int32 iNum;
		Int32 iNum2;
		iNum2 = 0;
		if (hsv((KCmd*)a, 1, false))
		{
			iNum2 = hrh((KCmd*)a, 1);
		}
		// Unlike the other two-argument handlers, argument 2 defaults to 1, not 0, and both values
		// reach DfnBadPointAtt as integers. A command that gives only argument 1 = 4 calls
		// DfnBadPointAtt(4, 1).
		iNum = 1;
		if (hsv((KCmd*)a, 2, false))
		{
			iNum = hrh((KCmd*)a, 2);
		}
		if (nf == false)
		{
			Drareno.Services.ServiceRegistry.GetInstance();
			nf = true;
		}
		((Drareno.Services.Plotting.IContainerHandler)Drareno.Plotting.Model.PlotService.Instance).DfnBadPointAtt(iNum2, iNum);
	}
	public static void jeo()
	{
		// jeq needs jeo first. jfc, jfd, jfe and jfg copy cxj, cxv, cxk and cze.
		cyk = sqrt(2d);
	}
	public static void jep()
	{
		cyl = sqrt(3d);
	}
	public static void jeq()
	{
		cyf = 1d / cyk;
	}
	public static void jer()
	{
		cxt = 5.329070518200751E-15d;
	}
	public static void jes()
	{
		cxm = 7.275957614183426E-12d;
	}
	public static void jet()
	{
		cxy = 0.9999999999999998d;
	}
	public static void jeu()
	{
		cxj = 1.000001d;
	}
	public static void jev()
	{
		cze = 6.283185307179586d;
	}
	public static void jew()
	{
		czb = 1.5707963267948966d;
	}
	public static void jex()
	{
		cxv = 0.017453292519943295d;
	}
	public static void jey()
	{
		cxk = 57.29577951308232d;
	}
	public static void jez()
	{
		cye = 4.7683716E-07f;
	}
	public static void jfa()
	{
		cyt = 0.9999999f;
	}
	public static void jfb()
	{
		cyp = 1E-06f;
	}
	public static void jfc()
	{
		cym = (System.Single)cxj;
	}
	public static void jfd()
	{
		cxr = (System.Single)cxv;
	}
	public static void jfe()
	{
		cyv = (System.Single)cxk;
	}
	public static void jff()
	{
		cxq = 3.1415927f;
	}
	public static void jfg()
	{
		cxn = (System.Single)cze;
	}
	public static void jfi()
	{
		// jfk divides by das, so jfi must run first. jfo, jfp and jfq store literals that depend
		// on no other field.
		das = sqrt(2d);
	}
	public static void jfj()
	{
		dat = sqrt(3d);
	}
	public static void jfk()
	{
		dan = 1d / das;
	}
	public static void jfl()
	{
		dab = 5.329070518200751E-15d;
	}
	public static void jfm()
	{
		czu = 7.275957614183426E-12d;
	}
	public static void jfn()
	{
		dag = 0.9999999999999998d;
	}
	public static void jfo()
	{
		czr = 1.000001d;
	}
	public static void jfp()
	{
		dbm = 6.283185307179586d;
	}
	public static void jfq()
	{
		dbj = 1.5707963267948966d;
	}
}
