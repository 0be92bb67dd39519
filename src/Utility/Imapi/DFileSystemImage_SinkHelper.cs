namespace BelriMex.Utility.Imapi {
  using System;
  using System.Runtime.InteropServices;
  using System.Runtime.InteropServices.ComTypes;

  /// <summary>Implementation of DFileSystemImageEvents</summary>
  [ClassInterface(ClassInterfaceType.None)]
  [TypeLibType(TypeLibTypeFlags.FHidden)]
  public sealed class DFileSystemImage_SinkHelper : DFileSystemImageEvents {
    /// <summary>The cookie returned when calling the IConnectionPoint.Advise() method</summary>
    private int m_dwCookie;
 
    /// <summary>The event handler (delegate) for the sink</summary>
    private DFileSystemImage_EventHandler m_UpdateDelegate;

    /// <summary>Constructor</summary>
    /// <param name="eventHandler">Event handling delegate</param>
    public DFileSystemImage_SinkHelper(DFileSystemImage_EventHandler eventHandler) {
      // The constructor rejects a null delegate, so a newly built sink always has a callback for
      // Update to call.
      if (null == eventHandler) {
        throw new ArgumentNullException("Delegate (callback function) cannot be null");
      }

      // Stays zero until DFileSystemImage_EventProvider stores the cookie returned by Advise.
      m_dwCookie = 0;
      m_UpdateDelegate = eventHandler;
    }

    /// <summary>Implementation of DFileSystemImageEvents.Update()</summary>
    public void Update(object sender, string currentFile, int copiedSectors, int totalSectors) {
      // delegate the call to the registered callback
      m_UpdateDelegate(sender, currentFile, copiedSectors, totalSectors);
    }

    //
    // Public properties
    //
 
    /// <summary>Gets or sets the cookie returned when calling the IConnectionPoint.Advise() method</summary>
    public int Cookie {
      // The provider's remove and Cleanup pass this value to Unadvise.
      get { return m_dwCookie; }
      set { m_dwCookie = value; }
    }

    /// <summary>Gets or sets the event handler (delegate) for the sink</summary>
    public DFileSystemImage_EventHandler UpdateDelegate {
      // The provider keys its table by this delegate and deletes the entry by its current value,
      // so it should stay unchanged while the sink is registered.
      get { return m_UpdateDelegate; }
      set { m_UpdateDelegate = value; }
    }
  }
}
