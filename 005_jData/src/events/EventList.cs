/*
 * Holds one batch of events returned by an event wait: the session, an optional sequence number
 * and the events themselves.
 */
using System;
using System.Collections.Generic;

namespace jData.events
{
	/// <summary>
	/// Helper class that is used for receiving responses from event/wait.
	/// </summary>
	public class EventList
	{
		#region Getter & Setter properties
		public String session { get; set; }
		public Int32? sequenceNumber { get; set; }
		public List<TormeraAPIEventBase> events { get; set; }
        #endregion

        #region Constructor
        public EventList()
		{
			// The session starts as an empty string rather than null, the sequence number starts
			// null, and the events list starts empty.
			this.session = "";
			this.sequenceNumber = null;
			this.events = new List<TormeraAPIEventBase>();
		}
        #endregion
    }
}
