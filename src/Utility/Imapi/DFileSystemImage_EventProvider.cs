namespace BelriMex.Utility.Imapi {
  using System;
  using System.Collections;
  using System.Runtime.InteropServices;
  using System.Runtime.InteropServices.ComTypes;
  using System.Threading;

  /// <summary>Provides access to the methods of the IConnectionPoint interface</summary>
  [ClassInterface(ClassInterfaceType.None)]
  internal sealed class DFileSystemImage_EventProvider :
    DFileSystemImage_Event, IDisposable
  {
    /// <summary>The managed COM interface connection point</summary>
    private IConnectionPoint m_connectionPoint;

    /// <summary>Container for sub-entry helper classes which handle the
    /// incoming event calls</summary>
    private Hashtable m_aEventSinkHelpers = new Hashtable();

    //
    // Constructor.
    //

    /// <summary>Constructor</summary>
    /// <param name="pointContainer">Instance of the connection point container</param>
    public DFileSystemImage_EventProvider(object pointContainer) {
      lock (this) {
        // Get the GUID of the events.
        Guid clsid2 = typeof(DFileSystemImageEvents).GUID;
         
        // pointContainer must implement IConnectionPointContainer. Otherwise the cast yields null
        // and the next call throws NullReferenceException.
        IConnectionPointContainer container = pointContainer as IConnectionPointContainer;

        // Find the event connection point container.
        container.FindConnectionPoint(ref clsid2, out m_connectionPoint);
      }
    }

    //
    // Event provider implementation.
    //

    /// <summary>Event</summary>
    public event DFileSystemImage_EventHandler Update {
      // Each subscription gets its own sink and its own Advise call. The handler is the table key,
      // so adding a handler equal to one already added makes Hashtable.Add throw.
      add {
        lock (this) {
          // Add a new connection.
          DFileSystemImage_SinkHelper addconnect =
            new DFileSystemImage_SinkHelper(value);

          // Register the event sink with the connection point.
          int nCookie;
          m_connectionPoint.Advise(addconnect, out nCookie);
          // The cookie is kept on the sink so that remove and Cleanup can pass it to Unadvise.
          addconnect.Cookie = nCookie;

          // Store the sink helper.
          m_aEventSinkHelpers.Add(addconnect.UpdateDelegate, addconnect);
        }
      }

      // Lookup uses delegate equality, so an equal delegate created anew still finds its sink. A
      // handler that was never added is ignored.
      remove {
        lock (this) {
          // Find the matching (the _SinkHelper which contains the 
          // same calback delegate) connection.
          DFileSystemImage_SinkHelper removeconnect =
            m_aEventSinkHelpers[value] as DFileSystemImage_SinkHelper;

          // Do we really have that connection.
          if (null != removeconnect) {
            // Remove the connection.
            m_connectionPoint.Unadvise(removeconnect.Cookie);

            // Remove the connection from the sink helper collection.
            m_aEventSinkHelpers.Remove(removeconnect.UpdateDelegate);
          }
        }
      }
    }

    //
    // Clean up
    //

    /// <summary>Releases the associated COM object</summary>
    ~DFileSystemImage_EventProvider() {
      Cleanup();
    }

    //
    // IDisposable Members implementation
    //

    public void Dispose() {
      Cleanup();
      GC.SuppressFinalize(this);
    }

    /// <summary>Releases the unmanaged resources. Clears all the sinkhelpers 
    /// and releases the interfaces</summary>
    private void Cleanup() {
      // Every sink is unadvised before the connection point is released, because Unadvise goes
      // through that connection point.
      lock (this) {
        try {
          // Go through all the sink helpers.
          foreach (DFileSystemImage_SinkHelper helper in m_aEventSinkHelpers.Values) {
            // Unregister the event sink from the connection point.
            m_connectionPoint.Unadvise(helper.Cookie);
          }

          // Clear the sink helpers.
          m_aEventSinkHelpers.Clear();
 
          // Release the connection point.
          Marshal.ReleaseComObject(m_connectionPoint);
        } 
        catch (SynchronizationLockException) {
          // A SynchronizationLockException ends cleanup quietly.
          return;
        }
      }
    }
  }
}
