/*
 * Connects .NET event handlers to a COM connection point by giving each subscribed handler its own
 * sink helper, which is advised on the connection point and keeps the cookie it gets back. The
 * connection point is looked up from the container on the first subscription and released when the
 * last helper is removed or when the provider is disposed. Every add, remove and dispose path
 * locks on the provider instance, so the helper list and the connection point are only changed
 * under that lock.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Collections;
using System.Runtime.InteropServices.ComTypes;

namespace WelriVan
{
	internal sealed partial class _DDormeZaEvents_EventProvider : WelriVan._DDormeZaEvents_Event, System.IDisposable
	{
        /// <summary>
        /// Set in the constructor; only Init reads it.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds one sink helper per subscription, in subscription order; it is null until Init
        /// runs and is set back to null when the last helper is removed.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// A null value tells the add methods that Init must run before advising.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

		private void Init()
		{
            // The connection point is chosen by the GUID of the _DDormeZaEvents interface, so the
            // container must expose that outgoing interface.
            Guid tempGuid = typeof(_DDormeZaEvents).GUID;
            m_ConnectionPointContainer.FindConnectionPoint(ref tempGuid, out m_ConnectionPoint);
			m_aEventSinkHelpers = new System.Collections.ArrayList();
		}

		public void add_WhoIsCompleted(WelriVan._DDormeZaEvents_WhoIsCompletedEventHandler handler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
					Init();
				_DDormeZaEvents_SinkHelper tmp = new _DDormeZaEvents_SinkHelper();
				// Advise runs before the helper is listed, so if it throws, the list is left
				// unchanged; the cookie written into the helper is what removal later passes to
				// Unadvise.
				m_ConnectionPoint.Advise(tmp, out tmp.m_dwCookie);
				tmp.m_WhoIsCompletedDelegate = handler;
				m_aEventSinkHelpers.Add(tmp);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		public void remove_WhoIsCompleted(WelriVan._DDormeZaEvents_WhoIsCompletedEventHandler handler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					// The count is read before removing. An iCount of 1 means this helper was the
					// only one, so the connection point is released. With two subscriptions,
					// removing one leaves the connection point open.
					int iCount = m_aEventSinkHelpers.Count;
					for (int i = 0; i < iCount; i++)
					{
						_DDormeZaEvents_SinkHelper tmp = (_DDormeZaEvents_SinkHelper) m_aEventSinkHelpers[i];
						if (tmp.m_WhoIsCompletedDelegate != null)
						{
							// Delegate equality compares target and method, so an equal delegate
							// from another subscription also matches; only the first match is
							// removed.
							if (tmp.m_WhoIsCompletedDelegate.Equals(handler))
							{
								m_aEventSinkHelpers.RemoveAt(i);
								m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
								if (iCount == 1)
								{
									System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
								}
								// Stopping at the first match also keeps the loop from indexing
								// past the shortened list.
								break;
							}
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		public void add_WhoIsQueryCompleted(WelriVan._DDormeZaEvents_WhoIsQueryCompletedEventHandler handler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
					Init();
				_DDormeZaEvents_SinkHelper tmp = new _DDormeZaEvents_SinkHelper();
				m_ConnectionPoint.Advise(tmp, out tmp.m_dwCookie);
				tmp.m_WhoIsQueryCompletedDelegate = handler;
				m_aEventSinkHelpers.Add(tmp);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		public void remove_WhoIsQueryCompleted(WelriVan._DDormeZaEvents_WhoIsQueryCompletedEventHandler handler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int iCount = m_aEventSinkHelpers.Count;
					for (int i = 0; i < iCount; i++)
					{
						// Helpers made for the other event have a null delegate here and are
						// skipped.
						_DDormeZaEvents_SinkHelper tmp = (_DDormeZaEvents_SinkHelper) m_aEventSinkHelpers[i];
						if (tmp.m_WhoIsQueryCompletedDelegate != null)
						{
							if (tmp.m_WhoIsQueryCompletedDelegate.Equals(handler))
							{
								m_aEventSinkHelpers.RemoveAt(i);
								m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
								if (iCount == 1)
								{
									System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
								}
								break;
							}
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

        public _DDormeZaEvents_EventProvider(object connectionPointContainer)
		{
            // The cast throws if the object is not a connection point container; no COM calls
            // happen until the first handler is added.
            m_ConnectionPointContainer = (IConnectionPointContainer)connectionPointContainer;
		}

		/// <summary>
		/// Explicit interface events route += and -= to the matching add and remove methods.
		/// </summary>
		event WelriVan._DDormeZaEvents_WhoIsCompletedEventHandler WelriVan._DDormeZaEvents_Event.WhoIsCompleted
		{
			add { add_WhoIsCompleted(value); }
			remove { remove_WhoIsCompleted(value); }
		}

		event WelriVan._DDormeZaEvents_WhoIsQueryCompletedEventHandler WelriVan._DDormeZaEvents_Event.WhoIsQueryCompleted
		{
			add { add_WhoIsQueryCompleted(value); }
			remove { remove_WhoIsQueryCompleted(value); }
		}

		// Called by Dispose: unadvises every sink helper still listed and releases the connection
		// point. Nothing it throws leaves Dispose.
		public void Finalize()
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				// It is null when no handler was ever added or the last one was removed, which
				// leaves nothing to unadvise.
				if (m_ConnectionPoint != null)
				{
					foreach (_DDormeZaEvents_SinkHelper tmp in m_aEventSinkHelpers)
						m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
					System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
				}
			}
			catch (System.Exception)
			{
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		public void Dispose()
		{
			Finalize();
			System.GC.SuppressFinalize(this);
		}
	}
}
