/*
 * Caches point and bad-point attributes fetched from the shared container in a local SortedList
 * keyed by id, and can list the cached ids.
 */
using System.Collections;
using System.Text;

namespace Drareno.Drawing
{
        public class PlotAttribProxy
        {
                private SortedList _buffer = new SortedList();

                public PlotAttribProxy()
                {
                }

                /// <summary>
                /// Exposes the live buffer, so changes made through it affect later lookups.
                /// </summary>
                public IDictionary Elements { get { return _buffer; } }

                /// <summary>
                /// A null lookup result is stored as null and fails the same check next time, so
                /// such ids are requested from the container again on every call.
                /// </summary>
                public PlotAttrib GetPointAttrib(int id)
                {
                        PlotAttrib attrib = _buffer[id] as PlotAttrib;
                        if(attrib == null)
                        {
                                attrib = PlotAttribContainer.Instance.GetPointAttrib(id);
                                _buffer[id] = attrib;
                        }
                        return attrib;
                }

                /// <summary>
                /// Shares the buffer with GetPointAttrib; bad-point ids are negative, so the two
                /// kinds of entry do not collide.
                /// </summary>
                public PlotAttrib GetBadPointAttrib(int id)
                {
                        PlotAttrib attrib = _buffer[id] as PlotAttrib;
                        if(attrib == null)
                        {
                                attrib = PlotAttribContainer.Instance.GetBadPointAttrib(id);
                                _buffer[id] = attrib;
                        }
                        return attrib;
                }

                public override string ToString()
                {
                        StringBuilder builder = new StringBuilder();
                        builder.Append("{ ");
                        bool first = true;
                        // Keys come out in ascending order, for example "{ -2, 1, 3 }".
                        foreach(int i in _buffer.Keys)
                        {
                                if(first == false) builder.Append(", ");
                                builder.Append(i);
                                first = false;
                        }
                        builder.Append(" }");
                        return builder.ToString();
                }
        }
}
