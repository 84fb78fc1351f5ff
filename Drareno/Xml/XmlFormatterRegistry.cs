using System;
using System.Collections;
using System.Xml;
using System.Reflection;
using System.IO;
using Drareno.Services;
using Drareno.Services.Xml;
using Drareno.Logging;

namespace Drareno.Xml
{
	/// <summary>
    /// Manages Instances of Formatters in the System.
    /// Singleton Pattern.
    /// </summary>
    public class XmlFormatterRegistry : IXmlFormatterRegistry
    {
        /// <summary>
        /// Created as soon as the type is first used; formatters from assemblies arrive only
        /// through Init or the Add methods.
        /// </summary>
        static private XmlFormatterRegistry _instance = new XmlFormatterRegistry();
		private static bool _initialized=false;
		private ArrayList _formatters;

		/// <summary>
		/// The default and only instance of this type 
		/// at the moment.
		/// </summary>
		public static IXmlFormatterRegistry Instance { get { return _instance; } }
		#region Initialization
		/// <summary>
		/// Initializes the default Registry object with all possible formatters available:
		/// first, those local to Drareno.Xml.
		/// then, those noted in XmlFormatters.xml,
		/// or, if that file is missing, those found in the directory of this assembly.
		/// </summary>
		/// <param name="rootDir">The directory from which the XML Service is running.</param>
		public static void Init(string rootDir)
		{
			// The flag is set before any work, so if loading fails partway a later call does not
			// retry.
			if(_initialized)return;//only initialize once.
			_initialized = true;
			ArrayList assemblies; //the names of all the Assemblies we'll be using
			//first things first - we need to load our local knowledge, since it can't be overridden.
			Assembly localAss = typeof(XmlFormatterRegistry).Assembly;
			// Local formatters go in first; both lookups return the first match in list order, so
			// these win ties.
			AddFromAssembly(localAss);
			//second, we can try to load the initialization file - if it exists.
			string configFile = rootDir + @"\"+"Drareno"+@"\"+"Xml"+@"\"+"XmlFormatters.xml";
			if(File.Exists(configFile))
			{
				// The file must parse to an ArrayList of assembly name strings, or the cast
				// throws.
				assemblies = (ArrayList)(XmlFacade.Parse(configFile));
			}
			else//last, we go the long route and attempt to auto-negotiate our file locations and order.
			{
				assemblies = AutoSetup();
			}
			//add the known assemblies
			if(assemblies != null)
			{
				foreach(string name in assemblies)
				{
					// A name that cannot be loaded throws out of Init, leaving the registry partly
					// filled.
					Assembly b = Assembly.Load(name);
					// Skipped because the local assembly is already registered and AddFromAssembly
					// does not filter duplicates.
					if(b.FullName != localAss.FullName)
						AddFromAssembly(b);
				}
			}
		}
		
