/*
 * A log4net filter that denies events from loggers whose names start with LoggerToMatch and whose
 * level is at or below Level. It returns Neutral otherwise, so later filters in the chain decide.
 */
using System;
using log4net.Core;
using log4net.Filter;

namespace BelsaTra.Utils
{
	/// <summary>
	/// A filter excluding events from a logger and lower level.
	/// </summary>
	public class ExcludeFilter : FilterSkeleton
	{
		#region Public Constructors and Properties

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ExcludeFilter(){}
        

        /// <summary>
        /// The logger to exclude by this filter
        /// </summary>
        public string LoggerToMatch
        {
            get { return m_loggerToMatch; }
            set { m_loggerToMatch = value; }
        }

        /// <summary>
        /// The level to filter for.
        /// </summary>
        public Level Level
        {
            get { return m_level; }
            set { m_level = value; }
        }

	#endregion

		#region Implementation of FilterSkeleton

		/// <see cref="FilterSkeleton.Decide"/>
		/// <exception cref="ArgumentNullException"><paramref name="loggingEvent" /> is null.</exception>
		public override FilterDecision Decide(LoggingEvent loggingEvent) 
		{
			if (loggingEvent == null) {
				throw new ArgumentNullException("loggingEvent");
			}

            // Matching is a plain string prefix, so "Auto" matches "AutoLoad". A null or empty
            // LoggerToMatch leaves every event Neutral.
            if (m_loggerToMatch != null && m_loggerToMatch.Length > 0 && loggingEvent.LoggerName.StartsWith(m_loggerToMatch))
            {
                if (m_level == null)
                {
                    return FilterDecision.Deny;
                }
                else
                {
                    if (loggingEvent.Level <= m_level)
                    {
                        return FilterDecision.Deny;
                    }
                }
            }

            return FilterDecision.Neutral;
		}
		#endregion
        
        #region Private members
        // ReSharper disable once InconsistentNaming
        private string m_loggerToMatch;
        // ReSharper disable once InconsistentNaming
        private Level m_level;
        #endregion Private members
	}
}
