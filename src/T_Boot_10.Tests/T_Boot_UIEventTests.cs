using System;
using System.IO;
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
            form = new T_Boot_UIEvent();
            form.Show();
            Application.DoEvents();
        }

        [TearDown]
        public void CloseForm()
        {
            form.Close();
        }

        private T Field<T>(string name)
        {
            return (T)typeof(T_Boot_UIEvent).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
        }

        /// <summary>
        /// Runs answer on the first other form that opens while click shows it modally.
        /// </summary>
        private static void AnswerDialog(Action click, Action<Form> answer)
        {
            Timer poll = new Timer();
            poll.Interval = 100;
            poll.Tick += delegate
            {
                foreach (Form open in Application.OpenForms)
                {
                    if (open.Modal)
                    {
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

        [Test]
        public void LoadingAFileShowsItsNameAndVersion()
        {
            string path = Path.Combine(Path.GetTempPath(), "load.tfu");
            File.WriteAllText(path, "APP 1.2             image");
            AnswerDialog(Field<Button>("LoadFirmware").PerformClick, delegate(Form dialog)
            {
                dialog.ActiveControl.Text = path;
                dialog.AcceptButton.PerformClick();
            });
            File.Delete(path);
            Assert.AreEqual(path, Field<TextBox>("FirewareFile").Text);
            StringAssert.Contains("Firmware: APP, Version: 1.2", form.StatusTextBox.Text);
        }
    }
}
