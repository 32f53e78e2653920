/*
 * Main window of the firmware uploader: pick a serial port, pick a firmware file, then start the
 * transfer that UartBoot drives. The constructor publishes the status box and progress bar through
 * static fields so UartBoot's static methods can write to them. Received serial data reaches
 * UartBootIsr from DataReceived or, on Mono, from a UI timer. While FirmwareStartEnable is set,
 * that data goes to UartBoot.UartBootException; otherwise it is drained.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.IO.Ports;
using System.IO;
using T_Boot_UserCode;

namespace T_Boot_10
{
    public partial class T_Boot_UIEvent : Form
    {

        /// <summary>
        /// UartBoot reaches the controls only through these statics. They stay null until a form is
        /// constructed and then point at the most recently built form.
        /// </summary>
        public static RichTextBox status_text_output;
        public static ProgressBar download_progress;

        public T_Boot_UIEvent()
        {
            InitializeComponent();
            status_text_output = StatusTextBox;
            download_progress = DownloadProcess;
            
            // Mono's SerialPort never raises DataReceived, so there the UI thread polls the port.
            if (Type.GetType("Mono.Runtime") != null)
            {
                // A Forms timer ticks on the UI thread, so in this mode UartBootIsr and the whole
                // transfer loop run there. The timer is owned by components and is disposed with
                // the form.
                Timer poll = new Timer(components);
                poll.Interval = 1;
                poll.Tick += delegate
                {
                    int waiting = 0;
                    try
                    {
                        waiting = Com.IsOpen ? Com.BytesToRead : 0;
                    }
                    catch (IOException)
                    {
                        // The device is gone, as when a cable is pulled: stop polling it.
                        Com.Close();
                    }
                    // After a caught IOException, waiting stays 0, so nothing is dispatched on
                    // that tick. UartBootIsr does not read the null event args.
                    if (waiting > 0) UartBootIsr(Com, null);
                };
                poll.Start();
            }

            if (ENABLE_MCU_AUTO_RUN)
            {
                FirmwareUpdate.Enabled = true;
            }
          
        }
        /// <summary>
        /// When true, the Update button starts enabled, ConnectSerialPort does nothing, and idle
        /// input is discarded without a reply.
        /// </summary>
        private static Boolean ENABLE_MCU_AUTO_RUN = false;
        /// <summary>
        /// Set by the Update click and cleared by UartBoot when a start fails or a transfer
        /// completes. It blocks a second start and routes received data to the transfer loop.
        /// </summary>
        public static Boolean FirmwareStartEnable = false;
     
        private void FirmwareUpdate_Click(object sender, EventArgs e)
        {
            if (FirmwareStartEnable == false)
            {
                FirmwareStartEnable = true;

                UartBoot.UartBootStart(FirewareFile.Text, Com, ComPortSelect.Text);

            }
        }

        private void FirmwareLoad()
        {
            if (LoadFileDialog.ShowDialog() == DialogResult.OK)
            {
                FirewareFile.Text = LoadFileDialog.FileName;

                // Only the header is read here, to show name and version; the update reopens the
                // file. If the file is shorter than the header, the unread bytes stay zero.
                FileStream file_stream = File.OpenRead(FirewareFile.Text);

                byte[] information_array = new byte[TFU.FIRMWARE_HEADER_BYTES];
                file_stream.Read(information_array, 0, TFU.FIRMWARE_HEADER_BYTES);
                file_stream.Close();



                string information_array_string = Encoding.ASCII.GetString(information_array, 0, TFU.FIRMWARE_HEADER_BYTES);
                // The header is space separated, name first and version second, e.g. "APP 1.2"
                // splits into "APP" and "1.2". A header with no space shows an empty version.
                String[] information = information_array_string.Split(new Char[]{TFU.FIRMWARE_INFORMATION_SPILT}, 100);

                UartBoot.UartBootPrintf("Firmware: " + information[0] + ", Version: " + (information.Length > 1 ? information[1] : "") + "\n");
            }
        }

        private void IfLoadFile(object sender, EventArgs e)
        {
          
           
        }

        /// <summary>
        /// Runs each time the list drops down, so unplugged ports disappear and new ones appear.
        /// </summary>
        private void ScanSerialPort(object sender, EventArgs e)
        {
            string[] port_name_array = SerialPort.GetPortNames();
            ComPortSelect.Items.Clear();
            for (int i = 0; i < port_name_array.GetLength(0); i++)
            {
                ComPortSelect.Items.Add(port_name_array[i]);
            }
        }

        public static void TextBoxOutput(string s)
        {
            status_text_output.AppendText(s);
        }

        /// <summary>
        /// Must run on the UI thread. UartBoot calls it through Invoke with a value capped at 100,
        /// which fits the bar's default 0–100 range.
        /// </summary>
        public static void ProgressOutput(byte v)
        {
            download_progress.Value = v;
        }

        /// <summary>
        /// Outside an update, each burst of input is thrown away. Unless auto run is on, it is also
        /// answered with one ACK.
        /// </summary>
        private void UartBootIsr(object sender, SerialDataReceivedEventArgs e)
        {
            if (FirmwareStartEnable == true)
            {
                UartBoot.UartBootException();
           
            }
            else if (ENABLE_MCU_AUTO_RUN == true)
            {
                Com.ReadExisting();
            }
            else
            {
                Com.ReadExisting();
                Ymodem.ModemResponse(Com, Ymodem.YMOD_ACK);
            }
            
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            About a = new About();
            a.ShowDialog();
        }

        private void LoadFirmware_Click(object sender, EventArgs e)
        {
            FirmwareLoad();
        }

       
        /// <summary>
        /// Runs when the port list closes. Open failures are swallowed, which leaves the Update
        /// button as it was. Picking the empty entry or the same port puts the open port's name
        /// back in the box. The button is only ever enabled here, never disabled.
        /// </summary>
        private void ConnectSerialPort(object sender, EventArgs e)
        {
            if (ENABLE_MCU_AUTO_RUN == false)
            {
                if (Com.IsOpen == false)
                {
                    if (ComPortSelect.Text != "")
                    {
                        Com.PortName = ComPortSelect.Text;
                        try
                        {
                            Com.Open();
                        }
                        catch
                        {
                        }

                    }
                }
                else
                {
                    if ((Com.PortName != ComPortSelect.Text) && (ComPortSelect.Text != ""))
                    {
                        Com.Close();
                        Com.PortName = ComPortSelect.Text;
                        try
                        {
                            Com.Open();
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        ComPortSelect.Text = Com.PortName;
                    }
                }

                if (Com.IsOpen == true)
                {
                    FirmwareUpdate.Enabled = true;
                }
            }
           
        }
        
    }
}
