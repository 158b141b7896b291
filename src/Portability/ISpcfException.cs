namespace Intuit.Jalrato.Foundations.Portability
{
    /// <summary>
    /// An exception that carries the ids and the priority the exception handling filters match on.
    /// </summary>
    public interface ISpcfException
    {
        int ArchitectureId { get; }
        int ErrorId { get; }
        int ModuleId { get; }
        string OperationalId { get; }
        SpcfPriority Priority { get; }
        string StackTraceInfo { get; }
    }
}
