/*
 * Joins input files into one output: initialize with parameters, then start, poll whether it runs,
 * and stop, flagging cancellation.
 */
using System;

namespace MetaWebEx
{
	public abstract class IMediaJoiner : IClientAbstraction
	{
        public abstract Boolean Initialize(MediaJoinerParams param);
        public abstract Boolean IsRunning();
        public abstract Boolean Start();
        public abstract void Stop(Boolean wasCanceled);
	};
}
