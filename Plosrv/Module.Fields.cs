// The static data that class Module's initialisers and handlers set and read: the constant
// families (sqrt 2, sqrt 3, tolerances, angle factors, in double and float forms, one group per
// source unit), the run flags and the two SIO device pointers. Names are the module's own.
internal unsafe partial class Module
{
	/// <summary>Double constants, set by the initialisers (sqrt(2), 1/sqrt(2), 2*pi, pi/180, ...).</summary>
	public static double aad, aag, abh, abl, acs, act, acv, adc, adf, adi, adp, adv, adw, aem, aep,
		afa, afb, afd, afk, afm, afp, afw, agb, agc, ags, agv, ahj, ahk, ahm, aht, ahv, ahy, aif, aik,
		ail, ajb, aje, ajq, ajr, ajt, aka, akc, akf, akm, akr, aks, ali, all, alz, ama, amc, amj, aml,
		amo, amv, ana, anb, ans, anv, aoh, aoi, aok, aor, aot, aow, apd, api, apj, apz, aqc, aqn, aqo,
		aqq, aqx, aqz, arc, arj, aro, arp, asf, asi, ast, asu, asw, atd, atf, ati, atq, atv, atw, aum,
		aup, ava, avb, avd, avk, avm, avp, avw, awb, awc, aws, awv, axh, axi, axk, axr, axt, axw, ayd,
		ayi, ayj, ayz, azc, azr, azs, azu, bab, bad, bag, ban, bas, bat, bbj, bbm, bbx, bby, bca, bch,
		bcj, bcm, bct, bcy, bcz, bdp, bds, bed, bee, beg, ben, bep, bes, bez, bfe, bff, bfv, bfy, bgj,
		bgk, bgm, bgu, bgw, bgz, bhg, bhl, bhm, bic, bif, biq, bir, bit, bja, bjc, bjf, bjm, bjr, bjs,
		bki, bkl, bkx, bky, bla, blh, blj, blm, blt, bly, blz, bmp, bms, bnd, bne, bng, bnn, bnp, bns,
		bnz, boe, bof, bov, boz, bpl, bpm, bpo, bpv, bpx, bqa, bqh, bqm, bqn, brd, brg, brs, brt, brv,
		bsc, bse, bsh, bso, bst, bsu, btk, btn, bty, btz, bub, bui, buk, bun, buu, buz, bva, bvq, bvt,
		bwe, bwf, bwh, bwo, bwq, bwt, bxa, bxf, bxg, bxw, bxz, byk, byl, byn, byu, byw, byz, bzg, bzl,
		bzm, cac, caf, caq, car, cat, cba, cbc, cbf, cbm, cbr, cbs, cci, ccl, ccx, ccy, cda, cdh, cdj,
		cdm, cdt, cdy, cdz, cep, ces, cfe, cff, cfh, cfo, cfq, cft, cga, cgf, cgg, cgw, cgz, chk, chl,
		chn, chv, chx, cia, cii, cin, cio, cjg, cjj, cjw, cjx, cjz, ckg, cki, ckl, cks, ckx, cky, clo,
		clr, cmc, cme, cmg, cmn, cmp, cms, cmz, cne, cnf, cnv, cny, coj, cok, com, cot, cov, coy, cpf,
		cpk, cpl, cqb, cqe, cqp, cqq, cqs, cqz, crb, cre, crl, crq, crr, csh, csk, csx, csy, cta, cth,
		ctj, ctm, ctt, cty, ctz, cup, cus, cvd, cve, cvg, cvn, cvp, cvs, cvz, cwe, cwf, cwv, cwy, cxj,
		cxk, cxm, cxt, cxv, cxy, cyf, cyk, cyl, czb, cze, czr, czs, czu, dab, dad, dag, dan, das, dat,
		dbj, dbm, dbx, dby, dca, dch, dcj, dcm, dct, dcy, dcz, ddp, dds, ded, dee, deg, den, dep, des,
		dez, dfe, dff, dfv, dfy, dgj, dgk, dgm, dgt, dgv, dgy, dhf, dhk, dhl, dib, die, diq, dir, dit,
		dja, djc, djf, djm, djr, djs, dki, dkl, dkx, dky, dla, dlh, dlj, dlm, dlt, dly, dlz, dmp, dms,
		dnd, dne, dng, dnn, dnp, dns, dnz, doe, dof, dov, doy, dpj, dpk, dpm, dpt, dpv, dpy, dqf, dqk,
		dql, drb, dre, dsb, dsc, dsh, dsu, dsy, dtj, dtu, duf, duj, dvm, dvt, dwm, dwn, dwp, dwx, dwz,
		dxc, dxj, dxn, dxo, dye, dyh, dzh, dzi, dzk, dzq, dzs, dzv, eac, eag, eah, eax, eba, ech, eci,
		ecm, ede, edj, edt, ees, efe, efl, eho, ehu, eju, ejv, ejx, ekf, ekh, ekk, ekr, ekv, ekw, elm,
		elp, ely, elz, emb, emi, eml, emp, emx, enb, enc, eny, eob, evt, evu, evx, ewg, ewi, ewm, ewy,
		exd, exe, eyb, eyh, DblOnePlusA, RadToDegA, DblSmallA, DblToleranceA, DegToRadA, DblOneMinusA, InvSqrt2A, Sqrt2A, Sqrt3A, HalfPiA, TwoPiA, DblOnePlusB, RadToDegB, DblSmallB, DblToleranceB,
		DegToRadB, DblOneMinusB, InvSqrt2B, Sqrt2B, Sqrt3B, HalfPiB, TwoPiB, DblOnePlusC, RadToDegC, DblSmallC, DblToleranceC, DegToRadC, DblOneMinusC, InvSqrt2C, Sqrt2C, Sqrt3C, HalfPiC, TwoPiC, DblOnePlusD,
		RadToDegD, DblSmallD, DblToleranceD, DegToRadD, DblOneMinusD, InvSqrt2D, Sqrt2D, Sqrt3D, HalfPiD, TwoPiD, DblOnePlusE, RadToDegE, DblSmallE, DblToleranceE, DegToRadE, DblOneMinusE, InvSqrt2E, Sqrt2E, Sqrt3E,
		HalfPiE, TwoPiE, DblOnePlusF, RadToDegF, DblSmallF, DblToleranceF, DegToRadF, DblOneMinusF, InvSqrt2F, Sqrt2F, Sqrt3F, HalfPiF, TwoPiF, ho, hq, ht, jf, jl, kb, le, lv,
		mn, os, pn, sf, sg, si, sp, sr, sw, te, tj, tk, ud, ug, vm, vn, vp, vw, vy, wb, wi, wn, wo, xe,
		xh, xy, xz, yc, yu, yy, zd, zs;

