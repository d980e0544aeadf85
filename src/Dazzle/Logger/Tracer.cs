namespace Dazzle.Logger
{
    /// <summary>
    /// The client's trace categories. Each writes through System.Diagnostics.Trace, tagged with
    /// its category name.
    /// </summary>
    public static class Tracer
    {
        public static readonly TraceCategory DServices = new TraceCategory("DServices");
        public static readonly TraceCategory GACS = new TraceCategory("GACS");
        public static readonly TraceCategory Misc = new TraceCategory("Misc");
    }

    /// <summary>
    /// One trace category. The AOLog calls write always-on lines, which are kept whatever the
    /// trace level.
    /// </summary>
    public class TraceCategory
    {
        private const string AlwaysOnTag = " AOT";

        public TraceCategory(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public void Trace(string message)
        {
            System.Diagnostics.Trace.WriteLine(message, Name);
        }

        public void Error(string message)
        {
            System.Diagnostics.Trace.WriteLine("ERROR: " + message, Name);
        }

        public void AOLogUserActivityInfo(string message)
        {
            System.Diagnostics.Trace.WriteLine(message, Name + AlwaysOnTag);
        }

        public void AOLogUserActivityError(string message)
        {
            System.Diagnostics.Trace.WriteLine("ERROR: " + message, Name + AlwaysOnTag);
        }

        public void AOLogCriticalError(string format, params object[] args)
        {
            System.Diagnostics.Trace.WriteLine("CRITICAL: " + string.Format(format, args), Name + AlwaysOnTag);
        }
    }
}
