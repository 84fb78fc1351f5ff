/*
 * Holds an ordered list of plot points that can be marked closed, and exposes it to the alias
 * system as a PlotPointsRef. When closed with more than one point, Count reports one extra item
 * and the indexer wraps indices by the stored count, so indexing and enumeration return the first
 * point again at the end. Add, Insert, Remove and indexed writes raise change events; Set and the
 * AliasValue setter replace the contents without one. Point2D is a separate mutable 2D vector.
 */
namespace Drareno.Drawing
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing.Drawing2D;
	using Drareno.Alias;
	using Drareno.Collections;
	using MM = Drareno.Util.Math;
	using SM = Drareno.Util.Strings;

	public class PlotPointsRef : IDataRef
	{
		bool _closed;
		IList _list;

		public PlotPointsRef() {
			_list = new ArrayList();
			_closed = false;
		}

		/// <summary>
		/// Stores the collection's own list object rather than a copy, so this reference reflects
		/// later changes to that collection.
		/// </summary>
		internal PlotPointsRef(PlotPointCollection ppc) {
			_list = ppc.List;
			_closed = ppc.Closed;
		}

		public bool Closed {
			get { return _closed; }
			set { _closed = value; }
		}

		public IList List {
			get { return _list; }
		}
	}

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class PlotPointCollection : ListBase,
										IList, IAliasLeaf
	{
		bool _closed;

		public PlotPointCollection() : this(false) {}

		public PlotPointCollection(bool closed) {
			_closed = closed;
		}

		internal IList List {
			get { return _list; }
		}

		/// <summary>
		/// Wraps the index by the stored count: with 3 points, index 3 reads or writes the first
		/// point, which is how a closed collection repeats it.
		/// </summary>
		public PlotPoint this[int index] {
			get { return _list[index % _list.Count] as PlotPoint; }
			set {
				_list[index % _list.Count] = value;
				FireChangedEvent(CollectionOpCode.Update, value);
			}
		}

		public bool Closed {
			get { return _closed; }
			set { _closed = value; }
		}

		public void Set(PlotPointCollection ppc) {
			_aliasKey = ppc._aliasKey;
			_closed = ppc._closed;
			_list.Clear();
			_list.AddRange(ppc._list);
		}

		#region addings

		/// <summary>
		/// Ignores null and points already in the list, returning -1 for them; only a real addition
		/// raises an Insert event. Insert below does not check for duplicates.
		/// </summary>
		public int Add(PlotPoint pt) {
			int result = -1;
			if (pt != null && !_list.Contains(pt)) {
				result = _list.Add(pt);
				FireChangedEvent(CollectionOpCode.Insert, pt);
			}
			return result;
		}

		public bool Contains(PlotPoint pt) {
			return _list.Contains(pt);
		}

		public void Insert(int index, PlotPoint pt) {
			if (pt != null) {
				_list.Insert(index, pt);
				FireChangedEvent(CollectionOpCode.Insert, pt);
			}
		}

		public void Remove(PlotPoint pt) {
			if (pt != null && _list.Contains(pt)) {
				_list.Remove(pt);
				FireChangedEvent(CollectionOpCode.Remove, pt);
			}
		}

		#endregion addings

		#region iteration

		/// <summary>
		/// Enumerates through Count and the wrapping indexer, so a closed collection yields its
		/// first point again as the last item.
		/// </summary>
		public override IEnumerator GetEnumerator() {
			return new PtCollEnumerator(this);
		}

		private class PtCollEnumerator : IEnumerator
		{
			PlotPointCollection _coll;
			int _index;

			internal PtCollEnumerator(PlotPointCollection c) {
				_coll = c;
				_index = -1;
			}

			public object Current {
				get {
					if (_index < 0 || _index >= _coll.Count)
						return null;
					return _coll[_index];
				}
			}

			public bool MoveNext() {
				++_index;
				return (_index < _coll.Count);
			}

			public void Reset() {
				_index = -1;
			}
		}

		#endregion iteration

		/// <summary>
		/// A closed collection of 3 points gives 4, and index 3 wraps to the first point; a
		/// collection of one point or none is never padded.
		/// </summary>
		public override int Count {
			get {
				if (_closed && _list.Count > 1) return _list.Count + 1;
				return _list.Count;
			}
		}

		#region implementing IList

		object IList.this[int index] {
			get { return this[index]; }
			set { this[index] = value as PlotPoint; }
		}

		/// <summary>
		/// Any object that is not a PlotPoint becomes null through the as cast, so Add rejects it
		/// and returns -1.
		/// </summary>
		int IList.Add(object obj) {
			return Add(obj as PlotPoint);
		}

		/// <summary>
		/// Contains and IndexOf search the stored list, so they never see the repeated closing
		/// item.
		/// </summary>
		bool IList.Contains(object obj) {
			return _list.Contains(obj);
		}

		int IList.IndexOf(object obj) {
			return _list.IndexOf(obj);
		}

		void IList.Insert(int index, object obj) {
			Insert(index % _list.Count, obj as PlotPoint);
		}

		void IList.Remove(object obj) {
			Remove(obj as PlotPoint);
		}

		#endregion implementing IList

		#region implementing IAliasLeaf

		string _aliasKey;

		public string AliasId {
			get { return "[" + GetType().Name + "]"; }
		}

		[ReadOnly(true)]
		public string AliasKey {
			get { return _aliasKey; }
			set { _aliasKey = value; }
		}

		public object AliasValue {
			get {
				return new PlotPointsRef(this);
			}

			// Copies the incoming list before clearing. A PlotPointsRef from this collection's own
			// getter shares _list, so clearing first would empty it before it is read back. Values
			// that are not PlotPointsRef are ignored.
			set {
				PlotPointsRef rref = value as PlotPointsRef;
				if (rref != null) {
					_closed = rref.Closed;
					ArrayList points = new ArrayList(rref.List);
					_list.Clear();
					_list.AddRange(points);
				}
			}
		}

		#endregion implementing IAliasLeaf
	}


	public class Point2D : IPoint
	{
		#region operators and stuff

		public static Point2D operator+(Point2D a, Point2D b) {
			return new Point2D(a._x + b._x, a._y + b._y);
		}

		public static Point2D operator-(Point2D a, Point2D b) {
			return new Point2D(a._x - b._x, a._y - b._y);
		}

		public static Point2D operator*(float s, Point2D a) {
			return new Point2D(s*a._x, s*a._y);
		}

		public static Point2D operator*(Point2D a, float s) {
			return new Point2D(s*a._x, s*a._y);
		}

		public static float SProduct(Point2D a, Point2D b) {
			return a._x*b._x + a._y*b._y;
		}

		/// <summary>
		/// Two nulls are equal and a single null is not; otherwise both coordinate differences must
		/// fall within MM.AbsGreaterDelta's tolerance.
		/// </summary>
		public static bool Equals(IPoint a, IPoint b) {
			if (a == null || b == null) {
				return a == b;
			}
			return !MM.AbsGreaterDelta(a.X - b.X) &&
				!MM.AbsGreaterDelta(a.Y - b.Y);
		}

		#endregion

		float _x;
		float _y;

		public Point2D() {}

		public Point2D(float x, float y) {
			Set(x,y);
		}

		public Point2D(IPoint p) {
			Set(p);
		}

		public float X {
			get { return _x; }
			set { _x = value; }
		}

		public float Y {
			get { return _y; }
			set { _y = value; }
		}

		public float Length {
			get { return (float)Math.Sqrt(_x*_x + _y*_y); }
		}

		public void Set(IPoint p) {
			_x = p.X; _y = p.Y;
		}

		public void Set(float x, float y) {
			_x = x; _y = y;
		}

		/// <summary>
		/// Scales the point to unit length, so (3, 4) with length 5 becomes (0.6, 0.8); a length
		/// that MM.GreaterEps does not accept leaves the point unchanged.
		/// </summary>
		public void Normalize() {
			float len = Length;
			if (MM.GreaterEps(len)) {
				_x /= len; _y /= len;
			}
		}

		#region converters and stuff

		public override string ToString() {
			return string.Format("[x=" + SM.Format(_x) + "; y=" + SM.Format(_y) + "]");
		}


		#endregion converters and stuff
	}
}
