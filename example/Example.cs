/*
 * Builds and prints one message header for a high and then a normal priority event on this
 * machine, showing every header property.
 */
#:project ../src
using System;
using Torrimex.Navsuite.EventMediatorInterface;

foreach (EventPriority priority in new[] { EventPriority.High, EventPriority.Normal })
{
    MessageHeader header = new MessageHeader(Environment.MachineName, "1.0", priority, false);
    Console.WriteLine($"{header.MessageNumber}: {header.MachineName} {header.SoftwareVersion} {header.EventCreationTime} priority {header.EventPriority} ignore {header.IgnoreIfSoftwareVersionMismatches}");
}
