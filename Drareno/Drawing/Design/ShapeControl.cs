/*
 * Shows an IShape in a control whose position and size are kept in model units (_xx, _yy, _ww,
 * _hh) and converted to pixel Bounds through ScreenScale. Rescale pushes model units to Bounds
 * while _changeBounds is set, so that SetBoundsCore does not write the rounded pixels back. Bounds
 * changed from outside are converted back into model units. OnPaint scales the Graphics by
 * ScreenScale, lets subclasses translate, then draws the shape with the DrawContext inherited
 * through parent ShapeControls. RotatePhi registers a delegate with the shared rotater that
 * advances Phi and requests a repaint, and Dispose unregisters it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Threading;

using Drareno.Util;
using Drareno.Alias;
using Drareno.Attributes;
using Drareno.Pages;
using Drareno.Drawing;
using Drareno.Drawing.Design;
using Drareno.Printing;
using Drareno.Pages.Design;
using Drareno.Services;

namespace Drareno.Drawing.Design
{
	[DefaultPropertyAttribute("Shape"), NamedAttribute("Leaf", true)]
	public abstract class ShapeControl : RotatableControl
	{
		private IShape _shape;
		private bool _rotPhi;
		/// <summary>
		/// One delegate instance is kept so that Remove receives the same delegate that was passed
		/// to Add.
		/// </summary>
		private ThreadStart _rotDelegate;
		/// <summary>
		/// Set only while Rescale assigns Bounds, marking the change as coming from the model.
		/// </summary>
		private bool _changeBounds;
		
		protected double _xx, _yy, _ww, _hh;
		/// <summary>
		/// Offsets added to x and y in SetScreenBounds, set through ConvertToScreen(left, top).
		/// </summary>
		protected double _left, _top;
		
		public ShapeControl() : base()
		{
			_rotPhi = false;
			_rotDelegate = new ThreadStart(RotPhi);
			
			// CreateShape is a virtual call made before the subclass constructor body has run.
			_shape = CreateShape();
			
			InitShape();
		}
		
		protected abstract IShape CreateShape();

		protected static void ConvertCoord(ShapeControl sc, bool val)
		{
			sc.ConvertCoord(val);
		}
		
    [Category("Shapes")]
    public IShape Shape
    {
    	get{return _shape;}
    	set
    	{
    		_shape = value;
    		InitShape();
    	}
    }
    
    private ShapeControl Root
    {
    	// Walks up through ShapeControl parents and stops at the first parent that is not one,
    	// returning the outermost ShapeControl (possibly this).
    	get
    	{
    		ShapeControl root = Parent as ShapeControl;
    		return (root == null)? this : root.Root;
    	}
    }
    
    public float ScreenScale
    {
    	get
    	{
    		// Example: a base scale of 4 under a root page whose ScaleFactor is 0.5 gives 2.
    		// Without a scalable root page, the base scale is used unchanged.
    		float scale = Scaling.ScreenScale;
    		PageControl page = Root as PageControl;
    		if(page != null && page.Scalable != null)
    			scale *= (float) page.Scalable.ScaleFactor;
    		return scale;
    	}
    }

    [Category("Design")]
    public bool RotatePhi
    {
    	get{return _rotPhi;}
    	set
    	{
    		// Only a real change touches the rotater, so the delegate is added at most once.
    		if(_rotPhi != value)
    		{
    			if(value)
    				RotatableControl.Rotater.Add(_rotDelegate);
    			else
    				RotatableControl.Rotater.Remove(_rotDelegate);
    			
    			_rotPhi = value;
    		}
    	}
    }
    
    internal virtual DrawContext DrawContext
    {
    	get
    	{
    		// Each ShapeControl defers to its parent, so the outermost one decides. Overrides can
    		// supply their own context; otherwise the default context is used.
    		ShapeControl parent = Parent as ShapeControl;
    		if(parent == null)
    			return DrawContext.DefaultContext;
    		else
    			return parent.DrawContext;
    	}
    }

		private void RotPhi()
		{
			Shape.Phi += RotateOffset;
			RequestRepaint();
		}

		internal SizeF ToPageCoord(int w, int h)
		{
			float screenScale = this.ScreenScale;

			// Example: 200 pixels at a scale of 2 give 100 model units.
			float ww = w / screenScale;
			float hh = h / screenScale;

			return new SizeF(ww, hh);
		}
		
		private int ToScreenCoord(float x)
		{
			return (int)System.Math.Round(x * ScreenScale);
		}

		protected void SetScreenBounds(double x, double y, double w, double h)
		{
      // x and y are relative to the offsets stored by ConvertToScreen.
      _xx = x + _left;
      _yy = y + _top;
    	_ww = w;
    	_hh = h;
    	
    	Rescale(false);
		}
		
		public void Rescale(bool recursive)
		{
			float rs = ScreenScale;
			
			// Example: _xx=10 and _ww=50 at rs=2 give x=20 and width 101. The extra pixel on a
			// non-zero size is removed again by SetBoundsCore, so 101 maps back to 50.
			int xx = (int) System.Math.Round(_xx * rs);
      int yy = (int) System.Math.Round(_yy * rs);
      int ww = (int) System.Math.Round(_ww * rs);
      if(ww > 0) ww +=1;
      int hh = (int) System.Math.Round(_hh * rs);
      if(hh > 0) hh +=1;
      
      // Without this guard, SetBoundsCore would overwrite the exact model values with values
      // derived from rounded pixels.
      _changeBounds = true;
			Bounds = new System.Drawing.Rectangle(xx, yy, ww, hh);
      _changeBounds = false;
      
      if(recursive)
      {
				foreach(Control model in Controls)
				{
					ShapeControl sc = model as ShapeControl;
					if(sc != null)
						 sc.Rescale(true);
				}
      }
		}

    /// <summary>
    /// Runs from the constructor and from the Shape setter, copying the shape's AliasId into Name.
    /// </summary>
    public virtual void InitShape()
    {
    	Name = Shape.AliasId;
    }
    
    protected virtual void ConvertCoord(bool val)
    {
    }
    
    /// <summary>
    /// Stores the offsets first, because the subclass hook may call SetScreenBounds, which adds
    /// them.
    /// </summary>
    public void ConvertToScreen(double left, double top)
    {
    	_left = left;
    	_top = top;
    	ConvertToScreen();
    }
    
    protected virtual void ConvertToScreen()
    {
    }

    protected virtual void Translate(Graphics g)
    {
    }
	
		protected override void Dispose(bool disp)
		{
			// Removed unconditionally, so a still-registered delegate does not outlive the
			// control.
			RotatableControl.Rotater.Remove(_rotDelegate);
			
			base.Dispose(disp);
		}

		protected override void ScaleCore(float dx, float dy)
		{
			// WinForms automatic scaling is ignored, because sizes follow ScreenScale instead.
			Logger.LogDebug(this, "ScaleCore", "Ignoring scaling (dx=" + Strings.Format(dx) + ", dy=" + Strings.Format(dy) + ")");
		}
		
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified) 
		{
			// External bound changes, for example from layout or the designer, are turned back
			// into model units. The extra pixel that Rescale added is dropped first: width 101 at
			// scale 2 gives 50.
			if(!_changeBounds)
			{
				float screenScale = this.ScreenScale;
				
        if((specified & BoundsSpecified.X) != 0)
        	_xx = x / screenScale;
        if((specified & BoundsSpecified.Y) != 0)
        	_yy = y / screenScale;
        if((specified & BoundsSpecified.Width) != 0)
        	_ww = (width > 0 ? (width - 1) : width) / screenScale;
        if((specified & BoundsSpecified.Height) != 0)
        	_hh = (height > 0 ? (height - 1) : height) / screenScale;
      }
      base.SetBoundsCore(x, y, width, height, specified);
    }

    protected override void OnPaint(PaintEventArgs args)
    {
      // Drawing is serialized with any other code that locks the same object.
      lock(ContainerBase.GdiSyncRoot)
      {
			  Graphics g = args.Graphics;
	
			  // The original transform is restored after drawing, so base.OnPaint and later
			  // painting are not affected by the scaling.
			  Matrix worldMx = g.Transform;
	
			  float screenScale = ScreenScale;
	
			  g.ScaleTransform(screenScale, screenScale); // scale model-coordinates to screen-resolution
	
			  Translate(g); // let subclasses do what they want (e.g. Scalable-example)
	
			  ((IDrawable) Shape).Draw(g, DrawContext);
	
			  g.Transform = worldMx;
			}
			
			base.OnPaint(args);
		}
	}
}
