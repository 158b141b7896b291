/*
 * Matches an exception when its message contains a configured substring. SearchIn decides which
 * messages are tested: the outermost exception, the innermost one, or every exception along the
 * InnerException chain. DoIsMatch picks the exceptions to test and hands each one to IsMatching,
 * which does the comparison and can ignore case. Until MessageSubstring is set the filter matches
 * nothing; its setter rejects null, so the field is null only before the first set.
 */
using System;
using Intuit.Jalrato.Foundations.Portability;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Exceptions;

namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Filters{
    /// <summary>
    /// This filter class determines a match using the Exception's message field.
    /// </summary>
    public class SpcfMessageSubstringFilter : SpcfExceptionFilter {
        private string mMessageSubstring;
        private SpcfSubStringFilterSearchOption mSearchIn = SpcfSubStringFilterSearchOption.OuterMost;
        /// <summary>
        /// By default the comparison is case-sensitive and only the outermost exception is
        /// searched.
        /// </summary>
        private bool mCaseSensitive = true;

        protected SpcfMessageSubstringFilter(){}

        public static SpcfMessageSubstringFilter CreateInstance() {
            return new SpcfMessageSubstringFilter();
        }

        /// <summary>
        /// Overrides SpcfExceptionFilter
        /// </summary>
        /// <param name="ex">The exception to be tested</param>
        /// <returns>true if the message substring is found</returns>
        /// <exception cref="SpcfNullReferenceException" />
        protected override bool DoIsMatch(Exception ex) {
            SpcfParamValidator.CheckIsNotNull(ex, "ex");
            // A filter whose substring was never set reports no match without looking at any
            // message.
            if (mMessageSubstring == null) {
                return false;
            }

            Exception currentExceptionInStack = null;

            if ( SearchIn.Equals(SpcfSubStringFilterSearchOption.OuterMost) ) {
                currentExceptionInStack = ex;
                return IsMatching(currentExceptionInStack);
            } else if ( SearchIn.Equals(SpcfSubStringFilterSearchOption.InnerMost)) {
                currentExceptionInStack = ex;
                // Follows InnerException links down to the deepest exception; if A wraps B and B
                // wraps C, only C's message is tested.
                while (currentExceptionInStack.InnerException != null) {
                    currentExceptionInStack = currentExceptionInStack.InnerException;
                }
                return IsMatching(currentExceptionInStack);
            } else if ( SearchIn.Equals(SpcfSubStringFilterSearchOption.All)) {
                    currentExceptionInStack = ex;
                    // Tests the outer exception first and then each inner one in turn, stopping at
                    // the first match; the loop ends when InnerException is null.
                    while (currentExceptionInStack != null) {
                        if ( IsMatching(currentExceptionInStack) ) {
                            return true;
                        }
                        currentExceptionInStack = currentExceptionInStack.InnerException;
                    }
            }
            // Also reached when SearchIn holds none of the three checked options.
            return false;
        }

        private bool IsMatching(Exception ex) {
            String exceptionMessage = ex.Message;
            // A null or empty message matches only an empty substring, since a non-empty substring
            // cannot occur in it.
            if (exceptionMessage == null || exceptionMessage.Length == 0) {
                if (mMessageSubstring == "") {
                    return true;
                }
                return false;
            }
            else {
                string filteredMessage = mMessageSubstring;
                // Both strings are lowercased, so "Timeout" matches "TIMEOUT" when CaseSensitive
                // is false; ToLower uses the current culture.
                if (!mCaseSensitive) {
                    exceptionMessage = exceptionMessage.ToLower();
                    filteredMessage = filteredMessage.ToLower();
                }
                // String IndexOf finds an empty substring at index 0, so an empty MessageSubstring
                // matches every non-empty message.
                return exceptionMessage.IndexOf(filteredMessage) != -1;
            }
        }

        /// <summary>
        /// The substring to search for in the exception message
        /// </summary>
        /// <exception cref="SpcfNullReferenceException" />
        public virtual string MessageSubstring {
            get { return mMessageSubstring; }
            set {
                SpcfParamValidator.CheckIsNotNull(value, "val");
                mMessageSubstring = value;
            }
        }

        /// <summary>
        /// Which exceptions of the stack are searched
        /// </summary>
        /// <exception cref="SpcfNullReferenceException" />
        public virtual SpcfSubStringFilterSearchOption SearchIn {
            get { return mSearchIn; }
            set {
                SpcfParamValidator.CheckIsNotNull(value, "val");
                mSearchIn = value;
            }
        }

        /// <summary>
        /// Whether the search is case sensitive
        /// </summary>
        public virtual bool CaseSensitive {
            get { return mCaseSensitive; }
            set { mCaseSensitive = value; }
        }
    }
}
