// Stand-in for the board's boot loader (no board is attached here): receives one .tfu over YMODEM
// as T-Boot sends it, writes the image it received to OUTPUT-FILE and prints the header's name and
// version and the byte count. Build: mcs Board.cs; run with ptyshim.so preloaded:
//   mono Board.exe BOARD-PORT OUTPUT-FILE
using System;
using System.IO;
using System.IO.Ports;
using System.Text;

class Board
{
    const byte SOH = 0x01, EOT = 0x04, ACK = 0x06, NAK = 0x15, C = 0x43;
    static SerialPort port;

    /// <summary>
    /// One byte, or -1 when none comes within timeout milliseconds.
    /// </summary>
    static int Next(int timeout)
    {
        port.ReadTimeout = timeout;
        try
        {
            return port.ReadByte();
        }
        catch (TimeoutException)
        {
            return -1;
        }
    }

    static void Send(params byte[] bytes)
    {
        port.Write(bytes, 0, bytes.Length);
    }

    /// <summary>
    /// The rest of a block after its SOH: number, 0xFF minus the number, 128 bytes, then their XOR
    /// twice. Returns the 128 bytes, or null when the block is bad or cut short.
    /// </summary>
    static byte[] Block()
    {
        byte[] frame = new byte[132];
        for (int i = 0; i < frame.Length; i++)
        {
            int b = Next(1000);
            if (b < 0) return null;
            frame[i] = (byte)b;
        }
        byte sum = 0;
        for (int i = 2; i < 130; i++) sum ^= frame[i];
        if (frame[1] != (byte)(0xFF - frame[0]) || frame[130] != sum || frame[131] != sum) return null;
        byte[] data = new byte[128];
        Array.Copy(frame, 2, data, 0, 128);
        return data;
    }

    static void Main(string[] args)
    {
        port = new SerialPort(args[0], 115200);
        port.Open();
        byte[] header = null;
        MemoryStream image = new MemoryStream();
        int eots = 0;
        while (true)
        {
            // Until a block comes, asks for one with 'C' about once a second.
            int b = Next(header == null ? 1000 : SerialPort.InfiniteTimeout);
            if (b < 0)
            {
                Send(C);
            }
            else if (b == SOH)
            {
                byte[] data = Block();
                if (data == null)
                {
                    Send(NAK);
                }
                else if (header == null)
                {
                    header = data;
                    Send(ACK, C);
                }
                else if (eots == 2)
                {
                    // The all-zero closing block.
                    Send(ACK);
                    break;
                }
                else
                {
                    image.Write(data, 0, data.Length);
                    Send(ACK);
                }
            }
            else if (b == EOT)
            {
                eots++;
                if (eots == 1) Send(NAK);
                else Send(ACK, C);
            }
            // Any other byte, such as the ACK that T-Boot answers while idle, is ignored.
        }
        port.Close();
        File.WriteAllBytes(args[1], image.ToArray());
        string[] information = Encoding.ASCII.GetString(header, 0, 20).Trim(' ', '\0').Split(new char[] { ' ' }, 2);
        Console.WriteLine("Firmware: {0}, Version: {1}, {2} bytes", information[0], information.Length > 1 ? information[1] : "", image.Length);
    }
}
