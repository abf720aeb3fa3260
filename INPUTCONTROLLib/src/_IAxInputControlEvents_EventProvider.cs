/*
 * Connects .NET delegates to a COM object's outgoing events OnFocus2 and OnBlur2. The constructor
 * stores the container, and the first add call runs Init to find the connection point. Each add
 * registers a new sink helper through Advise and keeps it, with its cookie and delegate, in one
 * list shared by both events. Each remove unadvises the first helper holding an equal delegate and
 * releases the connection point once the last helper is gone.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
namespace INPUTCONTROLLib
{
internal sealed class _IAxInputControlEvents_EventProvider : _IAxInputControlEvents_Event, System.IDisposable
{
  /// <summary>
  /// Set only by the constructor. Init needs it to locate the connection point.
  /// </summary>
  private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
  /// <summary>
  /// Holds one sink helper per add call, for both events. It is null until Init runs, and null
  /// again after the last helper is removed.
  /// </summary>
  private System.Collections.ArrayList m_aEventSinkHelpers;
  private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
  /// <summary>
  /// Asks the container for the connection point whose interface GUID is built below, then starts
  /// an empty helper list.
  /// </summary>
  private void Init()
  {
    System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP = null;
    System.Guid g = new System.Guid(new byte[]
    {
      57,
      70,
      121,
      223,
      79,
      1,
      214,
      73,
      144,
      86,
      106,
      183,
      103,
      145,
      72,
      252
    });
    this.m_ConnectionPointContainer.FindConnectionPoint(ref g, out pCP);
    this.m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)pCP;
    this.m_aEventSinkHelpers = new System.Collections.ArrayList();
  }
  public void add_OnFocus2(_IAxInputControlEvents_OnFocus2EventHandler value)
  {
    lock (this)
    {
      if (this.m_ConnectionPoint == null)
      {
        this.Init();
      }
      _IAxInputControlEvents_SinkHelper sinkHelper = new _IAxInputControlEvents_SinkHelper();
      int dwCookie;
      // Each add gets its own COM connection. The returned cookie is the only handle for
      // disconnecting it later.
      this.m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
      sinkHelper.m_dwCookie = dwCookie;
      sinkHelper.m_OnFocus2Delegate = value;
      this.m_aEventSinkHelpers.Add(sinkHelper);
    }
  }
  public void remove_OnFocus2(_IAxInputControlEvents_OnFocus2EventHandler value)
  {
    lock (this)
    {
      if (this.m_aEventSinkHelpers != null)
      {
        // Read before removal, so it counts the helpers of both events. A value of 1 means the
        // matched helper was the last one.
        int count = this.m_aEventSinkHelpers.Count;
        int i = 0;
        if (0 < count)
        {
          while (true)
          {
            _IAxInputControlEvents_SinkHelper sinkHelper = (_IAxInputControlEvents_SinkHelper)this.m_aEventSinkHelpers[i];
            if (sinkHelper.m_OnFocus2Delegate != null && sinkHelper.m_OnFocus2Delegate.Equals(value))
            {
              this.m_aEventSinkHelpers.RemoveAt(i);
              this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
              // With one OnFocus2 helper and one OnBlur2 helper, count is 2 here, so the
              // connection point stays open for the other.
              if (count > 1)
                break;
              // The last helper is gone, so both fields are nulled and the next add calls Init
              // again.
              System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
              this.m_ConnectionPoint = null;
              this.m_aEventSinkHelpers = null;
              break;
            }
            if (++i >= count)
              break;
          }
        }
      }
    }
  }
  public void add_OnBlur2(_IAxInputControlEvents_OnBlur2EventHandler value)
  {
    lock (this)
    {
      if (this.m_ConnectionPoint == null)
      {
        this.Init();
      }
      _IAxInputControlEvents_SinkHelper sinkHelper = new _IAxInputControlEvents_SinkHelper();
      int dwCookie;
      this.m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
      sinkHelper.m_dwCookie = dwCookie;
      sinkHelper.m_OnBlur2Delegate = value;
      this.m_aEventSinkHelpers.Add(sinkHelper);
    }
  }
  /// <summary>
  /// Works like remove_OnFocus2, but matches on the OnBlur2 delegate.
  /// </summary>
  public void remove_OnBlur2(_IAxInputControlEvents_OnBlur2EventHandler value)
  {
    lock (this)
    {
      if (this.m_aEventSinkHelpers != null)
      {
        int count = this.m_aEventSinkHelpers.Count;
        int i = 0;
        if (0 < count)
        {
          while (true)
          {
            _IAxInputControlEvents_SinkHelper sinkHelper = (_IAxInputControlEvents_SinkHelper)this.m_aEventSinkHelpers[i];
            if (sinkHelper.m_OnBlur2Delegate != null && sinkHelper.m_OnBlur2Delegate.Equals(value))
            {
              this.m_aEventSinkHelpers.RemoveAt(i);
              this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
              if (count > 1)
                break;
              System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
              this.m_ConnectionPoint = null;
              this.m_aEventSinkHelpers = null;
              break;
            }
            if (++i >= count)
              break;
          }
        }
      }
    }
  }
  // C# cannot let plain add_/remove_ methods implement an interface event, so these forward to them.
  event _IAxInputControlEvents_OnFocus2EventHandler _IAxInputControlEvents_Event.OnFocus2 { add { this.add_OnFocus2(value); } remove { this.remove_OnFocus2(value); } }
  event _IAxInputControlEvents_OnBlur2EventHandler _IAxInputControlEvents_Event.OnBlur2 { add { this.add_OnBlur2(value); } remove { this.remove_OnBlur2(value); } }
  public _IAxInputControlEvents_EventProvider(object container)
  {
    // Throws InvalidCastException if the container lacks IConnectionPointContainer.
    this.m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;
  }
	public void Dispose()
	{
		// Invokes Finalize through reflection, then tells the garbage collector not to call it.
		this.GetType().GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
		System.GC.SuppressFinalize(this);
	}
}
}
