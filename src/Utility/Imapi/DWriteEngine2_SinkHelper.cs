namespace BelriMex.Utility.Imapi {
  using System;
  using System.Runtime.InteropServices;
  using System.Runtime.InteropServices.ComTypes;

  /// <summary>Implementation of DWriteEngine2Events</summary>
  [ClassInterface(ClassInterfaceType.None)]
  [TypeLibType(TypeLibTypeFlags.FHidden)]
  public sealed class DWriteEngine2_SinkHelper : DWriteEngine2Events {
    /// <summary>The cookie returned when calling the IConnectionPoint.Advise() method</summary>
    private int m_dwCookie;

    /// <summary>The event handler (delegate) for the sink</summary>
    private DWriteEngine2_EventHandler m_UpdateDelegate;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="eventHandler">Event handling delegate</param>
    public DWriteEngine2_SinkHelper(DWriteEngine2_EventHandler eventHandler) {
      // A null delegate is refused here, so a newly built sink always has a callback for Update.
      if (null == eventHandler) {
        throw new ArgumentNullException("Delegate (callback function) cannot be null");
      }

      // Zero until DWriteEngine2_EventProvider stores the cookie returned by Advise.
      m_dwCookie = 0;
      m_UpdateDelegate = eventHandler;
    }

    /// <summary>Implementation of DWriteEngine2Events.Update()</summary>
    public void Update(object sender, object progress) {
      // delegate the call to the registered callback
      m_UpdateDelegate(sender, progress);
    }

    //
    // Public properties
    //
 
    /// <summary>Gets or sets the cookie returned when calling the IConnectionPoint.Advise() method</summary>
    public int Cookie {
      // The provider passes this value to Unadvise.
      get { return m_dwCookie; }
      set { m_dwCookie = value; }
    }

    /// <summary>Gets or sets the event handler (delegate) for the sink</summary>
    public DWriteEngine2_EventHandler UpdateDelegate {
      // The provider uses this delegate as its table key and removes the entry by it, so it should
      // not change while the sink is registered.
      get { return m_UpdateDelegate; }
      set { m_UpdateDelegate = value; }
    }
  }
}
