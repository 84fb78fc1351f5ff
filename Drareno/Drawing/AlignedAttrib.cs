/*
 * Holds a horizontal and a vertical alignment and converts between four forms: the split pair
 * (HorAlign, VertAlign), the combined Align value, packed integer codes, and GDI+ StringAlignment.
 * AlignedAttrib stores only the two halves. The combined Align is rebuilt on every read and split
 * again on every write, so each constructor and Set overload ends up filling the same two fields.
 * AlignedAlias adds an alias key and exposes itself as its own alias value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Drareno.Alias;

namespace Drareno.Drawing
{

[TypeConverter(typeof(ExpandableObjectConverter))]
public class AlignedAttrib : IAlignable
{
	/// <summary>
	/// Reads a packed code in which the low byte selects the horizontal part (1 Left, 2 Center, 3
	/// Right) and bits 16 to 23 select the vertical part (1 Top, 2 Middle, 3 Bottom). Any other
	/// value in either field adds nothing. For example, 0x00020003 gives Right | Middle, and 0
	/// gives None.
	/// </summary>
	public static Align ParseAlign(int aln)
	{
		Align align = Align.None;

		switch (aln & 0x000000FF)
		{
		case 0x00000001:
			align = Align.Left;
			break;
		case 0x00000002:
			align = Align.Center;
			break;
		case 0x00000003:
			align = Align.Right;
			break;
		}
		switch ((int)aln & 0x00FF0000)
		{
		case 0x00010000:
			align |= Align.Top;
			break;
		case 0x00020000:
			align |= Align.Middle;
			break;
		case 0x00030000:
			align |= Align.Bottom;
			break;
		}
		return align;
	}

	/// <summary>
	/// Combines the two halves by adding their enum values. This relies on HorAlign living in the
	/// low four bits and VertAlign in the next four, which are the same masks ToHorAlign and
	/// ToVertAlign use to split it again.
	/// </summary>
	public static Align ToAlign(HorAlign hor, VertAlign vert)
	{
		return (Align)((int)hor + (int)vert);
	}

	public static HorAlign ToHorAlign(Align align)
	{
		return (HorAlign)((int)align & 0x0000000F);
	}

	public static VertAlign ToVertAlign(Align align)
	{
		return (VertAlign)((int)align & 0x000000F0);
	}

	/// <summary>
	/// None and Left both map to Near.
	/// </summary>
	public static System.Drawing.StringAlignment ToStringAlign(HorAlign align)
	{
		switch (align)
		{
		case HorAlign.Center :	return System.Drawing.StringAlignment.Center;
		case HorAlign.Right :	return System.Drawing.StringAlignment.Far;
		default :				return System.Drawing.StringAlignment.Near;
		}
	}

	private HorAlign _hor;
	private VertAlign _vert;

	public AlignedAttrib() : this(HorAlign.None, VertAlign.None)
	{
	}

	public AlignedAttrib(HorAlign hor, VertAlign vert)
	{
		HorAlign = hor;
		VertAlign = vert;
	}

	public AlignedAttrib(Align align)
	{
		Align = align;
	}

	/// <summary>
	/// Copies the alignment of any IAlignable; a null argument throws when its Align is read.
	/// </summary>
	public AlignedAttrib(IAlignable align)
	{
		Align = align.Align;
	}

	public HorAlign HorAlign
	{
		get { return _hor; }
		set { _hor = value; }
	}

	public VertAlign VertAlign
	{
		get { return _vert; }
		set { _vert = value; }
	}

	/// <summary>
	/// Not stored: computed from _hor and _vert on each get, and split back into them on each set.
	/// </summary>
	public Align Align
	{
		get { return ToAlign(_hor, _vert); }
		set
		{
			_hor = ToHorAlign(value);
			_vert = ToVertAlign(value);
		}
	}

	public void Set(AlignedAttrib attrib)
	{
		Align = attrib.Align;
	}

	public void Set(IAlignable alignable)
	{
		Align = alignable.Align;
	}

	public virtual AlignedAttrib Copy()
	{
		return new AlignedAttrib(this);
	}

	public override string ToString()
	{
		return Align.ToString();
	}
}

public class AlignedAlias : AlignedAttrib, IAliasLeaf
{
	private string _aliasKey;

	public AlignedAlias()
	{
	}

	public AlignedAlias(HorAlign hor, VertAlign vert) : base(hor, vert)
	{
	}

	public AlignedAlias(Align align) : base(align)
	{
	}

	public AlignedAlias(IAlignable align) : base(align)
	{
	}

	public void Set(AlignedAlias attrib)
	{
		Align = attrib.Align;
		_aliasKey = attrib._aliasKey;
	}

	/// <summary>
	/// Goes through the IAlignable constructor, which takes only Align, so the copy starts without
	/// an AliasKey.
	/// </summary>
	public override AlignedAttrib Copy()
	{
		return new AlignedAlias(this);
	}

	public String AliasId
	{
		// Uses the runtime type name, so a subclass yields its own id, e.g. "[AlignedAlias]".
		get	 { return "[" + GetType().Name + "]"; }
	}

	[ReadOnly(true)]
	public String AliasKey
	{
		get		{ return _aliasKey; }
		set		{ _aliasKey = value; }
	}

	public virtual object AliasValue
	{
		get	{ return this; }
		set
		{
			// attrib is typed AlignedAttrib, so Set resolves to the inherited overload: only the
			// alignment is taken and AliasKey is left unchanged. A value of any other type is
			// ignored.
			AlignedAttrib attrib = value as AlignedAttrib;
			if (attrib != null)
				Set(attrib);
		}
	}
}
}
