/*
 * Defines a closed, serializable set of three search options, each pairing an integer level with a
 * display name. Parse maps text case-insensitively to one of the shared instances, or to null.
 * Equals and GetHashCode use only the level. As a result, a deserialized copy still equals the
 * matching static member even though it is a different object.
 */
using System;

namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Exceptions
{
    [Serializable]
	public sealed class SpcfSubStringFilterSearchOption 
    {
        /// <summary>
        /// The level and name arguments are compile-time constants. These initializers therefore
        /// see their values even though the constants are declared further down.
        /// </summary>
        public static readonly SpcfSubStringFilterSearchOption OuterMost = 
                                    new SpcfSubStringFilterSearchOption(OuterMostInt, OuterMostString);
        public static readonly SpcfSubStringFilterSearchOption InnerMost = 
                                    new SpcfSubStringFilterSearchOption(InnerMostInt, InnerMostString);
        public static readonly SpcfSubStringFilterSearchOption All = 
                                    new SpcfSubStringFilterSearchOption(AllInt, AllString);

        private const long serialVersionUID = -875270736333602334L;
        private const int Hash1 = 14;
        private const int Hash2 = 34;

        private const int OuterMostInt = 1000;
        private const int InnerMostInt = 2000;
        private const int AllInt = 3000;

        private const string OuterMostString = "OuterMost";
        private const string InnerMostString = "InnerMost";
        private const string AllString = "All";

        private int mLevel;
        private string mMsg;

        public static SpcfSubStringFilterSearchOption Parse(string source)
        {
            if (source == null)
            {
                return null;
            }

            // ToLowerInvariant makes the match independent of culture, so "OUTERMOST" and
            // "outerMost" both yield OuterMost. Spaces are not trimmed, so " all" still returns
            // null.
            string toCheck = source.ToLowerInvariant();

            if (toCheck.Equals("outermost"))
            {
                return OuterMost;
            }

            if (toCheck.Equals("innermost"))
            {
                return InnerMost;
            }

            if (toCheck.Equals("all"))
            {
                return All;
            }

            // Unrecognized text returns null rather than throwing, so callers must check the
            // result for null.
            return null;
        }

        private SpcfSubStringFilterSearchOption(int level, string msg) 
        { 
            mLevel = level;
            mMsg = msg;
        }

        public override bool Equals(object obj)
        {
            if (obj is SpcfSubStringFilterSearchOption)
            {
                SpcfSubStringFilterSearchOption other = (SpcfSubStringFilterSearchOption)(obj);
                // Only mLevel is compared. Two options with the same level count as equal
                // regardless of mMsg.
                if (other.mLevel == mLevel)
                {
                    return true;
                }
            }

	        return false;
        }

        public override int GetHashCode()
        {
            int result = Hash1;
            // The hash for a level L is 34*(34*14+L)+L. For OuterMost, 34*(476+1000)+1000 = 51184.
            // Because it depends only on the level, it stays consistent with Equals.
            result = Hash2 * result + mLevel;
            result = Hash2 * result + mLevel;
            
            return result;
        }


        /// <summary>
        /// Returns the display name, such as "InnerMost". Parse accepts this same text back.
        /// </summary>
        public override string ToString()
        {
            return mMsg;
        }
	
	}
}
