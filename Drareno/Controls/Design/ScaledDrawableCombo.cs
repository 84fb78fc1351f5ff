/*
 * Offers a sorted drop-down of every concrete IScaledDrawable type that has a public parameterless
 * constructor. The list is built once, from the assemblies loaded when the class is first used.
 * BuildInstance then creates a new instance of a type picked from it.
 */
using Drareno.Drawing;
using Drareno.Controls;
using System;
using System.Collections;
using System.Reflection;

namespace Drareno.Controls.Design
{
    internal class ScaledDrawableCombo : TextComboBox
	{
		/// <summary>
		/// Boxes a Type so the combo displays, and therefore sorts by, the short type name.
		/// </summary>
		private struct Wrapper
		{
			public Type		Type;

			public Wrapper(Type t)
			{
				Type		= t;
			}

			public override string ToString()
			{
                return Type.Name;
			}
		}
		
		static ArrayList _types;

		/// <summary>
		/// Runs once per AppDomain. Types in assemblies loaded later never appear.
		/// </summary>
		static ScaledDrawableCombo()
		{
			_types = new ArrayList();

			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				foreach (Type t in a.GetTypes())
				{
					if (!t.IsAbstract && (typeof(IScaledDrawable)).IsAssignableFrom(t))
					{
                        ConstructorInfo c = t.GetConstructor(Type.EmptyTypes);
                        if (c != null)
                        {
						    _types.Add(t);
                        }
					}
				}
			}
		}

		public static IScaledDrawable BuildInstance(Type type)
		{
			IScaledDrawable instance = null;
			// Returns null for a null type, for a type not in the scanned list, or when no
			// parameterless constructor is found.
			if (type != null && _types.Contains(type))
			{
                ConstructorInfo c = type.GetConstructor(Type.EmptyTypes);
                if (c != null)
                {
                    instance = c.Invoke(Type.EmptyTypes) as IScaledDrawable;
                }
            }
            return instance;
		}

        public ScaledDrawableCombo()
		{
			DropDownStyle	= System.Windows.Forms.ComboBoxStyle.DropDownList;
			Sorted			= true;

			foreach (Type t in _types)
			{
				Items.Add(new Wrapper(t));
			}
		}

		public Type SelectedType
		{
			get
			{
				return ((Wrapper)SelectedItem).Type;
			}
			set
			{
				// When no item wraps the given type, the selection is left as it was.
				foreach (Wrapper w in Items)
				{
					if (w.Type == value)
					{
						SelectedItem = w;
						break;
					}
				}
			}
		}
	}
}