		/// <summary>
		/// Returns full names of assemblies beside this one that hold a concrete formatter with a
		/// public parameterless constructor, each listed after the candidates it references.
		/// </summary>
		private static ArrayList AutoSetup()
		{
			string dir = Path.GetDirectoryName(typeof(XmlFormatterRegistry).Assembly.Location);
			ArrayList entries = new ArrayList();
			ArrayList good = new ArrayList();//the good, existing files in the correct order.
			//get the appropriate assemblies
			foreach(string ext in new string[] { "*.dll", "*.exe" })
			{
				string [] fnames = Directory.GetFiles(dir,ext);
				foreach(string f in fnames)
				{
					// Any file that fails to load or to list its types is skipped.
					try
					{
						Assembly ass = Assembly.LoadFrom(f);
						//we need to be able to look through the Assembly to determine if it
						//has any IXmlFormatters, and then add it to the list.
						Type[] types = ass.GetTypes();//they're all in one assembly...
						foreach(Type type in types)
						{
							// Also filters out interfaces, including IXmlFormatter itself.
							if(type.IsAbstract)continue;//in case anyone tags it as a subclass...??
							if(typeof(IXmlFormatter).IsAssignableFrom(type))
							{
								ConstructorInfo c = type.GetConstructor(System.Type.EmptyTypes);
								//verify the constructor
								if(c != null && c.IsPublic)
								{
									entries.Add(new Entry(ass));
									// One usable formatter is enough; each assembly gets a single
									// Entry.
									break; //no need to parse it further; we know something about it.
								}
							}
						}
					}
					catch(Exception )//Don't really care...it wasn't the right file to be reading, probably.
					{}
				}
			}
			//get the dependencies and identifier numbers of all the assemblies of interest.
			foreach(Entry entry in entries)
			{
				Assembly ass = entry.Assembly;
				string log = "Found Assembly '"+ass.GetName().Name+"' -- Dependencies: ";
				AssemblyName[] names = ass.GetReferencedAssemblies();
				//track the dependencies for each assembly we found.
				foreach(AssemblyName name in names)
				{
					// Only references to other candidates count, so outside references never block
					// resolution.
					foreach(Entry se in entries)
					{
						if(se.Assembly.FullName == name.FullName)
						{
							entry.AddDependency(name.FullName);
							break;
						}
					}
				}
			}
			//after this, the assemblies (which have all been loaded by us to obtain this information)
			//have their names stored in a format-specific order.
			//===========================================================================
			//resolve dependencies
			bool resolving = true;
			// Repeats until a pass moves nothing; assemblies that reference each other in a cycle
			// never resolve and are left out of the result.
			while(resolving)
			{
				resolving = false;
				//We MUST move BACKWARDS through the entries because there could
				//be a situation where:
				//X-> [B,C]
				//B->[A,C]
				//fwd:
				//A,B,X : 	resolved(A)=[B,C], move B, move C
				//B,X: 		resolved(B)=[C], move C
				//X:		resolved(C)=[],  move X, attempt to access X & subtract X more than once.
				for(int i=(entries.Count)-1;i>=0;i--)
				{//W _must_ cast to type Entry because IE is considered "read only...??"
					Entry se = (Entry)(entries[i]);
					Assembly ass = se.Assembly;
					if(se.Resolved)
					{
						//move them to the "good" list.
						good.Add(ass.FullName);
						// Removing index i leaves the still-unvisited lower indices unchanged.
						entries.RemoveAt(i);
						//remove all dependencies on this.
						foreach(Entry e in entries)
						{
							e.RemoveDependency(ass.FullName);
						}
						resolving = true;
					}
				}
			}
			return good;
		}
		#endregion
		/// <summary>
		/// C# forbids a static and an instance method with one signature, so these statics forward
		/// to the explicitly implemented interface members.
		/// </summary>
		public static IXmlFormatter Lookup(System.Type t) { return Instance.Lookup(t); }
        public static IXmlFormatter Lookup(String n) { return Instance.Lookup(n); }

		public static void Add(IXmlFormatter f) { Instance.Add(f); }
		public static void Remove(IXmlFormatter f) { Instance.Remove(f); }
		public static void AddFromAssembly(Assembly ass) { Instance.AddFromAssembly(ass); }
		public static void RemoveFromAssembly(Assembly ass) { Instance.RemoveFromAssembly(ass); }
        /// <summary>
        /// ctor -> instantiate internals
        /// </summary>
        private XmlFormatterRegistry()
        {
            _formatters = new ArrayList();
        }
		#region Entry Class
		/// <summary>
		/// This Class is used to internally track the dependencies of Assemblies.
		/// </summary>
		public class Entry
		{
			public Assembly Assembly;
			ArrayList dependencies;

			public Entry(Assembly ass)
			{
				Assembly=ass;
				dependencies = new ArrayList();
			}

			/// <summary>
			/// True once every dependency has been removed.
			/// </summary>
			public bool Resolved	{	get { return dependencies.Count<1 ; } }

