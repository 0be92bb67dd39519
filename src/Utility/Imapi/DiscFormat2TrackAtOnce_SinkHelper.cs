namespace BelriMex.Utility.Imapi {
  using System;
  using System.Runtime.InteropServices;
  using System.Runtime.InteropServices.ComTypes;

  /// <summary>Implementation of DDiscFormat2TrackAtOnceEvents</summary>
  [ClassInterface(ClassInterfaceType.None)]
  [TypeLibType(TypeLibTypeFlags.FHidden)]
  public sealed class DiscFormat2TrackAtOnce_SinkHelper : DDiscFormat2TrackAtOnceEvents {
    /// <summary>The cookie returned when calling the IConnectionPoint.Advise() method</summary>
    private int m_dwCookie;

    /// <summary>The event handler (delegate) for the sink</summary>
    private DiscFormat2TrackAtOnce_EventHandler m_UpdateDelegate;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="eventHandler">Event handling delegate</param>
    public DiscFormat2TrackAtOnce_SinkHelper(DiscFormat2TrackAtOnce_EventHandler eventHandler) {
      // The constructor rejects a null delegate, so a newly built sink always has a callback for
      // Update to call.
      if (null == eventHandler) {
        throw new ArgumentNullException("Delegate (callback function) cannot be null");
      }

      // Stays zero until the cookie returned by Advise is stored through the Cookie property.
      m_dwCookie = 0;
      m_UpdateDelegate = eventHandler;
    }

    /// <summary>Implementation of DDiscFormat2TrackAtOnceEvents.Update()</summary>
    public void Update(object sender, object progress) {
      // delegate the call to the registered callback
      m_UpdateDelegate(sender, progress);
    }

    //
    // Public properties
    //
 
    /// <summary>Gets or sets the cookie returned when calling the IConnectionPoint.Advise() method</summary>
    public int Cookie {
      // Unadvise needs this exact value to detach the sink.
      get { return m_dwCookie; }
      set { m_dwCookie = value; }
    }

    /// <summary>Gets or sets the event handler (delegate) for the sink</summary>
    public DiscFormat2TrackAtOnce_EventHandler UpdateDelegate {
      // Update calls whatever delegate is stored here at the moment the event arrives.
      get { return m_UpdateDelegate; }
      set { m_UpdateDelegate = value; }
    }
  }
}
