/*
 * Defines a closed set of error codes, each of which is a shared static instance carrying an
 * integer id passed to SpcfIdentifierEnum. The ids run from 1 to 21 with no gaps or repeats.
 * Because the constructor is private, no other values can be created outside this class.
 */
using Intuit.Jalrato.Foundations.Portability;

namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Exceptions
{
    public class SpcfExceptionHandlingErrorEnum : SpcfIdentifierEnum
    {
        /// <summary>
        /// Ids are assigned by hand in declaration order. A new code should take the next free id,
        /// which is 22, so that each number stays tied to exactly one member.
        /// </summary>
        public static readonly SpcfExceptionHandlingErrorEnum ReplaceFailed = new SpcfExceptionHandlingErrorEnum(1);
        public static readonly SpcfExceptionHandlingErrorEnum WrapFailed = new SpcfExceptionHandlingErrorEnum(2);
        public static readonly SpcfExceptionHandlingErrorEnum FailedToFindType = new SpcfExceptionHandlingErrorEnum(3);
        public static readonly SpcfExceptionHandlingErrorEnum FailedToFindProperty = new SpcfExceptionHandlingErrorEnum(4);
        public static readonly SpcfExceptionHandlingErrorEnum FailedToFindMethod = new SpcfExceptionHandlingErrorEnum(5);
        public static readonly SpcfExceptionHandlingErrorEnum FailedToCallMethod = new SpcfExceptionHandlingErrorEnum(6);
        public static readonly SpcfExceptionHandlingErrorEnum FailedToCallProperty = new SpcfExceptionHandlingErrorEnum(7);
        /// <summary>
        /// SpcfFailedToConvertValueException reports this code through its
        /// SpcfExceptionHandlingError override.
        /// </summary>
        public static readonly SpcfExceptionHandlingErrorEnum FailedToConvertValue = new SpcfExceptionHandlingErrorEnum(8);
        public static readonly SpcfExceptionHandlingErrorEnum FailedToLoadClassFromAssembly = new SpcfExceptionHandlingErrorEnum(9);
        public static readonly SpcfExceptionHandlingErrorEnum UnexpectedType = new SpcfExceptionHandlingErrorEnum(10);
        public static readonly SpcfExceptionHandlingErrorEnum LogFailed = new SpcfExceptionHandlingErrorEnum (11);
        public static readonly SpcfExceptionHandlingErrorEnum PolicyNotFound = new SpcfExceptionHandlingErrorEnum (12);
        public static readonly SpcfExceptionHandlingErrorEnum NotMappedToPolicy = new SpcfExceptionHandlingErrorEnum (13);
        public static readonly SpcfExceptionHandlingErrorEnum DuplicatePolicyMapping = new SpcfExceptionHandlingErrorEnum (14);
        public static readonly SpcfExceptionHandlingErrorEnum InternalException = new SpcfExceptionHandlingErrorEnum (15);
        public static readonly SpcfExceptionHandlingErrorEnum EnvelopeException = new SpcfExceptionHandlingErrorEnum (16);
        public static readonly SpcfExceptionHandlingErrorEnum FailedToFindAttribute = new SpcfExceptionHandlingErrorEnum (17);
        public static readonly SpcfExceptionHandlingErrorEnum FailedToFindMember = new SpcfExceptionHandlingErrorEnum (18);
        public static readonly SpcfExceptionHandlingErrorEnum FailedToDeserializeMember = new SpcfExceptionHandlingErrorEnum (19);
        public static readonly SpcfExceptionHandlingErrorEnum FailedToFindElement = new SpcfExceptionHandlingErrorEnum (20);
        public static readonly SpcfExceptionHandlingErrorEnum FailedToProcessElement = new SpcfExceptionHandlingErrorEnum(21);

        /// <summary>
        /// The private constructor keeps the set closed, so callers can only use the static members
        /// above.
        /// </summary>
        private SpcfExceptionHandlingErrorEnum(int id) : base(id)
        {}
    }
}
