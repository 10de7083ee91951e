/*
 * Builds a read-only, serializable header for mediator messages and stamps each new instance with
 * its local creation time and a sequence number drawn from a counter shared by every instance.
 */
using System;
using System.Reflection;
using System.Threading;

namespace Torrimex.Navsuite.EventMediatorInterface
{
    [Serializable]
    [Obfuscation(Feature = "renaming")]
    public class MessageHeader
    {
        public readonly string MachineName;
        public readonly string SoftwareVersion;
        public readonly DateTime EventCreationTime;
        public readonly long MessageNumber;
        public readonly byte EventPriority;
        public readonly bool IgnoreIfSoftwareVersionMismatches;
        private static long _GlobalMessageNumber = 0;

        public MessageHeader(string machineName,
                             string softwareVersion,
                             EventPriority eventPriority,
                             bool ignoreIfSoftwareVersionMismatches)
        {
            MachineName = machineName;
            SoftwareVersion = softwareVersion;
            // Local wall-clock time of the creating machine, not UTC.
            EventCreationTime = DateTime.Now;
            // Interlocked keeps numbers distinct when headers are built on several threads at
            // once; the first header gets 1, the next 2.
            MessageNumber = Interlocked.Increment(ref _GlobalMessageNumber);
            // Stored as the enum's byte value: High becomes 0, Normal becomes 1.
            EventPriority = (byte)eventPriority;
            IgnoreIfSoftwareVersionMismatches = ignoreIfSoftwareVersionMismatches;
        }
    }

    [Obfuscation(Feature="renaming")]
    public enum EventPriority
    {
        High,
        Normal
    };
}
