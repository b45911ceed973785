using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Xunit;

namespace LANSettingTool.Tests
{
    public class SendTests
    {
        private const string Mac = "02:00:00:00:00:01";

        /// <summary>Starts the program and one printer, and picks it.</summary>
        internal static AppDriver StartAndPick(out Printer printer, params string[] options)
        {
            AppDriver app = AppDriver.StartMain();
            printer = app.StartPrinter(new[] { Mac, "PX-101", "10.77.0.21", "255.255.255.0", "10.77.0.254" }.Concat(options).ToArray());
            app.WaitForRows(1);
            app.Pick(Mac);
            // Pick only posts the selection, so waiting for Send to be enabled is how the caller
            // knows the pick has filled the boxes.
            app.WaitForSendEnabled();
            return app;
        }

        /// <summary>Sends 10.77.0.31/255.255.255.0 via 10.77.0.1 and answers the confirmation with Yes.</summary>
        internal static void SendNewSettings(AppDriver app)
        {
            app.Fill("10", "77", "0", "31", "255", "255", "255", "0", "10", "77", "0", "1");
            // The click is posted, not invoked, so this thread stays free to answer the
            // confirmation box while it is open.
            app.ClickSend();
            Assert.Equal(app.Text("InfoMessage", 3).Replace("%MAC%", Mac).Replace("%MODEL%", "PX-101").Replace("%IP%", "10.77.0.31")
                .Replace("%SUB%", "255.255.255.0").Replace("%GATE%", "10.77.0.1"), app.Message(DialogResult.Yes));
        }

        [Fact]
        public void SendsNewSettingsThatThePrinterTakes()
        {
            Printer printer;
            using (AppDriver app = StartAndPick(out printer))
            {
                // Without AddPortTool.exe beside the program, the port tool button is hidden.
                Assert.False(app.On(() => app.Control<Button>("button_porttool").Visible));
                SendNewSettings(app);
                Assert.Equal(app.Text("InfoMessage", 5), app.Message());
                printer.WaitForOutput("received Ack from 10.77.0.1:");
                Assert.Contains("address 10.77.0.31, mask 255.255.255.0, gateway 10.77.0.1", printer.Output);
                Assert.Equal("10.77.0.31", app.Rows()[0][0]);
                Assert.True(app.On(() => app.Main.Enabled));
            }
        }

        [Fact]
        public void ShowsRefusalWithPortToolAndTimeOutOfASilentPrinter()
        {
            Printer printer;
            using (new PortTool())
            using (AppDriver app = StartAndPick(out printer, "--refuse", "ADDRESS IN USE"))
            {
                SendNewSettings(app);
                Assert.Equal(app.Text("ErrMessage", 26), app.Message());
                Assert.Contains("sent Request (setting result: ADDRESS IN USE)", printer.Output);
            }
            using (AppDriver app = StartAndPick(out printer))
            {
                printer.Stop();
                SendNewSettings(app);
                Assert.Equal(app.Text("ErrMessage", 23), app.Message());

                // a send that the network refuses fails with its error code and leaves no socket bound
                Assert.Equal(-2004, app.On(() => app.Main.send(new byte[1], IPAddress.Parse("10.77.0.1"), "10.99.0.1")));
                Assert.DoesNotContain(" 01004D0A:", File.ReadAllText("/proc/net/udp"));
            }
        }

        [Fact]
        public void ChecksTheBoxesBeforeSending()
        {
            Printer printer;
            using (AppDriver app = StartAndPick(out printer))
            {
                // empty mask and gateway: the defaults are offered and taken
                app.Fill("10", "77", "0", "31", "", "", "", "", "", "", "", "");
                app.ClickSend();
                Assert.Equal(app.Text("InfoMessage", 0), app.Message(DialogResult.Yes));
                Assert.Equal(app.Text("InfoMessage", 1), app.Message(DialogResult.Yes));
                Assert.Contains("0.0.0.0", app.Message(DialogResult.No));
                Assert.Equal(new[] { "10", "77", "0", "31", "255", "255", "255", "0", "0", "0", "0", "0" }, app.BoxTexts());

                string[][] cases =
                {
                    new[] { "3", "10", "77", "", "31", "255", "255", "255", "0", "10", "77", "0", "1" },
                    new[] { "11", "224", "77", "0", "31", "255", "255", "255", "0", "10", "77", "0", "1" },
                    new[] { "11", "0", "77", "0", "31", "255", "255", "255", "0", "10", "77", "0", "1" },
                    new[] { "11", "1O", "77", "0", "31", "255", "255", "255", "0", "10", "77", "0", "1" },
                    new[] { "12", "10", "77", "0", "3l", "255", "255", "255", "0", "10", "77", "0", "1" },
                    new[] { "12", "10", "77", "0", "256", "255", "255", "255", "0", "10", "77", "0", "1" },
                    new[] { "18", "10", "77", "0", "31", "255", "0", "255", "0", "10", "77", "0", "1" },
                    new[] { "18", "10", "77", "0", "31", "255", "255", "255", "254", "10", "77", "0", "1" },
                    new[] { "21", "10", "77", "0", "0", "255", "255", "255", "0", "10", "77", "0", "1" },
                    new[] { "21", "10", "77", "0", "255", "255", "255", "255", "0", "10", "77", "0", "1" },
                    new[] { "19", "10", "77", "0", "31", "255", "255", "255", "0", "10", "78", "0", "1" },
                    new[] { "19", "10", "77", "0", "31", "255", "255", "255", "0", "10", "77", "0", "255" },
                };
                foreach (string[] c in cases)
                {
                    // c[0] is the message number, so the box texts start at c[1].
                    app.Fill(c[1], c[2], c[3], c[4], c[5], c[6], c[7], c[8], c[9], c[10], c[11], c[12]);
                    app.ClickSend();
                    Assert.Equal(app.Text("ErrMessage", int.Parse(c[0])), app.Message());
                }

                // leading zeros are dropped before the confirmation
                app.Fill("010", "077", "000", "031", "255", "255", "255", "000", "010", "077", "00", "01");
                app.ClickSend();
                // The confirmation shows the address without leading zeros, and the boxes are
                // rewritten the same way; answering No here means no click in this test reaches
                // the printer.
                Assert.Contains("10.77.0.31", app.Message(DialogResult.No));
                Assert.Equal(new[] { "10", "77", "0", "31", "255", "255", "255", "0", "10", "77", "0", "1" }, app.BoxTexts());
                Assert.DoesNotContain("received Ack", printer.Output);
            }
        }
    }
}
