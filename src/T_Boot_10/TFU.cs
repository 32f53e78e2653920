/*
 * Reads a firmware image that begins with a fixed 20-byte header and hands it out as 128-byte
 * blocks for the transfer loop in UartBoot. TfuGetFileInformation builds the first block from the
 * header and records the payload size. TfuBootGetFilePacket then returns the payload, counting
 * blocks from the first byte after the header. Each call opens and closes the file itself.
 */
using System;
using System.IO;
using T_Boot_UserCode;


namespace T_Boot_10
{
    class TFU
    {

        public const byte FIRMWARE_HEADER_BYTES = 20;
        public const char FIRMWARE_INFORMATION_SPILT = ' ';

        /// <summary>
        /// Copies the 20 header bytes into data[0..19] and zeroes data[20..127], so data must hold
        /// at least 128 bytes. The returned 128 is the block length to send.
        /// </summary>
        public static short TfuGetFileInformation(String file_path, byte[] data)
        {
         
            FileStream file_stream = File.OpenRead(file_path);
            // Payload size excludes the header: a 1044-byte file gives 1024. UartBoot uses this
            // value as the progress denominator.
            UartBoot.FirewareFileSize = (int)file_stream.Length - FIRMWARE_HEADER_BYTES;
            byte[] information_array = new byte[FIRMWARE_HEADER_BYTES];
            file_stream.Read(information_array, 0, FIRMWARE_HEADER_BYTES);
            file_stream.Close();

            int temp;
            for (temp = 0; temp < FIRMWARE_HEADER_BYTES; temp++)
            {
                data[temp] = information_array[temp];
            }
            for (; temp < 128; temp++)
            {
                data[temp] = 0x00;
            }
            return 128;
        }

        /// <summary>
        /// Block n starts at byte n*128+20, so block 2 starts at 276. A short final read is
        /// zero-padded to 128 bytes. A read at or past the end returns 0, which the caller turns
        /// into EOT.
        /// </summary>
        public static short TfuBootGetFilePacket(String file_name, int packet_number, byte[] data)
        {
            FileStream file_stream = File.OpenRead(file_name);
            int packet_read_bytes = 0;
            short returnLength = 0;
            // In this example, we only read 128 bytes from file on each packet.
            file_stream.Seek(packet_number * 128 + FIRMWARE_HEADER_BYTES, SeekOrigin.Begin);
            packet_read_bytes = file_stream.Read(data, 0, 128);

            if (packet_read_bytes == 0)//Exceed the file size.
            {
                returnLength = 0;

            }
            else if (packet_read_bytes != 128)//Not one packet
            {
                for (int i = packet_read_bytes; i < 128; i++)
                {
                    data[i] = 0x00; //Fill the rest with 0x00.
                }
                returnLength = 128;
            }
            else
            {
                returnLength = 128;
            }

            file_stream.Close();
            return returnLength;
        }
    }
}
