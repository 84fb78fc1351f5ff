/*
 * Builds one table from each shape type to the ShapeControl type that shows it. It fills the table
 * by scanning this assembly for concrete ShapeControl types with a public parameterless
 * constructor, creating one of each and reading the runtime type of its Shape. Create looks up a
 * given shape's runtime type in that table, builds a fresh control through the parameterless
 * constructor and assigns the shape to it. The static ShapeTypes and ShapeControlTypes properties
 * expose the table's keys and values through the single shared instance.
 */
using System;
using System.Collections;
using System.Reflection;

using Drareno.Services;

namespace Drareno.Drawing.Design {

   /// <summary>
   /// Helper to convert Shape to ShapeControl.
   /// </summary>
   public class ShapeBuilder {

      #region Structure

      /// <summary>
      /// Built by a static field initializer, so the assembly scan runs once for the whole process
      /// rather than per caller.
      /// </summary>
      private static ShapeBuilder _instance = new ShapeBuilder();
      private ShapeBuilder() {
         _table = new Hashtable();
         Assembly                assembly = GetType().Assembly;

         foreach (Type type in assembly.GetTypes()) {
            if (typeof(ShapeControl).IsAssignableFrom(type) && !type.IsAbstract) {
               ConstructorInfo constr = type.GetConstructor(Type.EmptyTypes);
               if (constr != null && constr.IsPublic) {
                  ShapeControl ctrl = constr.Invoke(Type.EmptyTypes) as ShapeControl;
                  if (ctrl != null) {
                     // The parameterless constructor of each probe control must leave Shape
                     // non-null. If two controls report the same shape type, Hashtable.Add throws
                     // and construction of the shared instance fails.
                     _table.Add(ctrl.Shape.GetType(), ctrl.GetType());
                  }
               }
            }
         }
      }

      #endregion

      #region Properties

      /// <summary>
      /// Instance of ShapeBuilder.
      /// </summary>
      public static ShapeBuilder Instance {
         get { return _instance; }
      }

      /// <summary>
      /// ICollection of Shape types.
      /// </summary>
      public static ICollection ShapeTypes {
         get { return _instance.Keys; }
      }

      /// <summary>
      /// ICollection of ShapeControl types.
      /// </summary>
      public static ICollection ShapeControlTypes {
         get { return _instance.Values; }
      }
      #endregion

      #region Implementation

      private Hashtable  _table;
      /// <summary>
      /// Keys
      /// </summary>
      public ICollection Keys {
         get { return _table.Keys; }
      }

      /// <summary>
      /// Values
      /// </summary>
      public ICollection Values {
         get { return _table.Values; }
      }

      /// <summary>
      /// Creates a ShapeControl for a Shape.
      /// </summary>
      public ShapeControl Create(IShape shape) {
         if (shape == null) {
            Logger.LogWarning(this, "Create", "Argument was null");
            return null;
         }
         // Only the exact runtime type is matched, so a subclass of a registered shape type that
         // has no control of its own gets none here.
         Type type = _table[shape.GetType()] as Type;
         if (type == null) {
            Logger.LogWarning(this, "Create", "Can't find ShapeControl for Type "+shape.GetType().FullName);
            return null;
         }
         ConstructorInfo constr = type.GetConstructor(Type.EmptyTypes);
         if (constr == null) {
            Logger.LogWarning(this, "Create", "No Default Constructor in Type " + type.FullName);
            return null;
         }
         ShapeControl ctrl = constr.Invoke(Type.EmptyTypes) as ShapeControl;
         if (ctrl == null) {
            Logger.LogWarning(this, "Create", "Unable to instantiate Type " + type.FullName);
         }
         ctrl.Shape = shape;
         return ctrl;
      }

      #endregion
   }
}
