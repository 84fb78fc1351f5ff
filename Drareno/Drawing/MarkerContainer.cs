/*
 * Keeps one shared table of marker shapes keyed by integer id, held in a SortedList inherited from
 * ContainerBase. Both Set overloads store a fresh DMarkerShape, and the indexer returns a new
 * copy, so callers and stored markers never see each other's later changes. The whole table is
 * written to and read from XML through the Data wrapper. MarkerProxy keeps just an id and looks
 * its marker up in this singleton on first use.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.IO;

using Drareno.Collections;
using Drareno.Drawing.Design;
using Drareno.Services;
using Drareno.Services.Drawing;
using Drareno.Services.Serial;
using Drareno.Util;
using Drareno.Xml;

namespace Drareno.Drawing {
	/// <summary>
	/// Provider of handles to predefined markers. Inherits from ContainerBase, and implements IMarkerService.
	/// </summary>
	public class MarkerContainer :ContainerBase, IMarkerService {

		private static MarkerContainer _instance = null;
		public static IMarkerService Instance { get {
			// The private constructor stores itself in _instance, so the new object need not be
			// assigned here. The lock keeps two threads from both constructing one.
			lock(typeof(MarkerContainer)) {
				if (_instance == null) new MarkerContainer();
				return _instance;
			}
		} }
		public static void DrawMarker(Graphics g, DrawContext dc, IMarker m, float x, float y, float phi) {
			if (m!=null) {
				m.X = x; m.Y = y;
				// The extra angle applies only for this draw and is subtracted afterwards. A
				// stored Phi of 180 drawn with phi 90 renders at 270 and returns to 180, while X
				// and Y stay at the new position.
				m.Phi += phi;
				m.Draw(g, dc);
				m.Phi -= phi;
			}
		}

		private MarkerContainer() : base() {
			if (_instance == null) {
				_instance = this;
				base.Init();
			}
		}

		// IMarkerService interface implementation; the getter hands out a copy
		public IMarker this[int id] {
			get {
				DMarkerShape s = _list[id] as DMarkerShape;
				// An unknown id gives null. A found marker is copied, so changing the result never
				// alters the stored entry.
				if (s != null) s = new DMarkerShape(s);
				return s;
			}
			set { Set(id, value); }
		}
		public IMarker Empty { get { return this[0]; } }
		public IMarker Default { get { return this[1]; } }

		protected override void CreateDefaultProfile() {
			IPenService ps = PenContainer.Instance;
			Pen normal = ps.Default;
			Pen empty = ps.Empty;
			Set(0, MarkerId.Point, 5f, 0f,empty, null);
			Set(1, MarkerId.Rect,  5f, 0f, normal, null);

			Set(10, MarkerId.RTriang, 5f, 0f, normal,null);
			Set(16, MarkerId.TrArrow,10f, 0f, normal, normal.Brush);
			Set(17, MarkerId.TrArrow,10f, 180f, normal, normal.Brush);
		}

		public override void ExportToXml(Stream stream) {
			Data d = new Data(); d.List = _list;
			XmlFacade.Format(d,stream);
		}
		public override void ImportFromXml(Stream stream) {
			Data d = (Data)XmlFacade.Parse(stream);
			// Replaces the whole table with the parsed one and drops the current entries. A stream
			// holding anything other than Data makes the cast throw.
			_list = d.List;
		}		

		public void Set(int id, MarkerId mark, float size, float phi, Pen pen, Brush brush) {
			Set(id,mark,size,phi,pen,brush,false);
		}
		public void Set(int id, MarkerId mark, float size, float phi, Pen pen, Brush brush, bool fill) {
			DMarkerShape s = new DMarkerShape(0f,0f,size,size, phi);
			s.Pen = pen;
			s.Brush = brush;
			s.MarkerId = mark;
			s.Filled = fill;
			// SortedList.Add throws on an existing key, so any previous entry for the id is
			// removed first.
			if (_list.Contains(id)) _list.Remove(id);
			_list.Add(id,s);
		}
		public void Set(int id, IMarker mark) {
			DMarkerShape s = new DMarkerShape(mark.X, mark.Y, mark.Width, mark.Height, mark.Phi);
			s.Pen = mark.Pen;
			s.Brush = mark.Brush;
			s.MarkerId = mark.MarkerId;
			s.Filled = mark.Filled;
			if (_list.Contains(id)) _list.Remove(id);
			_list.Add(id,s);
		}

		public override string ToString() { return "[MarkerContainer] "+base.ToString();}

		#region nested data support class: Data
		public class Data : IContainerData {
			public SortedList List;
		} // END class Data
		// data object for XML serialization of single markers
		public class MarkerData : IContainerData {
			public MarkerId MarkerId;
			public float X, Y, Width, Height, Phi;
			public Brush Brush;
			public Pen Pen;

			public MarkerData() {}
			public MarkerData(IMarker m) {
				MarkerId = m.MarkerId;
				X = m.X;
				Y = m.Y;
				Width = m.Width;
				Height = m.Height;
				Phi = m.Phi;
				Brush = m.Brush;
				Pen = m.Pen;
			}
			public IMarker ToMarker() { 
				IMarker m = new DMarkerShape(X, Y, Width, Height, Phi, MarkerId);
				m.Brush  = Brush;
				m.Pen = Pen;
				return m;				
			}
			internal static SortedList ConvertTo(SortedList list) {
				SortedList dataList = new SortedList(list.Count);
				int j;
				IMarker m;
				foreach (DictionaryEntry de in list) {
					j = (int)(de.Key);
					m = de.Value as IMarker;
					Logger.LogDebug(null, "ConvertTo", de.Key+": ' "+de.Value+"'");
					dataList.Add(j, new MarkerData(m));
				}
				return dataList;
			}
			internal static SortedList ConvertFrom(SortedList list) {
				SortedList markerList = new SortedList(list.Count);
				int j;
				MarkerData d;
				foreach (DictionaryEntry de in list) {
					j = (int)(de.Key);
					d = de.Value as MarkerData;
					Logger.LogDebug(null, "ConvertFrom", de.Key+": ' "+de.Value+"'");
					markerList.Add(j, d.ToMarker());
				}
				return markerList;
			}
		} // END class MarkerData
		#endregion

	} // END class MarkerContainer


    public struct MarkerProxy {
		private int _id;
		private IMarker _marker;
    
		public MarkerProxy(int id) { _id = id; _marker = null; }
		public int Id {
			get { return _id; }
			set {
                // Changing the id drops the cached marker, so the next Marker read resolves the
                // new id. Setting the same id keeps the cache.
                if (_id != value) {
                    _id = value;
                    _marker = null;
                }    
			}
		}
		public IMarker Marker {get {
			// Id 0 never resolves and stays null. Because this is a struct, the cache lives only
			// in the variable or field the getter runs on, so reading through a returned copy does
			// not fill the original.
			if (_id!=0 && _marker==null) _marker = MarkerContainer.Instance[_id];
			return _marker;
		}}
		internal void SetMarker(IMarker m) {
			_marker = m;
		}
		public override string ToString() { return "id="+_id+", resolved="+(_marker!=null); }
    }
}
