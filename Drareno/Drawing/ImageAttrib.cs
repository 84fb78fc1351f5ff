using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Xml.Serialization;
using Drareno.Alias;
using Drareno.Drawing.Design;

namespace Drareno.Drawing
{
	/// <summary>
	/// Describes how an image is drawn within the client rectangle. <see cref="HorAlign"/> 
	/// and <see cref="VertAlign"/> are used to align the image within the <see cref="AlignedAttrib.Rect"/>.
	/// </summary>
	public class ImageAttrib : AlignedAlias, IImageAlignable, IScaledDrawable
	{
		#region private data members
		private ImageRef _image;
		private ImageAlign _imAlign;
		/// <summary>
		/// NaN means no scale of its own, so drawing uses the context's ImageScale, or 1.0 when
		/// there is no context.
		/// </summary>
		private float _scale;
		#endregion

		#region public static items
		/// <summary>
		/// Minimum supported image scale.
		/// </summary>
		public static float MinImageScale { get { return 0.01f; } }
		#endregion

		#region constructors/destructors
		/// <summary>
		/// Initializes a new instance of the <see cref="ImageAttrib"/> class with null or no image 
		/// and <see cref="Align"/>="None".
		/// </summary>
		public ImageAttrib() : this(null, ImageAlign.None, Align.None) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="ImageAttrib"/> class for the given image
		/// using <see cref="Align"/>="None".
		/// </summary>
		/// <param name="image">Image to use.</param>
		public ImageAttrib(Image image) : this(image, ImageAlign.None, Align.None) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="ImageAttrib"/> class for the given image
		/// and mode (<see cref="Align"/>="None").
		/// </summary>
		/// <param name="image">Image to use.</param>
		/// <param name="imAlign"><see cref="ImageAlign"/> for the image.</param>
		public ImageAttrib(Image image, ImageAlign imAlign) : this(image, imAlign, Align.None) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="ImageAttrib"/> class for the given image
		/// and mode.
		/// </summary>
		/// <param name="image">Image to use.</param>
		/// <param name="imAlign"><see cref="ImageAlign"/> for the image.</param>
		/// <param name="align"><see cref="Align"/> for the image.</param>
		public ImageAttrib(Image image, ImageAlign imAlign, Align align) : base(align)
		{
			_image = new ImageRef(image);
			_imAlign = imAlign;
			// NaN marks the scale as unset, not as a value; see ImageScale.
			_scale = Single.NaN;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ImageAttrib"/> class from the given instance.
		/// </summary>
		/// <param name="attrib"><see cref="ImageAttrib"/> to copy.</param>
		public ImageAttrib(ImageAttrib attrib) : base(attrib)
		{
			// _image must exist before Set, because Set assigns through the Image property into
			// this ImageRef.
			_image = new ImageRef();
			Set(attrib);
		}
		#endregion

		#region public properties
		/// <summary>
		/// Gets or sets the <see cref="System.Drawing.Image"/> associated with this <see cref="ImageAttrib"/>.
		/// </summary>
		/// <value>The <see cref="System.Drawing.Image"/> stored by this <see cref="ImageAttrib"/>.</value>
		public Image Image
		{
			get { return _image.Image; }
			set { _image.Image = value; }
		}


		/// <summary>
		/// Gets the file name of the <see cref="System.Drawing.Image"/> associated with this 
		/// <see cref="ImageAttrib"/>.
		/// </summary>
		/// <value>The name of the file containing the <see cref="System.Drawing.Image"/> 
		/// associated with this <see cref="ImageAttrib"/>.</value>
		[TypeConverter(typeof(Design.ImageConverter))]
		public string ImageName
		{
			get { return _image.ImageName; }
			set { _image.ImageName = value; }
		}


		/// <summary>
		/// Gets or sets the <see cref="Align"/> for the image.
		/// </summary>
		/// <value>Alignment for the image in the image box (<see cref="AlignedAttrib.Rect"/>).</value>
		public ImageAlign ImageAlign
		{
			get { return _imAlign; }
			set { _imAlign = value; }
		}


		/// <summary>
		/// Gets or sets image scale. This property has nothing to do with DPI-awereness 
		/// scaling (see <see cref="Scaling.ScreenScale"/>).
		/// </summary>
		/// <value>1.0 -- image is displayed in a normal way. 0.5 -- the size of the drawn rectangle for the 
		/// image is half sizes of an image. All scales less than <see cref="MinImageScale"/> are ignored, 
		/// i.e. their values are set to <see cref="MinImageScale"/>. Pass Single.Nan value 
		/// to clear this property, i.e. use <see cref="IImageAlignable.ImageScale"/> from the drawing context.</value>
		public float ImageScale
		{
			get { return _scale; }
			// Values below MinImageScale are raised to it, so 0.001 becomes 0.01. NaN is kept, so
			// the scale stays unset.
			set { _scale = !Single.IsNaN(value) ? Math.Max(value, MinImageScale) : Single.NaN; }
		}
		#endregion

		#region implementation of IAlias
		/// <summary>
		/// Gets the object that is aliased with a given identifier.
		/// </summary>
		/// <value>Image object.</value>
		public override object AliasValue {
			get { return _image; }
			// The setter copies into the existing ImageRef and never replaces it, so the getter
			// keeps returning the same object.
			set { _image.Set(value as ImageRef); }
		}
		#endregion

		#region public methods
		/// <summary>
		/// Creates a copy of this instance.
		/// </summary>
		/// <returns>A new <see cref="ImageAttrib"/> with the same <see cref="Image"/> and modes.</returns>
		public override AlignedAttrib Copy() { return new ImageAttrib(this); }


		/// <summary>
		/// Sets the properties of this instance to the same as the given instance.
		/// </summary>
		/// <param name="attr">Source of attributes.</param>
		public void Set(ImageAttrib attr)
		{
			base.Set(attr);
			Image = attr.Image;
			ImageAlign = attr.ImageAlign;
			// Goes through the setter, so the clamp applies again and NaN stays unset.
			ImageScale = attr.ImageScale;
		}

		/// <summary>
		/// Gets the minimum size of the rectrangle that can contain the <see cref="Image"/> 
		/// drawn by this instance.
		/// </summary>
		/// <param name="g">Graphcis device context.</param>
		/// <param name="context">Optional <see cref="IImageAlignable"/> instance representing a context.</param>
		/// <returns>Minimum size of the rectangle in device-independent units.</returns>
		public SizeF GetMinimumSize(Graphics g, object context)
		{
			if (_image.Image != null)
			{
				// Adjust image scale
				IImageAlignable ctx = context as IImageAlignable;
				// Precedence is this instance's scale, then the context's, then 1.0. With a 200 px
				// wide image, scale 0.5 and ScreenScale 2, w is 200 * 0.5 / 2 = 50.
				float scale = !Single.IsNaN(_scale) ? _scale : (ctx != null ? ctx.ImageScale : 1.0f);
				float w = (float)_image.Image.Width * scale / (float)Scaling.ScreenScale;
				float h = (float)_image.Image.Height * scale / (float)Scaling.ScreenScale;
				return new SizeF(w, h);
			}
			// With no image the minimum size is empty.
			return new SizeF();
		}


		/// <summary>
		/// Draws the image of the given size in local coordinate system using the <see cref="HorAlign"/>, 
		/// <see cref="VertAlign"/> and <see cref="ImageAlign"/> properties to describe alignment 
		/// of the image, and optional <see cref="Scaling.ScreenScale"/> option.
		/// </summary>
		/// <param name="g">Graphics device context.</param>
		/// <param name="width">Width of the image in local coordinate system.</param>
		/// <param name="height">Height of the image in local coordinate system.</param>
		public void Draw(Graphics g, float width, float height)
		{
			// Without a context an unset scale becomes 1.0 in the private overload.
			Draw(g, width, height, HorAlign, VertAlign, ImageAlign, ImageScale);
		}

		void IScaledDrawable.Draw(Graphics g, float width, float height, object context)
		{
			// A context that is not IImageAlignable becomes null, and only this instance's own
			// settings are used.
			Draw(g, width, height, context as IImageAlignable);
		}

		/// <summary>
		/// Draws the image of the given size in local coordinate system using the <see cref="HorAlign"/>, 
		/// <see cref="VertAlign"/> and <see cref="ImageAlign"/> properties to describe alignment 
		/// of the image.
		/// </summary>
		/// <param name="g">Graphics device context.</param>
		/// <param name="width">Width of the image in local coordinate system.</param>
		/// <param name="height">Height of the image in local coordinate system.</param>
		/// <param name="context">Optional <see cref="IImageAlignable"/> instance representing a context.</param>
		public void Draw(Graphics g, float width, float height, IImageAlignable context)
		{
			if (context == null)
			{ Draw(g, width, height); return; }

			// A None value here defers to the context. Any explicit value on this instance wins.
			HorAlign ha = this.HorAlign != HorAlign.None ? this.HorAlign : context.HorAlign;
			VertAlign va = this.VertAlign != VertAlign.None ? this.VertAlign : context.VertAlign;
			ImageAlign ia = this.ImageAlign != ImageAlign.None ? this.ImageAlign : context.ImageAlign;
			float scale = !Single.IsNaN(ImageScale) ? ImageScale : context.ImageScale;
			Draw(g, width, height, ha, va, ia, scale);
		}

		void Draw(Graphics g, float width, float height, HorAlign ha, VertAlign va, ImageAlign ia, float scale)
		{
			if (Single.IsNaN(scale))
			{ scale = 1.0f; }

			if (_image.Image != null)
			{
				float w = (float)_image.Image.Width * scale / (float)Scaling.ScreenScale;
				float h = (float)_image.Image.Height * scale / (float)Scaling.ScreenScale;
				// A zero or negative width or height gives a product under Epsilon. The image is
				// then drawn at its natural size at the origin, ignoring scale and alignment.
				if (width * height < Single.Epsilon)
				{ // If the client rectangle is empty, draw a bitmap without adjustments
					g.DrawImage(_image.Image, 0, 0);
					return;
				}

				// Align an image according to a mode
				if (ia == ImageAlign.Plain)
				{   // Align the bitmap in the middle of the rectangle
					float x = 0.0f, y = 0.0f;
					switch (ha)
					{
						case HorAlign.None:
						// None is treated as Center. Any other value keeps x at 0, the left edge.
						// An image wider than the rectangle gets a negative offset and overflows
						// both sides.
						case HorAlign.Center: x = (width - w) / 2; break;
						case HorAlign.Right: x = width - w; break;
						default: break;
					}
					switch (va)
					{
						case VertAlign.None:
						case VertAlign.Middle: y = (height - h) / 2; break;
						case VertAlign.Bottom: y = height - h; break;
						default: break;
					}
					g.DrawImage(_image.Image, x, y, w, h);
				}
				else if (ia == ImageAlign.Stretched)
					// Stretch the image
					g.DrawImage(_image.Image, 0, 0, width, height);
				else if (ia == ImageAlign.Maximized || ia == ImageAlign.None)
				{   // Maximize and align (equals to the uniform stretching)
					// Fits the image inside the rectangle keeping its aspect ratio. For w=200,
					// h=100 and a 100x100 rectangle, ratio is 2, mw is min(200, 100) = 100 and mh
					// is min(50, 100) = 50, so y is (100 - 50) / 2 = 25.
					float ratio = (float)w / h;
					float mw = Math.Min(height * ratio, width);
					float mh = Math.Min(width / ratio, height);
					float x = 0.0f, y = 0.0f;
					switch (ha)
					{
						case HorAlign.None:
						case HorAlign.Center: x = (width - mw) / 2; break;
						case HorAlign.Right: x = width - mw; break;
						default: break;
					}
					switch (va)
					{
						case VertAlign.None:
						case VertAlign.Middle: y = (height - mh) / 2; break;
						case VertAlign.Bottom: y = height - mh; break;
						default: break;
					}
					g.DrawImage(_image.Image, x, y, mw, mh);
				}
				else
				{   // Tile the bitmap to fill the entire rectangle and flip it to avoid gaps
					// Every remaining ImageAlign value tiles from the top-left corner, using
					// scaled tiles of w by h.
					float x = 0.0f;
					float y = 0.0f;

					// colOdd and flipped record whether the stored image is currently mirrored, so
					// it can be returned to its original orientation.
					bool rowOdd = false, colOdd = false, flipped = false;
					while (y < height)
					{
						// Form a row
						x = ia == ImageAlign.Brick && rowOdd ? -w / 2 : 0.0f;
						while (x < width)
						{
							g.DrawImage(_image.Image, x, y, w, h);
							x += w;
							if (ia == ImageAlign.FlipX || ia == ImageAlign.FlipXY)
							{
								// RotateFlip changes the stored Image in place. Every flip must be
								// undone before Draw returns, or the next draw and other users see
								// a mirrored image.
								_image.Image.RotateFlip(RotateFlipType.RotateNoneFlipX);
								colOdd = !colOdd;
							}
						}
						y += h;
						rowOdd = !rowOdd;
						// After a row with an odd number of tiles the image is left mirrored.
						// Flipping it back makes every row start unmirrored.
						if (colOdd)
						{
							_image.Image.RotateFlip(RotateFlipType.RotateNoneFlipX);
							colOdd = false;
						}
						if (ia == ImageAlign.FlipY || ia == ImageAlign.FlipXY)
						{
							// Mirrors the image vertically for the next row, so adjacent rows meet
							// edge to edge.
							_image.Image.RotateFlip(RotateFlipType.RotateNoneFlipY);
							flipped = !flipped;
						}
					}
					// After an odd number of rows the image is still upside down, so it is
					// restored here.
					if (flipped)
					{
						_image.Image.RotateFlip(RotateFlipType.RotateNoneFlipY);
						flipped = false;
					}
				}
			}
		}

		#region System.Object overridables
		/// <summary>
		/// Returns a <see cref="String"/> that represents the current <see cref="ImageAttrib"/>.
		/// </summary>
		/// <returns>A <see cref="String"/> that represents the current <see cref="ImageAttrib"/>.</returns>
		public override string ToString()
		{
			// Shows the file name when there is one, else the pixel size, else "<null>". An unset
			// scale prints as NaN.
			return String.Format("align={0}, image={1}, scale={2}",
				_imAlign.ToString(),
				_image.ImageName != null ? _image.ImageName :
				_image.Image != null ? _image.Image.Size.ToString() : "<null>",
				_scale);
		}
		#endregion
		#endregion
	}
}
