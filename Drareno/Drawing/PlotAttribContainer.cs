/*
 * Keeps one process-wide SortedList of plot attributes keyed by integer id. Positive ids are
 * ordinary point attributes, and negative ids are bad-point attributes copied from a positive one.
 * The single instance is created lazily under a lock, and the default profile fills ids 1 to 9 and
 * their negatives. A point attribute below 10000 is also created on first lookup with a pen named
 * from its id, and the whole list can be exported to XML or replaced from XML through a Data
 * wrapper.
 */
namespace Drareno.Drawing
{
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using Drareno.Services.Drawing;
using Drareno.Services.Serial;
using Drareno.Xml;

public class PlotAttribContainer : ContainerBase, IPlotAttribService
{
        /// <summary>
        /// Wrapper so the list can pass through XmlFacade as one object.
        /// </summary>
        public class Data : IContainerData
        {
                public SortedList List;
                public Data(SortedList list)
                {
                        List = list;
                }
        }

        private static PlotAttribContainer _instance = null;
        public static IPlotAttribService Instance { get
        {
                lock(typeof(PlotAttribContainer))
                {
                        // The constructor stores itself in _instance, so the result of new is not
                        // needed here.
                        if(_instance == null) new PlotAttribContainer();
                        return _instance;
                }
        } }

        private PlotAttribContainer()
        {
                // Guarded so a second construction neither replaces the instance nor runs Init
                // again.
                if(_instance == null)
                {
                        _instance = this;
                        Init();
                }
        }

        public PlotAttrib this[int id]
        {
                get { return Get(id); }
        }

        protected override void CreateDefaultProfile()
        {
                _list.Clear();
                // Ids 1 to 9 get the pen named by the digit, mark 0 and no peak; then -1 to -9
                // each copy the attribute of the matching positive id.
                for(int i = 1; i < 10; i++) SetPointAttrib(i, i.ToString(), 0, false);
                for(int i = 1; i < 10; i++) SetBadPointAttrib(-i, i);
        }

        public override void ExportToXml(Stream stream)
        {
                Data data = new Data(_list);
                XmlFacade.Format(data, stream);
        }

        public override void ImportFromXml(Stream stream)
        {
                Data data = (Data) XmlFacade.Parse(stream);
                // The imported list replaces the current one entirely; nothing is merged.
                _list = data.List;
        }

        public PlotAttrib Get(int id)
        {
                // Id 0 goes to GetBadPointAttrib, which returns null for it.
                return (id > 0) ? GetPointAttrib(id) : GetBadPointAttrib(id);
        }

        public PlotAttrib GetPointAttrib(int id)
        {
                if(id > 0)
                {
                        if(_list.Contains(id) == false)
                        {
                                // Example: id 42, not yet stored, gets a new attribute with pen
                                // "P42", mark 0 and no peak, stored so later calls return the same
                                // object; id 10000 and above yields null.
                                if(id < 10000)
                                {
                                        Pen pen = PenContainer.Instance.Get("P" + id);
                                        PlotAttrib attrib = new PlotAttrib(pen, 0, false);
                                        _list.Add(id, attrib);
                                        return attrib;
                                }
                                else return null;
                        }
                        else return _list[id] as PlotAttrib;
                }
                return null;
        }

        public PlotAttrib GetBadPointAttrib(int id)
        {
                // The non-generic SortedList indexer returns null for a missing key, so an unset
                // negative id gives null.
                return (id < 0) ? _list[id] as PlotAttrib : null;
        }

        public bool SetPointAttrib(int id, string pen, int mark, bool peak)
        {
                return SetPointAttrib(id, PenContainer.Instance[pen], mark, peak);
        }

        public bool SetPointAttrib(int id, Pen pen, int mark, bool peak)
        {
                if(id > 0)
                {
                        // An existing attribute is updated in place, so anyone holding that object
                        // sees the new pen, mark and peak.
                        if(_list.Contains(id) == false)
                        {
                                 PlotAttrib attrib = new PlotAttrib(pen, mark, peak);
                                 _list.Add(id, attrib);
                        }
                        else
                        {
                                PlotAttrib attrib = _list[id] as PlotAttrib;
                                attrib.Pen = pen;
                                attrib.Id = mark;
                                attrib.Peak = peak;
                        }
                        return true;
                }
                return false;
        }

        public bool SetBadPointAttrib(int badid, int id)
        {
                if(badid < 0)
                {
                        // Example: SetBadPointAttrib(-3, 3) copies pen, mark and peak from id 3,
                        // creating id 3 first if it is absent; later changes to id 3 do not reach
                        // -3.
                        PlotAttrib pa = GetPointAttrib(id);
                        if(pa != null)
                        {
                                if(_list.Contains(badid) == false)
                                {
                                        _list[badid] = new PlotAttrib(pa.Pen, pa.Id, pa.Peak);
                                }
                                else
                                {
                                        PlotAttrib attrib = _list[badid] as PlotAttrib;
                                        attrib.Pen = pa.Pen;
                                        attrib.Id = pa.Id;
                                        attrib.Peak = pa.Peak;
                                }
                        }
                        return (pa != null);
                }
                return false;
        }
}
}
