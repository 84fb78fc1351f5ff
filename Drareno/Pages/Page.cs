/*
 * A plain page that only passes its three constructor forms through to PageBase.
 */
namespace Drareno.Pages
{
using MpcMath = System.Math;
using System;
using Drareno.Drawing;
using Drareno.Util;
using Drareno.Pages.Hpgl;

public class Page: PageBase
{

public Page() {}
public Page(int pnr): base(pnr) {}
public Page(int pageNr, PaperInfo paper): base(pageNr, paper) {}

}
}
