namespace Dazzle.Logger
{
    public static class Log
    {
        /// <summary>
        /// Traces the message on the category, then writes it as an always-on line that begins
        /// with the supportability prefix and the given tag.
        /// </summary>
        public static void LogInfoWithAOT(TraceCategory category, string supportabilityTag, string message)
        {
            category.Trace(message);
            category.AOLogUserActivityInfo($"{Config.SupportabilityPrefix}{supportabilityTag} {message}");
        }
    }
}