	/// <summary>Float forms of the same constants.</summary>
	public static float aaj, aan, aau, aay, acw, acz, ada, ado, adx, aea, aee, aeg, afe, afh, afi,
		afv, agd, agg, agk, agm, ahn, ahq, ahr, aie, aim, aip, ait, aiv, aju, ajx, ajy, akl, akt, akw,
		ala, alc, amd, amg, amh, amu, anc, ang, ank, anm, aol, aoo, aop, apc, apk, apn, apr, apt, aqr,
		aqu, aqv, ari, arq, art, arx, arz, asx, ata, atb, atp, atx, aua, aue, aug, ave, avh, avi, avv,
		awd, awg, awk, awm, axl, axo, axp, ayc, ayk, ayn, ayr, ayt, azv, azy, azz, bam, bau, bax, bbb,
		bbd, bcb, bce, bcf, bcs, bda, bdd, bdh, bdj, beh, bek, bel, bey, bfg, bfj, bfn, bfp, bgo, bgr,
		bgs, bhf, bhn, bhq, bhu, bhw, biu, bix, biy, bjl, bjt, bjw, bka, bkc, blb, ble, blf, bls, bma,
		bmd, bmh, bmj, bnh, bnk, bnl, bny, bog, boj, bon, bop, bpp, bps, bpt, bqg, bqo, bqr, bqv, bqx,
		brw, brz, bsa, bsn, bsv, bsy, btc, bte, buc, buf, bug, but, bvb, bve, bvi, bvk, bwi, bwl, bwm,
		bwz, bxh, bxk, bxo, bxq, byo, byr, bys, bzf, bzn, bzq, bzu, bzw, cau, cax, cay, cbl, cbt, cbw,
		cca, ccc, cdb, cde, cdf, cds, cea, ced, ceh, cej, cfi, cfl, cfm, cfz, cgh, cgk, cgo, cgq, cho,
		chs, cht, cig, cip, cis, ciw, ciz, cka, ckd, cke, ckr, ckz, clc, clg, cli, cmh, cmk, cml, cmy,
		cng, cnj, cnn, cnp, con, coq, cor, cpe, cpm, cpp, cpt, cpv, cqt, cqw, cqx, crk, crs, crv, crz,
		csb, ctb, cte, ctf, cts, cua, cud, cuh, cuj, cvh, cvk, cvl, cvy, cwg, cwj, cwn, cwp, cxn, cxq,
		cxr, cye, cym, cyp, cyt, cyv, czv, czy, czz, dam, dau, dax, dbb, dbd, dcb, dce, dcf, dcs, dda,
		ddd, ddh, ddj, deh, dek, del, dey, dfg, dfj, dfn, dfp, dgn, dgq, dgr, dhe, dhm, dhp, dht, dhv,
		diu, dix, diy, djl, djt, djw, dka, dkc, dlb, dle, dlf, dls, dma, dmd, dmh, dmj, dnh, dnk, dnl,
		dny, dog, doj, don, dop, dpn, dpq, dpr, dqe, dqm, dqp, dqt, dqv, dsi, dsp, dsq, dtt, duk, dun,
		duw, dva, dwq, dwu, dwv, dxi, dxp, dxs, dxw, dxy, dzl, dzn, dzo, eab, eai, eal, eap, ear, eco,
		ecy, ecz, eef, eft, efx, egn, egw, ejy, ekc, ekd, ekq, ekx, ela, ele, elg, emc, emf, emg, emv,
		ene, enh, enn, enq, evy, ewd, ewe, eww, exh, exk, exq, ext, FltTwoPiA, FltPiA, FltDegToRadA, FltEpsA, FltOnePlusA, FltSmallA, FltOneMinusA,
		FltRadToDegA, FltTwoPiB, FltPiB, FltDegToRadB, FltEpsB, FltOnePlusB, FltSmallB, FltOneMinusB, FltRadToDegB, FltTwoPiC, FltPiC, FltDegToRadC, FltEpsC, FltOnePlusC, FltSmallC, FltOneMinusC, FltRadToDegC, FltTwoPiD, FltPiD,
		FltDegToRadD, FltEpsD, FltOnePlusD, FltSmallD, FltOneMinusD, FltRadToDegD, FltTwoPiE, FltPiE, FltDegToRadE, FltEpsE, FltOnePlusE, FltSmallE, FltOneMinusE, FltRadToDegE, FltTwoPiF, FltPiF, FltDegToRadF, FltEpsF, FltOnePlusF,
		FltSmallF, FltOneMinusF, FltRadToDegF, hv, ij, ik, kq, mw, na, nq, ny, sj, sm, sn, td, tl, tp, tv, tx, vq, vt, vu, wh,
		wp, ws, ww, wy, yd, yo, yp, zp;

	/// <summary>nf: the service registry has been started (hym and every handler). hkf: the
	/// first phase-5 call of a command has run. hmg: the error of the current command is shown.
	/// _TraceOn: tracing is on (TraceOn).</summary>
	public static bool _TraceOn, hkf, hmg, nf;

	/// <summary>The SIO devices set by jwa (fah, the one hqs returns and hqk/hrl write to) and jwb (ezs).</summary>
	public static KSio* fah, ezs;
}
