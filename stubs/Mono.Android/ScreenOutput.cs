// Stand-in for the phone's display of toasts and share sheets: each shown line is recorded and written to standard output.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Runtime
{
    internal static class ScreenOutput
    {
        private static readonly object gate = new object();
        private static readonly List<string> lines = new List<string>();

        // The sequence number of the last line printed before the latest activity was created.
        internal static int LaunchStart { get; private set; }

        // The sequence number of the last printed line (the first line is 1).
        internal static int Count
        {
            get
            {
                lock (gate)
                {
                    return lines.Count;
                }
            }
        }

        internal static void MarkLaunch()
        {
            LaunchStart = Count;
        }

        internal static int Print(string line)
        {
            lock (gate)
            {
                lines.Add(line);
                Console.Out.WriteLine(line);
                Console.Out.Flush();
                return lines.Count;
            }
        }

        // The lines printed after the line with the given sequence number.
        internal static IReadOnlyList<string> Since(int sequence)
        {
            lock (gate)
            {
                return lines.Skip(sequence).ToList();
            }
        }
    }
}
