/*
 * Frames and exchanges YMODEM-style packets over a SerialPort, with all state kept in static
 * members. ModemStart resets the packet counter. ModemSendPacket writes a header, the data block
 * and an XOR check for each block. ModemGetResponse takes one reply byte from the receiver. Reads
 * return at once with whatever is already buffered, so callers must poll until a reply arrives.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace T_Boot_UserCode
{
    public class Ymodem
    {
        /// <summary>
        /// Sized for the largest packet: 1024 data bytes plus three header bytes and two check
        /// bytes.
        /// </summary>
        private const int MODEM_PACKET_BUFFER_SIZE = 1024 + 5;
        public const byte YMOD_ACK = 0x06;
        private const byte YMOD_NAK = 0x15;
        private const byte YMOD_C = 0x43;
        private const byte YMOD_CAN = 0x18;
        private const byte YMOD_SOH = 0x01;
        private const byte YMOD_STX = 0x02;
        public const byte YMOD_EOT = 0x04;
        public const byte YMOD_EOF = 0x1A;
        public enum ModemResponseT
        {
            mr_ack,
            mr_nack,
            mr_c,
            mr_cancel,
            mr_none,
        }

        public enum ModemResT
        {
            mr_ok,
            mr_overtime,
            mr_pkt_order_error,
            mr_pkt_crc_error,
            mr_pkt_order_oversend,
            mr_finish_receive,
        }


        /// <summary>
        /// Shared by every caller and incremented once per sent packet. Being a byte, it wraps from
        /// 255 to 0. ModemStart resets it to zero before a transfer.
        /// </summary>
        private static byte PacketNumber;

        public static void ModemStart()
        {
            PacketNumber = 0;
        }

        public static int ModemReceive(SerialPort input, byte[] scr, int buf_size)
        {
            int tempData;
            byte[] FifoData = new byte[buf_size];
            // Only bytes already buffered are read, so this returns 0 at once instead of waiting
            // for data.
            tempData = input.BytesToRead;
            if(tempData == 0)return 0;
            if (tempData > buf_size)
            {
                tempData = input.Read(FifoData, 0, buf_size);
                for(int i=0;i<buf_size;i++)
                    scr[i] = FifoData[i];
                return tempData;
            }
            else
            {
                tempData = input.Read(FifoData, 0, tempData);
                // All buf_size bytes of FifoData are copied, so positions past the bytes actually
                // read become zero in scr. scr must hold at least buf_size bytes.
                for (int i = 0; i < buf_size; i++)
                    scr[i] = FifoData[i];
                return tempData;
            }

        }

        public static void ModemSend(SerialPort output, byte[] src, Int16 cnt)
        {
            output.Write(src, 0, cnt);
        }

        public static ModemResponseT ModemGetResponse(SerialPort input)
        {
            byte[] c = new byte[MODEM_PACKET_BUFFER_SIZE];
            int sc = 0;
            // Reads at most one byte. If no byte is waiting, or the byte is not one of the four
            // control codes, the result is mr_none.
            sc = ModemReceive(input, c, 1);
            if (sc != 0)
            {
                
                if (c[0] == YMOD_ACK)
                {
                    return ModemResponseT.mr_ack;
                }
                else if (c[0] == YMOD_C)
                {
                    return ModemResponseT.mr_c;
                }
                else if (c[0] == YMOD_NAK)
                {
                    return ModemResponseT.mr_nack;
                }
                else if (c[0] == YMOD_CAN)
                {
                    return ModemResponseT.mr_cancel;
                }
                
            }
            return ModemResponseT.mr_none;
        }

        public static void ModemResponse(SerialPort input, byte reponse)
        {
            byte[] c = new byte[1];
            c[0] = reponse;
            ModemSend(input, c, 1);
        }

        /********************发送一个数据包*******************************/
        public static void ModemSendPacket(SerialPort output, byte[] data, int dataSize)
        {
            int i;
            byte[] txd = new byte[MODEM_PACKET_BUFFER_SIZE];
            if (dataSize == 1024)
            {
                txd[0] = YMOD_STX;
                txd[1] = PacketNumber;
                // The complement lets the receiver verify the number, so packet 1 gives the header
                // 02 01 FE.
                txd[2] = (byte)(0xff - PacketNumber);
                PacketNumber++;
                ModemSend(output, txd, 3);
                ModemSend(output, data, 1024);
                // The check value is the XOR of all 1024 data bytes, written into both trailing
                // bytes.
                txd[0] = data[0];
                for (i = 1; i < 1024; i++)
                {
                    txd[0] ^= data[i];
                }
                txd[1] = txd[0];
                ModemSend(output, txd, 2);
            }
            else
            {
                // Any dataSize other than 1024 sends exactly 128 bytes, so data must hold at least
                // 128 bytes.
                txd[0] = YMOD_SOH;
                txd[1] = PacketNumber;
                txd[2] = (byte)(0xff - PacketNumber);
                PacketNumber++;
                ModemSend(output, txd, 3);
                ModemSend(output, data, 128);
                txd[0] = data[0];
                for (i = 1; i < 128; i++)
                {
                    txd[0] ^= data[i];
                }
                txd[1] = txd[0];
                ModemSend(output, txd, 2);
            }
        }
    }

}
