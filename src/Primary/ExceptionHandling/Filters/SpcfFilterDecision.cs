/*
 * Defines three shared decision values, Reject, Neutral and Accept, each with an id and a display
 * name. Parse turns text into one of them, ignoring case, and returns null for any other text.
 */
using System;
using Intuit.Jalrato.Foundations.Portability;

namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Filters{
	/// <summary>
	/// The SpcfFilterDecision is an encoding class that determines the state of a match by the SpcfExceptionFilter.
	/// </summary>
    public class SpcfFilterDecision {
        public static readonly SpcfFilterDecision Reject = new SpcfFilterDecision(1, "Reject");
        public static readonly SpcfFilterDecision Neutral = new SpcfFilterDecision(2, "Neutral");
        public static readonly SpcfFilterDecision Accept = new SpcfFilterDecision(3, "Accept");

        private int mId;
        private string mName;

        /// <summary>
        /// The constructor is public, so other instances can be made, but Parse only ever returns
        /// the three shared ones.
        /// </summary>
        public SpcfFilterDecision(int id, string name) {
            Id = id;
            Name = name;
        }

        public static SpcfFilterDecision Parse(String val) {
			// Lowercasing with the invariant culture lets "ACCEPT" and "Accept" both map to
			// Accept; a null val throws here because ToLowerInvariant is called on it.
			String toCheck = val.ToLowerInvariant();
            if ( toCheck.Equals("accept")){
                return Accept;
            } else if ( toCheck.Equals("reject")){
                return Reject;
            } else if ( toCheck.Equals("neutral")){
                return Neutral;
            }
            return null;
        }

        override public String ToString() {
            return mName;
        }

        public virtual int Id{
            get { return mId; }
            set {mId = value; }
        }

        public virtual string Name{
            get { return mName; }
            set {mName = value; }
        }
    }
}
