/*
 * Tests drive the T_Boot_UIEvent form the way a user would, reaching its controls by reflection,
 * while Cable plays the board on the other end of the serial cable. SetUp gives each test a
 * freshly shown form. Modal dialogs are answered by a timer that fires inside their own message
 * loop. The update tests write a .tfu file, press Firmware Update, and let PlayBoard check and
 * answer every YMODEM block. They then pump messages until the static FirmwareStartEnable turns
 * false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;
using T_Boot_UserCode;

namespace T_Boot_10.Tests
{
    [TestFixture]
    public class T_Boot_UIEventTests
    {
        private T_Boot_UIEvent form;

        [SetUp]
        public void OpenForm()
        {
            // Cable.Open discards unread board-side input, so bytes left over from an earlier test
            // are never read as this test's reply.
            Cable.Open();
            form = new T_Boot_UIEvent();
            form.Show();
            // Lets the messages queued by Show be handled before any test touches the controls.
            Application.DoEvents();
        }

        [TearDown]
        public void CloseForm()
        {
            form.Close();
        }

        private T Field<T>(string name)
        {
            // The field is looked up by its exact name, public or not, so names such as
            // FirewareFile must keep their spelling here. An unknown name makes GetField return
            // null and this line throw.
            return (T)typeof(T_Boot_UIEvent).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
        }

        /// <summary>
        /// Runs answer on the first other form that opens while click shows it modally.
        /// </summary>
        private static void AnswerDialog(Action click, Action<Form> answer)
        {
            // This is the Windows Forms timer, so Tick runs on the UI thread, including inside the
            // modal loop that click enters and stays in until the dialog closes.
            Timer poll = new Timer();
            poll.Interval = 100;
            poll.Tick += delegate
            {
                foreach (Form open in Application.OpenForms)
                {
                    // Application.OpenForms also holds the test's own form, which is not modal and
                    // so is passed over.
                    if (open.Modal)
                    {
                        // Stopping before answer keeps a later tick from answering the same dialog
                        // again while it closes.
                        poll.Stop();
                        answer(open);
                        return;
                    }
                }
            };
            poll.Start();
            click();
            poll.Dispose();
        }

        [Test]
        public void StartShowsFormWithResourcesAndStatusLines()
        {
            Assert.IsNotNull(form.Icon);
            Assert.IsNotNull(Field<Button>("LoadFirmware").Image);
            UartBoot.UartBootPrintf("Hello board\n");
            StringAssert.Contains("Hello board\n", form.StatusTextBox.Text);
        }

        [Test]
        public void HelpAboutOpensAndClosesTheAboutDialog()
        {
            Form seen = null;
            AnswerDialog(Field<ToolStripMenuItem>("aboutToolStripMenuItem").PerformClick, delegate(Form about)
            {
                seen = about;
                about.Close();
            });
            Assert.IsInstanceOf<About>(seen);
        }

        /// <summary>
        /// Loads a file that starts with contents through the folder button's file dialog.
        /// </summary>
        private void Load(string contents)
        {
            string path = Path.Combine(Path.GetTempPath(), "load.tfu");
            File.WriteAllText(path, contents);
            // The dialog's focused control takes the path, and its accept button confirms it.
            AnswerDialog(Field<Button>("LoadFirmware").PerformClick, delegate(Form dialog)
            {
                dialog.ActiveControl.Text = path;
                dialog.AcceptButton.PerformClick();
            });
            // The file is deleted once the dialog returns. The check below only needs the text box
            // to have kept the path.
            File.Delete(path);
            Assert.AreEqual(path, Field<TextBox>("FirewareFile").Text);
        }

        [Test]
        public void LoadingAFileShowsItsNameAndVersion()
        {
            // Header is the first 20 bytes, "APP 1.2" padded with spaces, so it splits at the
            // first space into name APP and version 1.2.
            Load("APP 1.2             image");
            StringAssert.Contains("Firmware: APP, Version: 1.2", form.StatusTextBox.Text);
            // A header with no space shows its 20 bytes as the name and no version.
            Load("APPLICATION_IMAGE_12image");
            StringAssert.EndsWith("Firmware: APPLICATION_IMAGE_12, Version: \n", form.StatusTextBox.Text);
        }

        /// <summary>
        /// Opens Serial Port Select's list and closes it on the named port.
        /// </summary>
        private void ChoosePort(string name)
        {
            ComboBox select = Field<ComboBox>("ComPortSelect");
            // Dropping the list down fills it with port names. The name is added only if it is
            // still missing, so a port that does not exist can still be selected.
            select.DroppedDown = true;
            if (!select.Items.Contains(name)) select.Items.Add(name);
            select.SelectedItem = name;
            select.DroppedDown = false;
        }

        /// <summary>
        /// Plays the board for one update as the board stand-in does: 'C', then ACK each good block
        /// (adding 'C' after the header), NAK the first EOT, ACK and 'C' the second, ACK the
        /// closing block. The blocks whose arrival index is in nak get a NAK instead. Returns
        /// the data of every block in arrival order.
        /// </summary>
        private static List<byte[]> PlayBoard(params int[] nak)
        {
            List<byte[]> blocks = new List<byte[]>();
            bool header = true;
            int eots = 0;
            Cable.Send((byte)'C');
            while (true)
            {
                byte start = Cable.Read(1)[0];
                // An EOT is a single byte with no frame after it, so it is answered before any
                // block is read.
                if (start == Ymodem.YMOD_EOT)
                {
                    if (++eots == 1) Cable.Send(0x15);
                    else Cable.Send(0x06, (byte)'C');
                    continue;
                }
                Assert.AreEqual(0x01, start);
                // The 132 bytes are the block number, its complement, 128 data bytes, then their
                // XOR twice.
                byte[] frame = Cable.Read(132);
                Assert.AreEqual(0xFF - frame[0], frame[1]);
                byte[] data = new byte[128];
                Array.Copy(frame, 2, data, 0, 128);
                byte sum = 0;
                foreach (byte b in data) sum ^= b;
                Assert.AreEqual(new byte[] { sum, sum }, new byte[] { frame[130], frame[131] });
                blocks.Add(data);
                // blocks.Count - 1 is the arrival index of this block. A NAKed header leaves
                // header true, so its resend still gets ACK and 'C'.
                if (Array.IndexOf(nak, blocks.Count - 1) >= 0) Cable.Send(0x15);
                else if (eots == 2) { Cable.Send(0x06); return blocks; }
                else if (header) { Cable.Send(0x06, (byte)'C'); header = false; }
                else Cable.Send(0x06);
            }
        }

        /// <summary>
        /// Exactly 20 characters: "APP 1.2" plus 13 spaces. Update writes 20 bytes of it.
        /// </summary>
        private const string Header = "APP 1.2             ";

        /// <summary>
        /// 300 bytes: three blocks, the last one zero padded.
        /// </summary>
        private static readonly byte[] Image = new byte[300];

        static T_Boot_UIEventTests()
        {
            // The fixed seed gives the same non-zero image on every run, so a wrong byte or a bad
            // checksum shows up.
            new Random(7).NextBytes(Image);
        }

        /// <summary>
        /// Writes a .tfu of Header and Image, presses Firmware Update on the cable's port and plays
        /// the board (see PlayBoard) until T-Boot is done. Returns the blocks that arrived.
        /// </summary>
        private List<byte[]> Update(params int[] nak)
        {
            string path = Path.Combine(Path.GetTempPath(), "update.tfu");
            using (FileStream file = File.Create(path))
            {
                file.Write(System.Text.Encoding.ASCII.GetBytes(Header), 0, 20);
                file.Write(Image, 0, Image.Length);
            }
            ChoosePort(Cable.PortName);
            Field<TextBox>("FirewareFile").Text = path;
            Field<Button>("FirmwareUpdate").PerformClick();
            List<byte[]> blocks = PlayBoard(nak);
            // PumpUntil fails the test after 10 seconds if T-Boot never clears
            // FirmwareStartEnable.
            Cable.PumpUntil(() => !T_Boot_UIEvent.FirmwareStartEnable);
            File.Delete(path);
            return blocks;
        }

        /// <summary>
        /// The 128-byte block of bytes that starts at offset, zero padded.
        /// </summary>
        private static byte[] Part(byte[] bytes, int offset)
        {
            byte[] part = new byte[128];
            // For Image at offset 256, Math.Min(128, 44) copies 44 bytes and leaves 84 zeros. For
            // the 20-byte header at offset 0, it copies 20.
            Array.Copy(bytes, offset, part, 0, Math.Min(128, bytes.Length - offset));
            return part;
        }

        [Test]
        public void OpeningThePortListShowsTheCablePort()
        {
            ComboBox select = Field<ComboBox>("ComPortSelect");
            select.DroppedDown = true;
            CollectionAssert.Contains(select.Items, Cable.PortName);
            select.DroppedDown = false;
        }

        [Test]
        public void ChoosingAPortOpensItAndEnablesUpdateOnlyWhenItOpens()
        {
            ChoosePort("/dev/ttyUSB_missing");
            Assert.IsFalse(Field<Button>("FirmwareUpdate").Enabled);
            ChoosePort(Cable.PortName);
            Assert.IsTrue(Field<SerialPort>("Com").IsOpen);
            Assert.IsTrue(Field<Button>("FirmwareUpdate").Enabled);
        }

        [Test]
        public void UpdateSendsTheHeaderAndImageByteForByte()
        {
            List<byte[]> blocks = Update();

            // Five blocks: the header, three image blocks (300 bytes needs three blocks of 128),
            // and the all-zero block after the second EOT.
            Assert.AreEqual(5, blocks.Count);
            Assert.AreEqual(Part(System.Text.Encoding.ASCII.GetBytes(Header), 0), blocks[0]);
            for (int i = 0; i < 3; i++) Assert.AreEqual(Part(Image, i * 128), blocks[i + 1]);
            Assert.AreEqual(new byte[128], blocks[4]);
            StringAssert.EndsWith("Update Firmware successful. reboot receiver to run.\n", form.StatusTextBox.Text);
            Assert.AreEqual(100, Field<ProgressBar>("DownloadProcess").Value);
        }

        [Test]
        public void IdleTBootAnswersWhatTheBoardSendsWithAck()
        {
            ChoosePort(Cable.PortName);
            Cable.Send((byte)'C');
            // While no update is running, T-Boot replies ACK to any byte it receives, including
            // 'C'.
            Assert.AreEqual(new byte[] { 0x06 }, Cable.Read(1));
        }

        [Test]
        public void NakMakesTBootResendTheSameBlock()
        {
            // The NAKs trace as follows: index 0 is the header (NAK), index 1 its resend, index 2
            // image block 0 (NAK), and index 3 its resend. After that come blocks 1 and 2 and the
            // closing block, seven in all.
            List<byte[]> blocks = Update(0, 2);

            Assert.AreEqual(7, blocks.Count);
            Assert.AreEqual(blocks[0], blocks[1]);
            Assert.AreEqual(Part(Image, 0), blocks[2]);
            Assert.AreEqual(Part(Image, 0), blocks[3]);
            Assert.AreEqual(Part(Image, 128), blocks[4]);
        }

        [Test]
        public void UpdateWithAMissingFileStops()
        {
            ChoosePort(Cable.PortName);
            Field<TextBox>("FirewareFile").Text = "/nonexistent/missing.tfu";
            Field<Button>("FirmwareUpdate").PerformClick();
            StringAssert.EndsWith("Can not open the Firmware!\n", form.StatusTextBox.Text);
            // FirmwareStartEnable is static, so its value is shared across tests. It is false here
            // because the update stopped at the missing file.
            Assert.IsFalse(T_Boot_UIEvent.FirmwareStartEnable);
        }
    }
}
