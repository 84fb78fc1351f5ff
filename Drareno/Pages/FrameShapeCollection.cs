using System;
using System.Collections;
using System.Drawing;
using Drareno.Collections;
using Drareno.Drawing;
using Drareno.Services;

namespace Drareno.Pages
{
  /// <summary>
  /// Shape list of a frame. It also keeps the frames it contains in a name-sorted dictionary and
  /// sets their Parent.
  /// </summary>
  public class FrameShapeCollection : DShapeCollection
  {
    #region Fields
    private IFrame _parent;

    private SortedList _frames;
    #endregion

    #region Constructor, Destructor
    public FrameShapeCollection()
    {
      _parent = null;
      _frames = new SortedList( Drareno.Collections.CollectionBase.DefaultCapacity );
    }

    internal FrameShapeCollection( IFrame parent )
    {
      _parent = parent;
      _frames = new SortedList( Drareno.Collections.CollectionBase.DefaultCapacity );
    }
    #endregion

    #region Properties

    /// <summary>
    /// Returns the frame with the specified <c>name</c>.
    /// </summary>
    /// <param name="name">the name of the frame to look for.</param>
    public IFrame this[string name] 
    {
      get { return _frames[name] as IFrame; }
    }
    #endregion

    #region Internals
    // Adds a shape to the frame dictionary
    private void AddFrame( IFrame frame )
    {		
      if ( frame != null )
      {
        // The first time a frame is adopted, only its Parent is set here; the Parent setter adds
        // the frame to this collection again, and that nested call registers it by name in the
        // else branch.
        if ( frame.Parent != _parent )
          lock ( this )
          {
            frame.Parent = _parent; 
          }
        else
        {
          string name = frame.Name;
          int index = _frames.IndexOfValue( frame );
          // A frame may be registered under one name only. Stale keys left behind after a rename
          // are removed.
          while ( index >= 0 )
          {
            Logger.LogWarning( this, "AddToFrames", 
              "Frame '"+name+"' already contained as '"+_frames.GetKey(index).ToString()+"'");
            _frames.RemoveAt( index );
            index = _frames.IndexOfValue( frame );
          }
          		
          IFrame c = this[ name ];        
          // On a name clash the new frame is renamed to its DefaultName. If that name is also
          // taken, it stays out of the dictionary.
          if ( c != null )
          {
            Logger.LogWarning( this, "AddToFrames", 
              "Renaming Frame '"+name+"' to '"+frame.DefaultName+"'");

            name = frame.Name = frame.DefaultName;
          }
          
          if ( _frames[ name ] == null )
            lock ( this )
            {
              _frames.Add( name, frame );
            }  
        }
      }
    }

    // Removes a shape from the frame collection by its name
    private void RemoveFrame( IFrame frame )
    {
      if ( frame != null && _frames.Contains( frame.Name ) && _frames[ frame.Name ] == frame )
      {
        lock(this)
        {
          // The entry is removed by the frame's current name. After a rename that was not
          // re-registered, the entry would not be found.
          _frames.Remove( frame.Name );
          if ( frame.Parent != null )
            frame.Parent = null;
        }
      }
    }
    #endregion

    #region Implementation of DShapeCollection
    // add an element
    public override int Add(IShape child)
    {
      AddFrame( child as IFrame );
      return base.Add (child);
    }

    protected override void ClearList()
    {
      _frames.Clear();
      base.ClearList ();
    }

    public bool Contains( string name )
    {
      return _frames.Contains( name );
    }
    
    // insert a child at a specified position
    public override void Insert(int index, IShape child)
    {
      AddFrame( child as IFrame );
      base.Insert (index, child);
    }
    
    public override void Remove(IShape child)
    {
      RemoveFrame( child as IFrame );
      base.Remove (child);
    }

    public override void Draw(Graphics g, object context)
    {
      lock (this)
      {
        DrawContext dc = context as DrawContext;
        // Children get a context that falls back to this parent frame's alignment.
        if ( dc != null )
          context = new FrameDrawContext( dc, _parent );

        // Children are drawn from the last to the first.
        for ( int i=Count-1; i >= 0; i-- )
          this[i].Draw(g, context);
      }
    }
    #endregion
  }
}
