/*
 * Lets a property grid add shapes to a DShapeCollection and remove them from it. The collection
 * converter returns two pseudo-properties, Add... and Remove..., in place of the collection's real
 * properties. Each pseudo-property's converter supplies a drop-down. For adding, it lists every
 * concrete IShape type in this assembly with a public parameterless constructor, sorted by full
 * name. For removing, it lists the ToString text of each shape now in the collection. When the
 * grid writes the chosen string back, SetValue either creates that type and adds it, or removes
 * the first shape whose text matches.
 */
using System;
using System.Collections;
using System.Drawing.Design;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Windows.Forms;

using Drareno.Util;
using Drareno.Collections;

namespace Drareno.Drawing.Design {

   #region ShapeCollConverter
   
   /// <summary>
   /// Converter to create the ShapeCollection property descriptors.
   /// </summary>
   public class ShapeCollConverter : CollectionConverter {

      public override bool GetPropertiesSupported(ITypeDescriptorContext context) {
         return true;
      }

      /// <summary>
      /// The context, value and attributes are ignored: every collection gets the same two
      /// descriptors, created anew on each call.
      /// </summary>
      public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object val, Attribute[] attributes) {
         PropertyDescriptor[] props = new PropertyDescriptor[2];
         props[0] = new AddShapeDescriptor();
         props[1] = new RemoveShapeDescriptor();
         return new PropertyDescriptorCollection(props);
      }
   }

   #endregion
   #region AddShapeDescriptor

   /// <summary>
   /// Property Descriptor for Adding Shapes.
   /// </summary>
   internal class AddShapeDescriptor : PropertyDescriptor {

      public AddShapeDescriptor() : base("Add...", null) {
      }

      public override bool IsReadOnly {
         get { return false; }
      }

      public override Type ComponentType {
         get { return typeof(IShapeCollection); }
      }

      public override Type PropertyType {
         get { return typeof(IShape); }
      }

      public override TypeConverter Converter {
         // A new converter is made per call, but the list of addable types sits in a static field,
         // so this does not rescan the assembly.
         get { return new AddShapeConverter(); }
      }

      public override bool ShouldSerializeValue(object component) {
         return true;
      }

      public override bool CanResetValue(object component) {
         return true;
      }

      public override void ResetValue(object component) {
         // Resetting only clears the shown text; the collection itself is left unchanged.
         val = "";
      }

      public override object GetValue(object component) {
         return val;
      }

      /// <summary>
      /// Last string chosen in the grid, handed back by GetValue so the grid can show it; starts
      /// empty.
      /// </summary>
      private string val = "";

      public override void SetValue(object component, object v) {
         DShapeCollection shapes  = component as DShapeCollection;
         string           stype   = v as string;
         if (stype != null) {
            // Stored even when the component is not a DShapeCollection, in which case nothing else
            // happens.
            val = stype;
            if (shapes != null) {
               Assembly  assembly = this.GetType().Assembly;
               // The type name must name a type in this assembly. Otherwise GetType returns null
               // and nothing is added.
               Type      type     = assembly.GetType(val);
               // A type that is found but has no public parameterless constructor is skipped as
               // well.
               ConstructorInfo constr = (type != null) ? type.GetConstructor(Type.EmptyTypes) : null;
               if (constr != null) {
                  shapes.Add( constr.Invoke(Type.EmptyTypes) as IShape);
               }
            }
         }
      }
   }

   #endregion
   #region AddShapeConverter

   /// <summary>
   /// Shape converter for the property grid.
   /// <remarks>
   /// This converter will allow adding Shape types to ShapeCollections.
   /// </remarks>
   /// </summary>
   internal class AddShapeConverter : TypeConverter {

      /// <summary>
      /// Orders types by full name using string.CompareTo, which is culture-sensitive. Nulls sort
      /// before any type: Compare(null, someType) gives -1, and two nulls compare equal.
      /// </summary>
      private class TypeComparer : IComparer {
         public int Compare(object x, object y) {
            Type x1 = x as Type;
            Type y1 = y as Type;
            if (x1 == null || y1 == null) {
               if (x1 != y1) {
                  return (x1 != null) ? 1 : -1;
               } else {
                  return 0;
               }
            }
            return x1.FullName.CompareTo(y1.FullName);
         }
      }
      /// <summary>
      /// Filled once by the static constructor and shared by every AddShapeConverter; its entries
      /// are Type objects, not strings.
      /// </summary>
      static private ArrayList _shapeTypes;
      static AddShapeConverter() {
         _shapeTypes = new ArrayList();
         Assembly assembly = typeof(AddShapeConverter).Assembly;

         foreach (Type type in assembly.GetTypes()) {
            // Visibility is not checked, so internal shape classes are listed too if they have a
            // public parameterless constructor.
            if(type.IsAbstract == false && typeof(IShape).IsAssignableFrom(type)) {
               ConstructorInfo constr = type.GetConstructor(Type.EmptyTypes);
               if (constr != null) {
                  _shapeTypes.Add(type);
               }
            }
         }
         _shapeTypes.Sort(new TypeComparer());
      }

      public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
         return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
      }

      public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo info, object val) {
         object rc;
         // Strings pass through unchanged, so SetValue receives the type name exactly as chosen.
         if (val is string) {
            rc = val;
         } else {
            rc = base.ConvertFrom(context, info, val);
         }
         return rc;
      }

      public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo info, object val, Type destType) {
         object rc;
         // A null value shows as empty text instead of going to the base converter.
         if (val == null) {
            rc = "";
         } else {
            // The standard values are Type objects, so they fall through to the base ConvertTo.
            // For a string target that uses ToString, which yields the full type name that
            // Assembly.GetType in SetValue can resolve.
            if (destType == typeof(string) && val is string) {
               rc = val;
            } else {
               rc = base.ConvertTo(context, info, val, destType);
            }
         }
         return rc;
      }

      public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
         return true;
      }

      public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
         return new StandardValuesCollection(_shapeTypes);
      }
   }
   #endregion
   #region RemoveShapeDescriptor

   /// <summary>
   /// Property Descriptor to remove shapes from ShapeCollections.
   /// </summary>
   internal class RemoveShapeDescriptor : PropertyDescriptor {

      public RemoveShapeDescriptor() : base("Remove...", null) {
      }

      public override bool IsReadOnly {
         get { return false; }
      }

      public override Type ComponentType {
         get { return typeof(IShapeCollection); }
      }

      public override Type PropertyType {
         get { return typeof(IShape); }
      }

      public override TypeConverter Converter {
         get { return new RemoveShapeConverter(); }
      }

      public override bool ShouldSerializeValue(object component) {
         return true;
      }

      public override bool CanResetValue(object component) {
         return true;
      }

      public override void ResetValue(object component) {
         val = "";
      }

      public override object GetValue(object component) {
         return val;
      }

      private string val = "";

      public override void SetValue(object component, object v) {
         DShapeCollection shapes = component as DShapeCollection;
         string           stype = v as string;
         if (stype != null) {
            val = stype;
            if (shapes != null) {
               // Matching is by ToString text, so when two shapes have identical text, the one
               // enumerated first is removed. The break stops after one removal, so the loop does
               // not continue over the collection it has just changed.
               foreach (IShape shape in shapes) {
                  if (shape.ToString() == val) {
                     shapes.Remove(shape);
                     break;
                  }
               }
            }
         }
      }
   }
   #endregion
   #region RemoveShapeConverter

   /// <summary>
   /// Converter to allow Shapes to be added or removed from ShapeCollections in the Property Grid.
   /// <remarks>
   /// This converter provides a list of strings in the ShapeCollection. Removes the first
   /// shape found with that type.
   /// </remarks>
   /// </summary>
   internal class RemoveShapeConverter : TypeConverter {

      public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
         return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
      }

      public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo info, object val) {
         object rc;
         if (val is string) {
            rc = val;
         } else {
            rc = base.ConvertFrom(context, info, val);
         }
         return rc;
      }

      public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo info, object val, Type destType) {
         object rc;
         if (val == null) {
            rc = "";
         } else {
            if (destType == typeof(string) && val is string) {
               rc = val;
            } else {
               rc = base.ConvertTo(context, info, val, destType);
            }
         }
         return rc;
      }

      public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
         return true;
      }

      public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
         // The texts are gathered fresh on each call, so the list follows the collection's current
         // contents. When the grid's instance is not a DShapeCollection, the list is empty.
         DShapeCollection shapes = context.Instance as DShapeCollection;
         ArrayList        list = new ArrayList();
         if (shapes != null) {
            foreach (IShape shape in shapes) {
               list.Add(shape.ToString());
            }
         }
         return new StandardValuesCollection(list);
      }
   }
   #endregion
}
