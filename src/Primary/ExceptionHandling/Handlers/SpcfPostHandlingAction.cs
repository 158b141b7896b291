using System;
using Intuit.Jalrato.Foundations.Portability;

namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Handlers{
	/// <summary>
	/// The SpcfPostHandlingAction class is used to create an encoded instance that determines
	/// how an exception should be handled after the handleException method call is executed on an opened
	/// code instance that is a Managed or SpcfException. After the set of actions are performed on
	/// a handleException call for all registered handlers, this encoding instance is then tested to specify
	/// the action of what should happen next to the exception. The options are to throw an RTE, swallow the
	/// RTE, or simply not recommend any action at all.
	/// </summary>
	public class SpcfPostHandlingAction {
		//The potential action instances.
		public static readonly SpcfPostHandlingAction Suppress = new SpcfPostHandlingAction(1);
		/// <summary>
		/// Identity comparison is used throughout, so only these shared instances are meaningful.
		/// </summary>
		public static readonly SpcfPostHandlingAction ThrowNewException = new SpcfPostHandlingAction(2);
		public static readonly SpcfPostHandlingAction NotifySwallow = new SpcfPostHandlingAction(3);
		public static readonly SpcfPostHandlingAction NotifyRethrow = new SpcfPostHandlingAction(4);
		public static readonly SpcfPostHandlingAction NoRecommendation = new SpcfPostHandlingAction(5);

		private int mId;
		
		//constructor for internal use only
        private SpcfPostHandlingAction(int id) {
            Id = id;
		}
        
		/// <summary>
		/// Returns the numeric id, not the name.
		/// </summary>
		override public String ToString() {
			return mId.ToString();
		}

	    /// <summary>
	    /// Case-insensitive; null or an unknown name returns null.
	    /// </summary>
	    public static SpcfPostHandlingAction Parse(string source){
		    if (source == null){
                return null;
            }
            string toCheck = source.ToLowerInvariant();
            if (toCheck.Equals("notifyrethrow")){
                return NotifyRethrow;
            } else if (toCheck.Equals("suppress")) {
                return Suppress;
            } else if (toCheck.Equals("thrownewexception")){
                return ThrowNewException;
            } else if (toCheck.Equals("notifyswallow")) {
                return NotifySwallow;
            } else if (toCheck.Equals("norecommendation")) {
                return NoRecommendation;
		    }
            return null;
		}
    
        /// <summary>
        /// Order of precedence: Suppress, NotifySwallow, ThrowNewException, NotifyRethrow,
        /// NoRecommendation. For example NotifyRethrow with NotifySwallow yields NotifySwallow.
        /// Swallowing beats throwing regardless of argument order.
        /// </summary>
        public static SpcfPostHandlingAction DeterminePriorityPrecedence(SpcfPostHandlingAction proposedAction, SpcfPostHandlingAction currentAction){
            if (proposedAction == Suppress || currentAction == Suppress){
                return Suppress;
            }
            else if (proposedAction == NotifySwallow || currentAction == NotifySwallow){
                return NotifySwallow;
            }
            else if (proposedAction == ThrowNewException || currentAction == ThrowNewException){
                return ThrowNewException;
            }
            else if (proposedAction == NotifyRethrow || currentAction == NotifyRethrow){
                return NotifyRethrow;
            }
            else {
                return NoRecommendation;
            }
        }
        
		public virtual int Id{
			get{ return mId; }
			set { mId = value; }
		}
    }
}
