/*
 * Checks that a new message header keeps its constructor arguments, maps High and Normal priority
 * to 0 and 1, stamps a local creation time and takes the next message number. It also round-trips
 * a header through DataContractSerializer and checks that numbers stay distinct when four threads
 * create headers at once.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using Torrimex.Navsuite.EventMediatorInterface;
using Xunit;

public class MessageHeaderTests
{
    [Fact]
    public void StampsNewHeader()
    {
        DateTime before = DateTime.Now;
        MessageHeader high = new MessageHeader("host", "1.2", EventPriority.High, true);
        MessageHeader normal = new MessageHeader("host", "1.2", EventPriority.Normal, false);
        Assert.Equal(("host", "1.2", (byte)0, true), (high.MachineName, high.SoftwareVersion, high.EventPriority, high.IgnoreIfSoftwareVersionMismatches));
        Assert.Equal((byte)1, normal.EventPriority);
        Assert.Equal(DateTimeKind.Local, high.EventCreationTime.Kind);
        Assert.InRange(high.EventCreationTime, before, DateTime.Now);
        // Headers built one after another must get consecutive numbers.
        Assert.Equal(high.MessageNumber + 1, normal.MessageNumber);
    }

    [Fact]
    public void SerializesWithEveryField()
    {
        MessageHeader header = new MessageHeader("host", "1.2", EventPriority.High, true);
        DataContractSerializer serializer = new DataContractSerializer(typeof(MessageHeader));
        MemoryStream stream = new MemoryStream();
        serializer.WriteObject(stream, header);
        // Rewind so ReadObject reads from the start of what was written.
        stream.Position = 0;
        // Compared member by member, so a property lost in the round trip fails the test.
        Assert.Equivalent(header, serializer.ReadObject(stream), strict: true);
    }

    [Fact]
    public void NumbersStayUniqueAcrossThreads()
    {
        long[][] numbers = new long[4][];
        // Each thread writes only its own slot, so no lock is needed; 4 threads times 100000
        // headers gives 400000 numbers.
        Thread[] threads = Enumerable.Range(0, 4).Select(t => new Thread(() => numbers[t] = Enumerable.Range(0, 100000).Select(i => new MessageHeader("host", "1.2", EventPriority.Normal, false).MessageNumber).ToArray())).ToArray();
        Array.ForEach(threads, thread => thread.Start());
        Array.ForEach(threads, thread => thread.Join());
        // Any duplicate number produced by a race would make this count fall below 400000.
        Assert.Equal(400000, numbers.SelectMany(n => n).Distinct().Count());
    }
}
