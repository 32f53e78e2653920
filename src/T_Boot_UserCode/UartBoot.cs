/*
 * Uploads a firmware file over a serial port as a YMODEM-style state machine kept in static
 * fields. UartBootStart records the port and file, resets the counters and, from the ready state,
 * calls Ymodem.ModemStart. Each time receiver bytes arrive, the form calls UartBootException,
 * which reads every pending response. It moves from the header block to data blocks (supplied by
 * TFU), then to EOT and a closing block, then back to ready. Messages and progress reach the UI
 * through Invoke on the form's static controls, so a T_Boot_UIEvent must exist first.
 */
using System;
using System.IO;
using System.IO.Ports;
using T_Boot_10;

namespace T_Boot_UserCode
{
    public class UartBoot
    {
        /// <summary>
        /// Only UartBootStart leaves ubs_ready, and only the second ACK in ubs_sending_end returns
        /// to it.
        /// </summary>
        private enum UartBootStatusT
        {
            ubs_ready,
            ubs_sending_header,
            ubs_sending_data,
            ubs_sending_end
        };


        /// <summary>
        /// These delegate types match TextBoxOutput and ProgressOutput and are used to marshal
        /// those calls onto the UI thread.
        /// </summary>
        public delegate void UpdataDispalyAreaEventHandler(string s);
        public delegate void ProgressBarInvoke(byte v);

        /// <summary>
        /// UartBootStart does not reset this, so a new handshake begins only if the last transfer
        /// reached ready.
        /// </summary>
        private static UartBootStatusT UartBootStatus = UartBootStatusT.ubs_ready;
        private static String BootFileName;
        private static String BootSerialPortName;
        private static SerialPort BootSerialPort;
        /// <summary>
        /// Zero-based index of the payload block the receiver is expected to acknowledge next.
        /// </summary>
        private static int FirewareFilePacketNumber = 0;
        /// <summary>
        /// Progress denominator. TFU sets it to file length minus header when the header block is
        /// built.
        /// </summary>
        public static int FirewareFileSize = 0;
        /// <summary>
        /// Counts ACKs received in the ending state; the second one finishes the transfer.
        /// </summary>
        private static byte ack_cnt = 0;
        public UartBoot()
        {
        }

        

