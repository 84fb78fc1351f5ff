/*
 * Holds PlotCurve3D objects by name and keeps one grid count and one interpolation mode for all of
 * them. Both are pushed into each curve when it is added and whenever they change. Changes from
 * single curves are passed on as Update events of the collection. SortedCurves returns the curves
 * in one of three orders, and DeltaX, DeltaY and DeltaZ report the spread of their transform
 * offsets.
 */
using System;
using System.Collections;

using Drareno.Alias;
using Drareno.Drawing;
using Drareno.Drawing3D;

using Drareno.Collections;
using Drareno.Plotting;
using Drareno.Plotting.Xml;

namespace Drareno.Plotting3D
{	
	public class PlotCurves3D  : NamedListBase
	{
		public enum SortOrder { MainAxis, Alphabetic, Indexed };
		
		private int _grid;
		private InterpolationMode _mode;
		
		private SortOrder _order;
		private static ZOrderComparer _zOrderComparer = new ZOrderComparer();
		private static IndexedComparer _indexedComparer = new IndexedComparer();
		
		public PlotCurves3D() : base()
		{
			// Unlike a single PlotCurve3D, the collection defaults to radial interpolation, and
			// every added curve is switched to it.
			_mode = InterpolationMode.Radial;
			_order = SortOrder.MainAxis;
		}
				
		public PlotCurve3D this[String name]
		{
			get
			{
				return _list[name] as PlotCurve3D;
			}
		}

		public SortOrder Order
		{
			get
			{
				return _order;
			}
			set
			{
				if (_order != value)
				{
					_order = value;
					FireChangedEvent(CollectionOpCode.Update, this);
				}
			}
		}
		
		public PlotCurve3D[] SortedCurves
		{
			get
			{	
				PlotCurve3D[] curves = new PlotCurve3D[_list.Count];

				switch (_order)
				{
				case SortOrder.MainAxis:
					{			
						ArrayList tmpSort = new ArrayList(_list.Values);
						// MainAxis orders by ascending transform Z offset through ZOrderComparer.
						tmpSort.Sort(_zOrderComparer); 
						tmpSort.CopyTo(curves);
					}
					break;
				case SortOrder.Alphabetic:
					// Alphabetic copies the values in the order the underlying list already holds
					// them.
					_list.Values.CopyTo(curves, 0);
					break;
				case SortOrder.Indexed:
					// Indexed builds a second sorted list over the same names with
					// IndexedComparer. That comparer returns 0 only for identical names, so
					// distinct names never clash as keys.
					SortedList list = new SortedList(_list, _indexedComparer);
					list.Values.CopyTo(curves, 0);
					break;
				}
				return curves;
			}
		}
		
		public Range DeltaX
		{
			get
			{
				// An empty collection gives a default Range. Otherwise the range starts from
				// CreateMaxMinRange and widens with each curve's X offset.
				if (_list.Count < 1)
					return new Range();
				
				Range range = Range.CreateMaxMinRange();
				
				for (int i=0 ; i<_list.Count ; i++)
				{
					PlotCurve3D curve =  _list.GetByIndex(i) as PlotCurve3D;
					range.Adjust((float)curve.Transform.XOffset);
				}
				
				return range;
			}
		}
			
		public Range DeltaY
		{
			get
			{
				if (_list.Count < 1)
					return  new Range();
				
				Range range = Range.CreateMaxMinRange();
				
				for (int i=0 ; i<_list.Count ; i++)
				{
					PlotCurve3D curve =  _list.GetByIndex(i) as PlotCurve3D;
					range.Adjust((float)curve.Transform.YOffset);
				}
				
				return range;
			}
		}
		public Range DeltaZ
		{
			get
			{
				if (_list.Count < 1)
					return new Range();
				
				Range range = Range.CreateMaxMinRange();
				
				for (int i=0 ; i<_list.Count ; i++)
				{
					PlotCurve3D curve =  _list.GetByIndex(i) as PlotCurve3D;
					range.Adjust((float)curve.Transform.ZOffset);
				}
				return range;
			}
		}
		
		public int PointsOnGrid
		{
			get
			{
				return _grid;
			}
			set
			{
				lock (this)
				{
					// Uses the same 0..1440 clamp as PlotCurve3D. One Update event is fired after
					// every curve has been given the new count.
					int grid = Math.Max(Math.Min(value, 1440), 0);
				
					if (grid != _grid)
					{
						_grid = grid;
						for (int i=0 ; i<_list.Count ; i++)
						{
							PlotCurve3D curve = GetByIndex(i);
							curve.PointsOnGrid = _grid;
						}
						FireChangedEvent(CollectionOpCode.Update, this);
					}
				}
			}
		}
		
		public InterpolationMode InterpolationMode
		{
			get
			{
				return _mode;
			}
			set
			{
				lock (this)
				{
					if (_mode != value)
				    {
				        _mode = value;
				        for (int i=0 ; i<_list.Count ; i++)
						{
							PlotCurve3D curve = GetByIndex(i);
				            curve.InterpolationMode = _mode;
				        }
				        FireChangedEvent(CollectionOpCode.Update, this);
				    }
				}
			}
		}
		
		public void SetGrid(int grid, InterpolationMode mode)
		{
			lock(this)
			{
				// Unlike the two setters, this applies both values without checking for a change
				// and always fires Update.
				_grid = Math.Max(Math.Min(grid, 1440),0);
				_mode = mode;
			    for (int i=0 ; i<_list.Count ; i++)
				{
					PlotCurve3D curve = GetByIndex(i);
					curve.PointsOnGrid = _grid;
				    curve.InterpolationMode = _mode;
			    }
			    FireChangedEvent(CollectionOpCode.Update, this);
		    }
		}				
		
		public PlotCurve3D GetByIndex(int index)
		{
			return _list.GetByIndex(index) as PlotCurve3D;
		}
		
		public void Add(String name, PlotCurve3D curve)
		{
			// An existing curve with the same name is removed first, so Add replaces it rather
			// than adding a duplicate.
			PlotCurve3D curve3d = _list[name] as PlotCurve3D;
			if (curve3d != null)
				_list.Remove(name);
				
			_list.Add(name, curve);
			curve.Name = name;
			curve.PointsOnGrid = _grid;			
			curve.InterpolationMode = _mode;
			curve.Changed +=new EventHandler(OnCurveChanged);
			FireChangedEvent(CollectionOpCode.Add, curve);
		}

		public override Object Add(String name)
		{
			if (!_list.Contains(name))
			{
				PlotCurve3D tmpRelation = new PlotCurve3D();

				Add(name, tmpRelation);
				return tmpRelation;
			}
			// Returns null when the name is already taken, and the existing curve is left
			// untouched.
			return null;
		}

		public bool Clear(String name)
		{
			PlotCurve3D tmpRelation = _list[name] as PlotCurve3D;
			if (tmpRelation != null)
			{
				tmpRelation.Points.Clear();
				tmpRelation.ResetGridPoints();
				FireChangedEvent(CollectionOpCode.Update, tmpRelation);
			}
			// Returns whether a curve with that name was found. A missing name fires nothing.
			return (tmpRelation != null);
		}
		
		
		private void OnCurveChanged(Object source, EventArgs args)
		{
			FireChangedEvent(CollectionOpCode.Update, source);
		}
		
	}
}
