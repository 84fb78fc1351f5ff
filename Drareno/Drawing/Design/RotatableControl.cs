/*
 * An abstract self-painting control that keeps its background transparent and folds repeated
 * repaint requests into a single invalidation. All instances share one static rotater object.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Drareno.Util;
using Drareno.Drawing;

namespace Drareno.Drawing.Design
{
	public abstract class RotatableControl : Control
	{
		/// <summary>
		/// A single instance, created once for the type, shared by every control of every subclass.
		/// </summary>
		static private RotationThread _rotater = new RotationThread();
		
		private float _rotOffset;
		/// <summary>
		/// True from the first RequestRepaint until the next OnPaint. Further requests in that
		/// window do not invalidate again.
		/// </summary>
		private bool _refresh;
		private bool _dblBuffer;
	
		protected static IRotater Rotater
		{
			get {return _rotater;}
		}
	
		public RotatableControl() : base()
		{
			_rotOffset = 1.0f;
			_refresh = false;
			_dblBuffer = false;
		
			SetStyle(ControlStyles.UserPaint, true);
      SetStyle(ControlStyles.ResizeRedraw, true);
      SetStyle(ControlStyles.SupportsTransparentBackColor, true);
      SetStyle(ControlStyles.AllPaintingInWmPaint, true);
      BackColor = Color.Transparent;
		}
		
		[Category("Design")]
    public float RotateOffset
    {
    	get{return _rotOffset;}
    	set{_rotOffset = value;}
    }
	
		[Category("Design")]
    public bool DoubleBuffer
    {
    	get{return _dblBuffer;}
    	set
    	{
    		// The style is only touched when the value actually changes.
    		if(_dblBuffer != value)
    		{
    			_dblBuffer = value;
    			SetStyle(ControlStyles.DoubleBuffer, value);
    		}
    	}
    }
	
		public void RequestRepaint()
    {
    	// Several calls before the next paint result in just one Invalidate.
    	if(!_refresh)
    	{
    		_refresh = true;
    		Invalidate();
    	}
    }
    
    protected override void OnBackColorChanged(EventArgs args)
    {
    	// Any assigned color is replaced with Transparent, so the control stays see-through
    	// whatever a caller or designer sets.
    	BackColor = Color.Transparent;
    }
    
    protected override void OnPaint(PaintEventArgs e)
    {
    	// The flag is cleared before painting, so a request made during or after this paint
    	// schedules another one.
    	_refresh = false;
   		
   		base.OnPaint(e);
    }
	}
}
