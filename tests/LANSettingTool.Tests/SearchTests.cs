using System;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace LANSettingTool.Tests
{
    public class SearchTests
    {
        private const string Mask = "255.255.255.0";
        private const string Gateway = "10.77.0.254";

        [Fact]
        public void ListsPrintersInTheMacRangeAndUpdatesAListedOne()
        {
            using (AppDriver app = AppDriver.StartMain())
            {
                Printer first = app.StartPrinter("02:00:00:00:00:01", "PX-101", "10.77.0.21", Mask, Gateway);
                app.StartPrinter("02:00:00:00:00:02", "PX-202", "10.77.0.22", Mask, Gateway);
                // This MAC differs from the other two in its fourth byte; the test expects it
                // never to be offered or listed.
                Printer outside = app.StartPrinter("02:00:01:00:00:03", "PX-303", "10.77.0.23", Mask, Gateway);

                string[][] rows = app.WaitForRows(2);
                Assert.Equal(new[] { "10.77.0.21", "02:00:00:00:00:01", "PX-101" }, rows[0]);
                Assert.Equal(new[] { "10.77.0.22", "02:00:00:00:00:02", "PX-202" }, rows[1]);
                // After this printer's first Discover, 2.5 s is longer than its 2 s receive
                // timeout, so it has resent a Discover and has had time to receive an Offer if one
                // were sent.
                outside.WaitForOutput("sent Discover");
                Thread.Sleep(2500);
                Assert.DoesNotContain("received Offer", outside.Output);
                Assert.Equal(2, app.Rows().Length);

                // the (hidden) search button, clicked while the search runs, leaves the search running and the window usable
                MethodInfo onClick = typeof(Button).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance);
                // Invokes the protected OnClick through reflection so that the click handler runs
                // even though the button is hidden.
                app.On(() => onClick.Invoke(app.Control<Button>("button_search"), new object[] { System.EventArgs.Empty }));
                // Checks that the click left the window enabled and opened no PrinterSearch form.
                Assert.True(app.On(() => app.Main.Enabled && Application.OpenForms.OfType<PrinterSearch>().Count() == 0));

                // the same printer, started again with another address, sends a new Request
                first.Stop();
                app.StartPrinter("02:00:00:00:00:01", "PX-101", "10.77.0.41", Mask, Gateway);
                AppDriver.WaitFor(() => app.Rows().Any(row => row[0] == "10.77.0.41") ? "updated" : null, "the row's new address");
                Assert.Equal(2, app.Rows().Length);
            }
        }

        [Fact]
        public void SaysSoAndExitsWhenPort67IsTaken()
        {
            // BindPort67 binds without address reuse, so the program's own bind fails. The usings
            // dispose in reverse order, so the port stays held until the program has been closed.
            using (Socket taken = AppDriver.BindPort67())
            using (AppDriver app = AppDriver.StartMain())
            {
                // After the OK to ErrMessage 24, Program.Main must return.
                Assert.Equal(app.Text("ErrMessage", 24), app.Message());
                app.WaitForExit();
            }
        }

        [Fact]
        public void PickingAReadyPrinterFillsTheBoxesAndAnotherSaysItIsNotReady()
        {
            using (AppDriver app = AppDriver.StartMain())
            {
                app.StartPrinter("02:00:00:00:00:01", "PX-101", "10.77.0.21", Mask, Gateway);
                app.StartPrinter("02:00:00:00:00:02", "PX-202", "10.77.0.22", "255.255.0.0", "10.77.0.1", "--server", "10.77.9.9");
                app.WaitForRows(2);

                app.Pick("02:00:00:00:00:02");
                Assert.Equal(app.Text("ErrMessage", 25), app.Message());
                Assert.False(app.On(() => app.Control<Button>("button_send").Enabled));

                app.Pick("02:00:00:00:00:01");
                app.WaitForSendEnabled();
                Assert.Equal(new[] { "10", "77", "0", "21", "255", "255", "255", "0", "10", "77", "0", "254" }, app.BoxTexts());
            }
        }

        [Fact]
        public void AddressBoxesTakeDigitsOnlyAndMoveOnAfterThreeDigitsOrADot()
        {
            Printer printer;
            using (AppDriver app = SendTests.StartAndPick(out printer))
            {
                // Empties all twelve boxes so that the typed characters are the only text.
                app.Fill("", "", "", "", "", "", "", "", "", "", "", "");
                app.On(() => app.Boxes[0].Focus());

                // The letters a and x are dropped; the third digit completes 192 in box 0 and
                // moves the focus on to box 1.
                app.Type("1a9x2");
                Assert.Equal("192", app.On(() => app.Boxes[0].Text));
                Assert.Same(app.Boxes[1], app.On(() => app.Main.ActiveControl));
                // The dot after 16 moves the focus to box 2 and is not kept in box 1.
                app.Type("16.");
                Assert.Equal("16", app.On(() => app.Boxes[1].Text));
                Assert.Same(app.Boxes[2], app.On(() => app.Main.ActiveControl));
                // a dot in an empty box stays there
                app.Type(".");
                Assert.Same(app.Boxes[2], app.On(() => app.Main.ActiveControl));

                // a right click on a box while the list has the focus selects all of that box
                TextBox box = app.Boxes[0];
                app.On(() => app.Control<ListView>("listView_search").Focus());
                // 0x0204 is WM_RBUTTONDOWN, handed straight to the box's WndProc while the list
                // holds the focus; all three characters of 192 must end up selected.
                app.Deliver(() => box, 0x0204, IntPtr.Zero);
                Assert.Equal(3, app.On(() => box.SelectionLength));
            }
        }

        [Fact]
        public void ColumnClickSortsRowsByThatColumn()
        {
            using (AppDriver app = AppDriver.StartMain())
            {
                // The models run in reverse of the MACs and addresses, so sorting by model and
                // sorting by address give different orders.
                app.StartPrinter("02:00:00:00:00:01", "PX-300", "10.77.0.21", Mask, Gateway);
                app.StartPrinter("02:00:00:00:00:02", "PX-200", "10.77.0.22", Mask, Gateway);
                app.StartPrinter("02:00:00:00:00:03", "PX-100", "10.77.0.23", Mask, Gateway);
                app.WaitForRows(3);
                ListView list = app.Control<ListView>("listView_search");
                MethodInfo onColumnClick = typeof(ListView).GetMethod("OnColumnClick", BindingFlags.NonPublic | BindingFlags.Instance);

                // Raises the protected OnColumnClick for the model column (index 2) and then the
                // address column (index 0); both sorts must come out ascending.
                app.On(() => onColumnClick.Invoke(list, new object[] { new ColumnClickEventArgs(2) }));
                Assert.Equal(new[] { "PX-100", "PX-200", "PX-300" }, app.Rows().Select(row => row[2]));
                app.On(() => onColumnClick.Invoke(list, new object[] { new ColumnClickEventArgs(0) }));
                Assert.Equal(new[] { "10.77.0.21", "10.77.0.22", "10.77.0.23" }, app.Rows().Select(row => row[0]));
            }
        }
    }
}
