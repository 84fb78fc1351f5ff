/*
 * Serializes Blend objects through the generic member-by-member formatter; DefaultAssembly points
 * type lookups at the assembly that defines Blend.
 */
using System.Xml;
using System.Reflection;
using System.Drawing.Drawing2D;

namespace Drareno.Xml.Formatter.Drawing
{
	public class BlendFormatter : XmlGenericFormatterAbstr
	{
		
		#region Construction

		public BlendFormatter() : base()
		{
			SetType( typeof(Blend));
		}
	
		#endregion

		public override Assembly DefaultAssembly
		{
			get { return typeof(System.Drawing.Drawing2D.Blend).Assembly; }
		}
	} // class

} // namespace
