using System;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;

namespace T_Boot_10.Tests
{
    /// <summary>
    /// The board's end of the cable that the test command starts (T-Boot's end is /dev/ttyUSB9);
    /// the tests play the board on it while the UI thread's messages are pumped.
    /// </summary>
    static class Cable
    {
        public const string PortName = "/dev/ttyUSB9";
        private static SerialPort board;

        public static void Open()
        {
            if (board == null)
            {
                board = new SerialPort("/tmp/tboot-board", 115200);
                board.Open();
            }
            board.DiscardInBuffer();
        }

        public static void PumpUntil(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!done())
            {
                Assert.Less(DateTime.Now, end, "timed out");
                Application.DoEvents();
                Thread.Sleep(1);
            }
        }

        public static byte[] Read(int count)
        {
            PumpUntil(() => board.BytesToRead >= count);
            byte[] bytes = new byte[count];
            for (int read = 0; read < count; )
            {
                read += board.Read(bytes, read, count - read);
            }
            return bytes;
        }

        public static void Send(params byte[] bytes)
        {
            board.Write(bytes, 0, bytes.Length);
        }
    }
}
