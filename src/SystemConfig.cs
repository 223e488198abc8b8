namespace TelneRio
{
    /// <summary>
    /// Settings shared by the panel jobs. The panel is told the load baud as an index into
    /// _baudRates.
    /// </summary>
    internal static class SystemConfig
    {
        public static readonly int[] _baudRates = { 2400, 4800, 9600, 19200, 38400, 57600, 115200 };
    }
}
