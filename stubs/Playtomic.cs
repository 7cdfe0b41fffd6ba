// Stand-in for the Playtomic analytics service: it keeps the metric names it is given, in order,
// and sends nothing.
using System.Collections.Generic;

namespace Playtomic
{
    public static class Log
    {
        public static readonly List<string> metrics = new List<string> ();
        public static void CustomMetric (string name) { metrics.Add (name); }
    }
}
