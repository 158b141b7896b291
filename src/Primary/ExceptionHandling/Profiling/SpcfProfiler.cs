/*
 * Forwards each reported exception to the registered profiling observers. Adding an observer
 * already in the list does nothing, and removal drops the first entry equal to the given one.
 */
using System;
using Intuit.Jalrato.Foundations.Portability;
using Intuit.Jalrato.Foundations.Portability.Collections;


namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Profiling {

	public class SpcfProfiler {
		internal SpcfArrayList<ISpcfProfilingObserver> mObservers = SpcfFactory.Instance.CreateArrayList<ISpcfProfilingObserver>();


		public SpcfProfiler() {

		}


		public virtual void AddObserver(ISpcfProfilingObserver observer) {

			if (!mObservers.Contains(observer)) {
				mObservers.Add(observer);
			}

		}


		public virtual void RemoveObserver(ISpcfProfilingObserver toFind) {

			ISpcfIterator<ISpcfProfilingObserver> itr = mObservers.Iterator;
			while (itr.HasNext()) {
				ISpcfProfilingObserver curr = itr.Next();
				if (curr.Equals(toFind)) {
					mObservers.Remove(curr);
					return;
				}

			}

		}



		public virtual void ExceptionOccurred(Exception ex) {
			ISpcfIterator<ISpcfProfilingObserver> itr = mObservers.Iterator;
			while (itr.HasNext()) {
				try {
					ISpcfProfilingObserver curr = itr.Next();
					curr.ObserveInternalException(ex);
				}
				catch (Exception exHandle) {	//Shouldn't swallow exceptions, but we don't want to bypass out observers
					// The failure is written to the system error output with a service prefix, so
					// the remaining observers still receive the exception.
					String msg = "SpcfExceptionHandling: " + exHandle.ToString();
					SpcfSystem.SystemWriteError(msg);
				}

			}

		}


	}

}
