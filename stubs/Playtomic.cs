// Stand-in for the Playtomic analytics service: nothing is sent.
namespace Playtomic
{
    public static class Log
    {
        public static void CustomMetric (string name) { }
    }
}
