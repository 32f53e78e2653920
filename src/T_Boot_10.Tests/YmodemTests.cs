using System;
using System.IO.Ports;
using NUnit.Framework;
using T_Boot_UserCode;

namespace T_Boot_10.Tests
{
    [TestFixture]
    public class YmodemTests
    {
        private SerialPort port;

        [SetUp]
        public void OpenPort()
        {
            Cable.Open();
            port = new SerialPort(Cable.PortName, 115200);
            port.Open();
        }

        [TearDown]
        public void ClosePort()
        {
            port.Close();
        }

        [Test]
        public void ModemSendPacketFramesShortAndLongBlocks()
        {
            byte[] data = new byte[1024];
            new Random(3).NextBytes(data);
            Ymodem.ModemStart();
            Ymodem.ModemSendPacket(port, data, 128);
            Ymodem.ModemSendPacket(port, data, 1024);

            foreach (int size in new int[] { 128, 1024 })
            {
                byte[] frame = Cable.Read(size + 5);
                byte number = (byte)(size == 128 ? 0 : 1);
                Assert.AreEqual(new byte[] { (byte)(size == 128 ? 0x01 : 0x02), number, (byte)(0xFF - number) }, new byte[] { frame[0], frame[1], frame[2] });
                byte sum = 0;
                for (int i = 0; i < size; i++)
                {
                    Assert.AreEqual(data[i], frame[3 + i]);
                    sum ^= data[i];
                }
                Assert.AreEqual(new byte[] { sum, sum }, new byte[] { frame[size + 3], frame[size + 4] });
            }
        }

        [Test]
        public void ModemGetResponseMapsEachReplyByte()
        {
            Cable.Send(0x06, 0x15, (byte)'C', 0x18, (byte)'A');
            Cable.PumpUntil(() => port.BytesToRead == 5);

            Assert.AreEqual(Ymodem.ModemResponseT.mr_ack, Ymodem.ModemGetResponse(port));
            Assert.AreEqual(Ymodem.ModemResponseT.mr_nack, Ymodem.ModemGetResponse(port));
            Assert.AreEqual(Ymodem.ModemResponseT.mr_c, Ymodem.ModemGetResponse(port));
            Assert.AreEqual(Ymodem.ModemResponseT.mr_cancel, Ymodem.ModemGetResponse(port));
            Assert.AreEqual(Ymodem.ModemResponseT.mr_none, Ymodem.ModemGetResponse(port));
            Assert.AreEqual(0, port.BytesToRead);
        }
    }
}