			public void AddDependency(string name)	{ dependencies.Add(name); }
			/// <summary>
			/// Removes one occurrence; returning right after Remove keeps the foreach from
			/// continuing over a changed list.
			/// </summary>
			public void RemoveDependency(string ass)
			{
				foreach(string s in dependencies)
				{
					if(ass == s)
					{
						dependencies.Remove(s);
						return;
					}
				}
			}
		}
		#endregion
        #region IXmlFormatterRegistry
        IXmlFormatter IXmlFormatterRegistry.Lookup(Type t)
        {//lookup by type
            // Every registry member locks the instance, so reads and writes of _formatters do not
            // interleave.
            lock (this)
            {
                Type t2;
                // For class types this walks from t up its base types, so the nearest exact
                // FormatType wins; object itself is not tested in this pass.
                for (Type cur = t; cur != typeof(Object); cur = cur.BaseType)
                {
                    foreach (IXmlFormatter o in _formatters)
                    {
                        t2 = o.FormatType;
                        if (t2 == cur)
                            return o;
                    }
                }
                //second pass - top-down.
                foreach (IXmlFormatter o in _formatters)
                {
                    t2 = o.FormatType;
                    // Falls back to the first registered formatter whose type t can be assigned
                    // to, such as an interface or object.
                    if (t2.IsAssignableFrom(t))
                        return o;
                }
                return null;
            }
        }

        IXmlFormatter IXmlFormatterRegistry.Lookup(String n)
        {//lookup by name
            lock (this)
            {
                String n2;
                foreach (IXmlFormatter o in _formatters)
                {
                    n2 = o.FormatName;
                    // Exact, case-sensitive comparison; the first registered formatter with that
                    // name wins.
                    if (n2 == n)
                        return o;
                }
                return null;
            }
        }

        void IXmlFormatterRegistry.Add(IXmlFormatter f)
        {
            lock (this)
            {
                // Contains uses Equals, so an instance already present is not added twice.
                if (!_formatters.Contains(f))
                {
                    _formatters.Add(f);
                }
            }
        }

        void IXmlFormatterRegistry.Remove(IXmlFormatter f)
        {
            lock (this)
            {
                if (_formatters.Contains(f))
                {
                    _formatters.Remove(f);
                }
            }
        }

        void IXmlFormatterRegistry.AddFromAssembly(Assembly ass)
        {
            lock (this)
            {
                // GetTypes can throw if some types fail to load; that propagates to the caller.
                Type[] types = ass.GetTypes();
                foreach (Type t in types)
                {
                    if (t.IsAbstract)
                        continue;//in case anyone tags it as a subclass...??
                    if (typeof(IXmlFormatter).IsAssignableFrom(t))
                    {
                        // GetConstructor with EmptyTypes finds only a public parameterless
                        // constructor.
                        ConstructorInfo c = t.GetConstructor(System.Type.EmptyTypes);
                        if (c != null)//verify the constructor
                        {
                            IXmlFormatter f = (IXmlFormatter)c.Invoke(Type.EmptyTypes);
                            // No duplicate check here: calling twice for one assembly registers a
                            // second instance per type.
                            _formatters.Add(f);
                        }
                    }
                }
            }
        }

        void IXmlFormatterRegistry.RemoveFromAssembly(Assembly ass)
        {
            lock (this)
            {
                Type[] types = ass.GetTypes();
                foreach (Type t in types)
                {
                    if (t.IsAbstract)
                        continue;//in case anyone tags it as a subclass...??
                    if (typeof(IXmlFormatter).IsAssignableFrom(t))
                    {
                        ConstructorInfo c = t.GetConstructor(System.Type.EmptyTypes);
                        if (c != null)
                        {
                            for (int i = 0; i < _formatters.Count; i++)
                            {
                                IXmlFormatter o = (IXmlFormatter)_formatters[i];
                                // Matches the exact runtime type and removes only its first
                                // instance per call.
                                if (o.GetType() == t)
                                {
                                    _formatters.RemoveAt(i);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
