/*
 * A log4net filter that combines child filters. An event matches only if every child returns
 * Accept, and a match yields Accept or Deny depending on AcceptOnMatch.
 */
using System;
using System.Collections.Generic;
using log4net.Filter;
using log4net.Core;

namespace BelsaTra.Utils
{
	/// <summary>
	/// This filter represents an AND operation in the filter chain.
	/// </summary>
	public class AndFilter : FilterSkeleton
	{
		/// <summary>
		/// Decide if the logging event should be accepted.
		/// </summary>
		/// <param name="loggingEvent">the event being logged.</param>
		/// <returns>The <see cref="FilterDecision"/>.</returns>
		/// <exception cref="ArgumentNullException">Thrown if the parameter is null.</exception>
		public override FilterDecision Decide(LoggingEvent loggingEvent) 
		{
			if (loggingEvent == null) {
				throw new ArgumentNullException("loggingEvent");
			}
			
			// Children are asked in the order they were added, stopping at the first that does not
			// Accept, and that case becomes Neutral so later filters decide. With no children
			// every event counts as a match.
			foreach(IFilter filter in filters) 
			{
				if (filter.Decide(loggingEvent) != FilterDecision.Accept)
					return FilterDecision.Neutral;
			}

			// AcceptOnMatch defaults to false, so a match is denied unless the property is set.
			return  acceptOnMatch ? FilterDecision.Accept :FilterDecision.Deny;
		}
	
		/// <summary>
		/// Accepts IFilters that are used e.g. from config files
		/// </summary>
		public IFilter Filter
		{
			set 
			{
				filters.Add(value);
			}
		}
	
		/// <summary>
		/// Gets or sets whether to accept on match.
		/// </summary>
		public bool AcceptOnMatch
		{
			set { this.acceptOnMatch = value; }
			get { return this.acceptOnMatch; }
		}
	

		#region Private instance variables
		private bool acceptOnMatch;
        private readonly IList<IFilter> filters = new List<IFilter>();
		#endregion Private instance variables
	}
}
