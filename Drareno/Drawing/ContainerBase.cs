/*
 * Holds named drawing resources in a sorted, string-keyed list that subclasses fill, and loads or
 * saves that list as an XML profile. Construction creates the list and hooks the registry shutdown
 * event; a subclass then calls Init, which either restores the profile or builds defaults through
 * CreateDefaultProfile. On shutdown a persistent container writes its profile back. Every
 * container shares one static lock, reached through LockGdi/UnlockGdi, Lock/Unlock or SyncRoot.
 */
namespace Drareno.Drawing
{
  using System;
  using System.Collections;
  using System.Text;
  using System.IO;
  using System.Threading;
    
  using Drareno.Services;
  using Drareno.Services.Drawing;
  using Drareno.Services.Persistence;
  using Drareno.Services.Serial;

  using Drareno.Collections;

  public abstract class ContainerBase 
    : IEnvService, IService, IXmlSerializable, ISynchronizable, IEnumerable
  {
    /// <summary>
    /// Static, so every container instance locks this same object.
    /// </summary>
    private readonly static object _syncRoot   = new object();

    public static object GdiSyncRoot
    {
      get { return _syncRoot; }
    }

    private readonly static string _emptyKey = "empty";
            

    /// <summary>
    /// A sentinel for lookups that found nothing: its key is "empty" and its value is null.
    /// </summary>
    private readonly static DictionaryEntry _emptyEntry = new DictionaryEntry(_emptyKey, null);

    public static DictionaryEntry EmptyEntry
    {
      get { return _emptyEntry; }
    }
            
    /// <summary>
    /// Each LockGdi call must be paired with an UnlockGdi on the same thread, or Monitor.Exit
    /// throws.
    /// </summary>
    public static void LockGdi() 
    {
      Monitor.Enter(_syncRoot);
    }      
	
    public static void UnlockGdi() 
    {
      Monitor.Exit(_syncRoot);
    }      
	

    public static bool StringNotEmpty(string n)
    {
      return (n != null) && (n.Length > 0);
    }


    /// <summary>
    /// Matches on key text only, so any real entry keyed exactly "empty" also counts as empty.
    /// </summary>
    public static bool IsEmptyEntry(DictionaryEntry entry)
    {
      return (string) entry.Key == _emptyKey;
    }


    /// <summary>
    /// Only single-digit keys qualify: "7" is an index, "12" and "" are not; a null key throws.
    /// </summary>
    public static bool IsIndex(string n)
    {
      return ((n.Length == 1) && (char.IsDigit(n[0])));
    }


	  /// <summary>
	  /// Static, so it is resolved once by RestoreDefaultProfile and then shared by all containers.
	  /// </summary>
	  private static IFileServiceFactory _factory = null;
      
    protected SortedList _list;
    private IFileService _fileService;


    public ContainerBase()
    {
      RegistryEvents.Shutdown += new EventHandler(OnShutdown);

      _list = new SortedList();            
    }


    void OnShutdown(object sender, EventArgs e)
    {
      // Unsubscribes first, so the profile is stored at most once per instance.
      RegistryEvents.Shutdown -= new EventHandler(OnShutdown);

      if (IsPersistent)
      {
        StoreDefaultProfile();
      }
    }


    public object SyncRoot
    {
      get { return GdiSyncRoot; }
    }


    protected virtual bool IsPersistent
    {
      // Defaults to false, so unless a subclass overrides this, Init only builds defaults and
      // nothing is read or written.
      get { return false; }
    }

    private string DefaultProfile
    {
      // The file name comes from the runtime type, e.g. a BrushContainer uses
      // "BrushContainer.xml".
      get { return this.GetType().Name + ".xml"; }
    }
        
    
    protected void Init()
    {
      if (IsPersistent)
      {
        if (! RestoreDefaultProfile())
        {
          CreateDefaultProfile();
          // Writes the freshly built defaults so that the next start can restore them.
          StoreDefaultProfile();
        }
      }
      else
      {
        CreateDefaultProfile();
      }
    }


    protected bool RestoreDefaultProfile()
    {
      try
      {
        if (_factory == null)
        {
          IServiceRegistry registry = ServiceRegistry.GetInstance();
          _factory  = registry.GetService(typeof(IFileServiceFactory)) as IFileServiceFactory;
        }
        if (_factory != null)
        {
          if (_fileService == null)
          {
            _fileService = _factory.CreateUserFileService(this);
          }
          if (_fileService.FileExists(DefaultProfile))
          {
            using (Stream input = _fileService.GetInputStream(DefaultProfile))
            {
              ImportFromXml(input);
              // True is returned only after the import has finished; any exception lands in the
              // catch block and yields false.
              return true;
            }
          }
          else
          {
            Logger.LogWarning(this, "RestoreDefaultProfile", "Failed to restore profile: File not found");
          }
        }
        else
        {
          Logger.LogWarning(this, "RestoreDefaultProfile", "Failed to restore profile: FileServiceFactory not created");
        }
      }
      catch (Exception ex)
      {
        Logger.LogError(this, "RestoreDefaultProfile", "Failed to restore profile", ex);
      }
      return false;
    }

    protected void StoreDefaultProfile()
    {
      try
      {
        // Depends on _factory having been set by an earlier RestoreDefaultProfile call; this
        // method never resolves the factory itself.
        if (_factory != null)
        {
          if (_fileService == null)
          {
            _fileService = _factory.CreateUserFileService(this);
          }
          using (Stream output = _fileService.GetOutputStream(DefaultProfile))
          {
            ExportToXml(output);
          }
        }
        else
        {
          Logger.LogWarning(this, "StoreDefaultProfile", "Failed to store profile: FileServiceFactory not created");
        }
      }
      catch (Exception ex)
      {
        Logger.LogError(this, "StoreDefaultProfile", "Failed to store profile", ex);
      }
    }
            

    protected abstract void CreateDefaultProfile();

    public void ExportToXml(string file)
    {
      // FileMode.Create replaces any existing file.
      using (Stream output = new FileStream(file, FileMode.Create))
      {
        ExportToXml(output);
      }
    }
    
    public abstract void ExportToXml(Stream stream);
    
    public void ImportFromXml(string file)
    {
      // FileMode.Open throws if the file does not exist.
      using (Stream input = new FileStream(file, FileMode.Open))
      {
        ImportFromXml(input);
      }
    }
    
    public abstract void ImportFromXml(Stream stream);

    public void Lock() 
    {
      LockGdi();
    }      
	
    public void Unlock() 
    {
      UnlockGdi();
    }      

    public IEnumerator GetEnumerator()
    {
      return new SortedListEnumerator(_list.GetEnumerator());
    }      
	
    public string GetKey(Object val)
    {
      // Returns the key of the first value that compares equal, or null when none does.
      int idx = _list.IndexOfValue(val);
      return ((idx >= 0) ? _list.GetKey(idx) : null) as string;
    }

    public virtual Object GetValue(Object key)
    {
      // SortedList returns null for a missing key and throws for a null key.
      return _list[key];
    }

    public IEnumerable GetKeyList()
    {
      return _list.GetKeyList();
    }  
    

    public IEnumerable GetValueList()
    {
      return _list.GetValueList();
    }  
    

    public override string ToString()
    {
      return ToString(' ');
    }

    /// <summary>
    /// Keys are emitted in sorted order, e.g. keys Black and Hill with sep ' ' give "(Black,
    /// Hill)".
    /// </summary>
    public virtual string ToString(char sep)
    {
      StringBuilder buf = new StringBuilder();

      buf.Append("(");
      bool first = true;
      foreach (object key in GetKeyList())
      {
        if (! first)
        {
          buf.Append(",");
          buf.Append(sep);
        }
        first = false;
        buf.Append(key.ToString());
      }
      buf.Append(")");

      return buf.ToString();
    }
              
  }
}
