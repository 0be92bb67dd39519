namespace BelriMex.Utility.Imapi {
  using System;
  using System.Collections;
  using System.Runtime.InteropServices;
  using System.Runtime.InteropServices.ComTypes;
  using System.Threading;

  /// <summary>Provides access to the methods of the IConnectionPoint interface</summary>
  [ClassInterface(ClassInterfaceType.None)]
  internal sealed class DWriteEngine2_EventProvider :
    DWriteEngine2_Event, IDisposable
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
    public DWriteEngine2_EventProvider(object pointContainer) {
      lock (this) {
        // Get the GUID of the events.
        Guid clsid2 = typeof(DWriteEngine2Events).GUID;
         
        // pointContainer must implement IConnectionPointContainer. If it does not, the cast gives
        // null and FindConnectionPoint throws NullReferenceException.
        IConnectionPointContainer container = pointContainer as IConnectionPointContainer;

        // Find the event connection point container.
        container.FindConnectionPoint(ref clsid2, out m_connectionPoint);
      }
    }

    //
    // Event provider implementation.
    //

    /// <summary>Event</summary>
    public event DWriteEngine2_EventHandler Update {
      // Every handler added gets a separate sink and Advise call. The table is keyed by the
      // handler, so adding an equal handler twice makes Hashtable.Add throw.
      add {
        lock (this) {
          // Add a new connection.
          DWriteEngine2_SinkHelper addconnect =
            new DWriteEngine2_SinkHelper(value);

          // Register the event sink with the connection point.
          int nCookie;
          m_connectionPoint.Advise(addconnect, out nCookie);
          // The cookie is stored on the sink so remove and Cleanup can hand it back to Unadvise.
          addconnect.Cookie = nCookie;

          // Store the sink helper.
          m_aEventSinkHelpers.Add(addconnect.UpdateDelegate, addconnect);
        }
      }

      // Delegates compare by target and method, so an equal delegate finds its sink. Handlers that
      // were never added are skipped.
      remove {
        lock (this) {
          // Find the matching (the _SinkHelper which contains the 
          // same calback delegate) connection.
          DWriteEngine2_SinkHelper removeconnect =
            m_aEventSinkHelpers[value] as DWriteEngine2_SinkHelper;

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
    ~DWriteEngine2_EventProvider() {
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
      // All sinks are unadvised first, since that needs the connection point that is released
      // last.
      lock (this) {
        try {
          // Go through all the sink helpers.
          foreach (DWriteEngine2_SinkHelper helper in m_aEventSinkHelpers.Values) {
            // Unregister the event sink from the connection point.
            m_connectionPoint.Unadvise(helper.Cookie);
          }

          // Clear the sink helpers.
          m_aEventSinkHelpers.Clear();
 
          // Release the connection point.
          Marshal.ReleaseComObject(m_connectionPoint);
        } 
        catch (SynchronizationLockException) {
          // A SynchronizationLockException stops cleanup without being rethrown.
          return;
        }
      }
    }
  }
}