        /// <summary>
        /// Like TFU's reader but with no header skip: block n starts at byte n*128 of the whole
        /// file.
        /// </summary>
        private static short UartBootGetFilePacket(String file_name, int packet_number, byte[] data)
        {
            FileStream file_stream = File.OpenRead(file_name);
            int packet_read_bytes = 0;
            short returnLength = 0;
            // In this example, we only read 128 bytes from file on each packet.
            file_stream.Seek(packet_number * 128, SeekOrigin.Begin);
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


        /// <summary>
        /// Builds name, NUL, decimal size, NUL, then zeros. For "app.bin" of 1000 bytes: name in
        /// 0..6, NUL at 7, "1000" in 8..11, NUL at 12, zeros from 13 to 127. Characters are cast to
        /// single bytes. FirewareFileSize gets the full file length.
        /// </summary>
        private static short UartBootGetFileInformation(String file_path, byte[] data)
        {
            String file_name = Path.GetFileName(file_path);
            // Open source file.
            FileStream file_stream = File.OpenRead(file_path);
            // Convert file size type to string for transfering.
            String file_size = file_stream.Length.ToString();


            int index = 0;
            //file name.
            for (; index < file_name.Length; index++)
            {
                if (file_name.ToCharArray()[index] != 0)
                {
                    data[index] = (byte)(file_name.ToCharArray()[index]);
                }
                else
                {
                    break;
                }
            }

            data[index] = 0;
            FirewareFileSize = (int)file_stream.Length;
            //file size.
            int file_size_index = 0;
            for (; file_size_index < file_size.Length; file_size_index++)
            {
                if (file_size.ToCharArray()[file_size_index] != 0)
                {
                    data[index + 1 + file_size_index] = (byte)(file_size.ToCharArray()[file_size_index]);
                }
                else
                {
                    break;
                }
            }

            data[index + 1 + file_size_index] = 0;

            //Check the rest fill them with 0x00.
            int temp;
            for (temp = (index + 1 + file_size_index + 1); temp < 128; temp++)
            {
                data[temp] = 0x00;
            }

            // Close original file.
            file_stream.Close();
            return 128;
        }

        /// <summary>
        /// Sent when the receiver answers C after EOT; in YMODEM an empty file name ends the batch.
        /// </summary>
        private static short UartBootGetCloseingPacket(byte[] data)
        {
            for (int i = 0; i < 128; i++)
            {
                data[i] = 0x00;
            }
            return 128;
        }

        /// <summary>
        /// Returns early with FirmwareStartEnable cleared, so the button works again, if the port
        /// cannot be opened or the file cannot be read. The file is opened here only as a probe;
        /// TFU reopens it for every block.
        /// </summary>
        public static void UartBootStart(String user_select, System.IO.Ports.SerialPort output, String serial_name)
        {
            BootSerialPort = output;
            BootFileName = user_select;
            BootSerialPortName = serial_name;
            FirewareFilePacketNumber = 0;
            ack_cnt = 0;

            // Opens the port with the combo box name if ConnectSerialPort has not already opened
            // it. An empty name leaves the port closed.
            if (BootSerialPort.IsOpen == false)
            {
                if (BootSerialPortName != "")
                {
                    BootSerialPort.PortName = BootSerialPortName;

                    try
                    {
                        BootSerialPort.Open();
                    }
                    catch
                    {
                    }
                }
            }

            if (BootSerialPort.IsOpen == false)
            {
                UartBootPrintf("Can not open serial port, please make sure that the hardware is connected.\n");
                T_Boot_UIEvent.FirmwareStartEnable = false;
                return;
            }
            else
            {
                UartBootPrintf("Connection is OK.\n");
            }



            FileStream fs = null;
            try
            {
                fs = File.OpenRead(BootFileName);
            }
            catch
            {
                UartBootPrintf("Can not open the Firmware!\n");
                T_Boot_UIEvent.FirmwareStartEnable = false;

                return;
            }
            fs.Close();
            UartBootPrintf("Open Firmware successful.\n");



            if (UartBootStatus == UartBootStatusT.ubs_ready)
            {
                // Set waitting symbol.
                Ymodem.ModemStart();
                UartBootStatus = UartBootStatusT.ubs_sending_header;
                UartBootPrintf("Waiting for receiver to power up...\n");
            }

        }

        public static void UartBootEnd(System.IO.Ports.SerialPort output)
        {
            output.Close();
        }

        /// <summary>
        /// Invoke runs TextBoxOutput on the UI thread and waits for it, because DataReceived fires
        /// on a secondary thread and controls belong to the thread that created them.
        /// </summary>
        public static void UartBootPrintf(string s)
        {
            UpdataDispalyAreaEventHandler updata_dispaly_area_event = new UpdataDispalyAreaEventHandler(T_Boot_UIEvent.TextBoxOutput);
            T_Boot_UIEvent.status_text_output.Invoke(updata_dispaly_area_event, new object[] { s });
        }

        public static void UartBootProcess(byte process)
        {
            ProgressBarInvoke progress_bar_invoke = new ProgressBarInvoke(T_Boot_UIEvent.ProgressOutput);
            T_Boot_UIEvent.download_progress.Invoke(progress_bar_invoke, new object[] { process });
        }

        /// <summary>
        /// Loops until ModemGetResponse reports mr_none, so one call handles every response already
        /// buffered. A response that fits no branch of the current state is read and dropped.
        /// </summary>
        public static void UartBootException()
        {
            Ymodem.ModemResponseT response = Ymodem.ModemResponseT.mr_none;
            byte[] user_out = new byte[1024];
            short returnLength = 0;
            while (true)
            {

                response = Ymodem.ModemResponseT.mr_none;
                // Get response from receiver.
                response = Ymodem.ModemGetResponse(BootSerialPort);

                // No response.
                if (response == Ymodem.ModemResponseT.mr_none)
                {
                    break;
                }


                switch (UartBootStatus)
                {
                    default:
                        break;
                    case UartBootStatusT.ubs_ready:
                        break;
                    // C or NAK asks for the header block, again if needed. An ACK moves on to
                    // data, but block 0 is sent only when the next C arrives.
                    case UartBootStatusT.ubs_sending_header:
                        // Waitting for receiver to appear.
                        if ((response == Ymodem.ModemResponseT.mr_c) || (response == Ymodem.ModemResponseT.mr_nack))
                        {
                            // Send header powered with file information.
                            returnLength = TFU.TfuGetFileInformation(BootFileName, user_out);
                            Ymodem.ModemSendPacket(BootSerialPort, user_out, returnLength);
                        }
                        else if (response == Ymodem.ModemResponseT.mr_ack)
                        {
                            UartBootStatus = UartBootStatusT.ubs_sending_data;
                        }
                        break;
                    case UartBootStatusT.ubs_sending_data:
                        // C after the header ACK asks for block 0. An empty payload sends EOT at
                        // once.
                        if (response == Ymodem.ModemResponseT.mr_c)
                        {
                            UartBootPrintf("Downloading...");
                            returnLength = TFU.TfuBootGetFilePacket(BootFileName, 0, user_out);
                            if (returnLength == 0)
                            {
                                Ymodem.ModemResponse(BootSerialPort, Ymodem.YMOD_EOT);
                                UartBootStatus = UartBootStatusT.ubs_sending_end;
                            }
                            else
                            {
                                // Send data.
                                Ymodem.ModemSendPacket(BootSerialPort, user_out, returnLength);
                            }
                        }
                        else if (response == Ymodem.ModemResponseT.mr_ack)
                        {
                            FirewareFilePacketNumber++;

                            // Progress counts acknowledged blocks: with FirewareFileSize 1000 and
                            // 4 blocks acknowledged, 512/1000 gives 51%. The padded last block can
                            // push the ratio past 1, hence the cap.
                            float process = (float)(FirewareFilePacketNumber * 128) / (float)FirewareFileSize;
                            if (process > 1.0) process = 1.0f;
                            process *= 100.0f;
                            UartBootProcess((byte)process);
                            // Returns 0 once the counter passes the last block, which turns the
                            // ACK of that block into EOT.
                            returnLength = TFU.TfuBootGetFilePacket(BootFileName, FirewareFilePacketNumber, user_out);
                            if (returnLength == 0)
                            {
                                Ymodem.ModemResponse(BootSerialPort, Ymodem.YMOD_EOT);
                                UartBootStatus = UartBootStatusT.ubs_sending_end;
                            }
                            else
                            {
                                // Send data.
                                Ymodem.ModemSendPacket(BootSerialPort, user_out, returnLength);
                            }

                        }
                        else if (response == Ymodem.ModemResponseT.mr_nack)
                        {
                                // A NAK resends the same block without advancing the counter or
                                // the progress bar.
                                returnLength = TFU.TfuBootGetFilePacket(BootFileName, FirewareFilePacketNumber, user_out);
                                if (returnLength == 0)
                                {
                                    Ymodem.ModemResponse(BootSerialPort, Ymodem.YMOD_EOT);
                                    UartBootStatus = UartBootStatusT.ubs_sending_end;
                                }
                                else
                                {
                                    // Send data again.
                                    Ymodem.ModemSendPacket(BootSerialPort, user_out, returnLength);
                                }
                        }
                        break;
                    case UartBootStatusT.ubs_sending_end:
                        // A NAK after EOT is answered with another EOT.
                        if (response == Ymodem.ModemResponseT.mr_nack)
                        {
                            Ymodem.ModemResponse(BootSerialPort, Ymodem.YMOD_EOT);
                        }
                        else if (response == Ymodem.ModemResponseT.mr_ack)
                        {
                            // The state waits for two ACKs, such as one for EOT and one for the
                            // closing block. The second returns to ready and lets a new update
                            // start.
                            ack_cnt++;
                            if (ack_cnt == 2)
                            {
                                UartBootStatus = UartBootStatusT.ubs_ready;
                                UartBootPrintf("\nUpdate Firmware successful. reboot receiver to run.\n");
                                T_Boot_UIEvent.FirmwareStartEnable = false;
                            }
                          
                        }
                        else if (response == Ymodem.ModemResponseT.mr_c)
                        {
                            returnLength = UartBootGetCloseingPacket(user_out);
                            Ymodem.ModemSendPacket(BootSerialPort, user_out, returnLength);
                        }
                        break;
                }
            }
        }
    }
}
