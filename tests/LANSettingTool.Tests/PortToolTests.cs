using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace LANSettingTool.Tests
{
    /// <summary>The port creation tool stand-in, beside the program while this lives.</summary>
    public sealed class PortTool : IDisposable
    {
        public static readonly string Exe = Path.Combine(AppDriver.Dir, "AddPortTool.exe");
        public static readonly string Record = Path.Combine(AppDriver.Dir, "AddPortTool.txt");

        public PortTool()
        {
            // Copies the built stub over any earlier copy. The record is deleted because the stub
            // appends to it, so WaitForRecord sees only this test's lines.
            File.Copy(AppDriver.StubExe("AddPortTool"), Exe, true);
            File.Delete(Record);
        }

        public string WaitForRecord()
        {
            // Returns the whole file, which the tests trim and compare with one line, so a second
            // start under one PortTool would make that comparison fail.
            return AppDriver.WaitFor(() => File.Exists(Record) ? File.ReadAllText(Record) : null, "the port tool's record");
        }

        public void Dispose()
        {
            File.Delete(Exe);
            File.Delete(Record);
        }
    }

    public class PortToolTests
    {
        [Fact]
        public void ButtonShowsWithTheToolAndStartsIt()
        {
            using (PortTool tool = new PortTool())
            using (AppDriver app = AppDriver.StartMain())
            {
                Button button = app.Control<Button>("button_porttool");
                Assert.True(app.On(() => button.Visible));
                app.Post(() => button.PerformClick());
                Assert.Equal("started without a printer", tool.WaitForRecord().Trim());

                // With the exe deleted, the same click must show ErrMessage 22.
                File.Delete(PortTool.Exe);
                app.Post(() => button.PerformClick());
                Assert.Equal(app.Text("ErrMessage", 22), app.Message());
            }
        }

        [Fact]
        public void StartsTheToolForThePrinterAfterASendOnlyOnYes()
        {
            Printer printer;
            using (PortTool tool = new PortTool())
            {
                using (AppDriver app = SendTests.StartAndPick(out printer))
                {
                    SendTests.SendNewSettings(app);
                    Assert.Equal(app.Text("InfoMessage", 4), app.Message(DialogResult.No));
                    // MessageWithin waits two seconds and gets null; together with the missing
                    // record, this shows a No leaves the tool unstarted.
                    Assert.Null(app.MessageWithin(2));
                    Assert.False(File.Exists(PortTool.Record));
                }
                using (AppDriver app = SendTests.StartAndPick(out printer))
                {
                    SendTests.SendNewSettings(app);
                    Assert.Equal(app.Text("InfoMessage", 4), app.Message(DialogResult.Yes));
                    Assert.Equal("port IP_10.77.0.31 for printer 10.77.0.31 (MAC 02:00:00:00:00:01)", tool.WaitForRecord().Trim());
                }
            }
        }
    }
}
