/*
 * These tests start LANSettingTool through AppDriver and check its startup behaviour: the language
 * chosen by the /ja argument, refusal to start when the UI text or the firewall interop library is
 * missing, the firewall prompt depending on a registry rule, the not-found help link, debug
 * logging switched by Log0, and release of port 67 on exit. Several tests change files in
 * AppDriver.Dir or a registry value for the duration of one run and undo it in finally, so a
 * failed assertion does not leave the next test with a broken install.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace LANSettingTool.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartsInJapaneseWithJaArgumentAndInEnglishWithout()
        {
            using (AppDriver app = new AppDriver("/ja"))
            {
                // The first message is the firewall registration question (see the firewall test
                // below), declined with No so startup continues to the main form.
                Assert.Equal(app.Text("InfoMessage", 6, "ja"), app.Message(DialogResult.No));
                Assert.Equal(app.Text("DipTitle", 0, "ja"), app.On(() => app.Main.Text));
                Assert.Equal(app.Text("MainUI", 0, "ja"), app.On(() => app.Control<Label>("label_search").Text));
                Assert.Equal(app.Text("MainUI", 9, "ja"), app.On(() => app.Control<Button>("button_send").Text));
            }
            // Without /ja the English texts are expected.
            using (AppDriver app = AppDriver.StartMain())
            {
                Assert.Equal(app.Text("DipTitle", 0), app.On(() => app.Main.Text));
                Assert.Equal(app.Text("MainUI", 13), app.On(() => app.Control<LinkLabel>("linkLabel_notfound").Text));
            }
        }

        [Fact]
        public void RefusesToStartWithoutUIDataOrInstallFile()
        {
            // Renaming both language folders hides every UIData.xml, so the expected error is a
            // literal string rather than one read through app.Text.
            foreach (string lang in new[] { "en", "ja" }) Directory.Move(Path.Combine(AppDriver.Dir, lang), Path.Combine(AppDriver.Dir, lang + ".away"));
            try
            {
                using (AppDriver app = new AppDriver())
                {
                    Assert.Equal("UIData.xmlがありません。", app.Message());
                    app.WaitForExit();
                }
            }
            finally
            {
                // Restoring the folder names is needed by every later test, which reads its
                // expected texts from them.
                foreach (string lang in new[] { "en", "ja" }) Directory.Move(Path.Combine(AppDriver.Dir, lang + ".away"), Path.Combine(AppDriver.Dir, lang));
            }

            string interop = Path.Combine(AppDriver.Dir, "Interop.NetFwTypeLib.dll");
            // With the interop library hidden, startup must end with error 1 and leave no form
            // open.
            File.Move(interop, interop + ".away");
            try
            {
                using (AppDriver app = new AppDriver())
                {
                    Assert.Equal(app.Text("ErrMessage", 1), app.Message());
                    app.WaitForExit();
                    Assert.Empty(Application.OpenForms);
                }
            }
            finally
            {
                File.Move(interop + ".away", interop);
            }
        }

        [Fact]
        public void AsksForFirewallRegistrationOnlyWhenNoRuleNamesTheProgram()
        {
            using (AppDriver app = new AppDriver())
            {
                // Answering Yes starts the registration, which produces error 7 here.
                Assert.Equal(app.Text("InfoMessage", 6), app.Message(DialogResult.Yes));
                // Mono has no firewall COM objects: the registration fails and says so
                Assert.Equal(app.Text("ErrMessage", 7), app.Message());
            }

            const string rules = @"SYSTEM\ControlSet001\services\SharedAccess\Parameters\FirewallPolicy\FirewallRules";
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(rules, true))
            {
                // An allow rule whose App field is this executable's path should make the tool
                // skip its registration question.
                key.SetValue("LANSettingTool", "v2.10|Action=Allow|Active=TRUE|Dir=In|App=" + Application.ExecutablePath + "|");
            }
            try
            {
                using (AppDriver app = new AppDriver())
                {
                    Assert.NotNull(app.Main);
                    // Only the main form appears and no message arrives within MessageWithin(3).
                    Assert.Null(app.MessageWithin(3));
                }
            }
            finally
            {
                // Removing the value restores the prompt for other runs.
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(rules, true)) key.DeleteValue("LANSettingTool");
            }
        }

        [Fact]
        public void NotFoundLinkShowsHelp()
        {
            using (AppDriver app = AppDriver.StartMain())
            {
                LinkLabel link = app.Control<LinkLabel>("linkLabel_notfound");
                // OnLinkClicked is protected, so reflection is used to raise the click for the
                // label's first link as a user click would.
                MethodInfo onLinkClicked = typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance);
                app.Post(() => onLinkClicked.Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) }));
                Assert.Equal(app.Text("InfoMessage", 2), app.Message());
            }
        }

        [Fact]
        public void WritesDebugLogOnlyWhenLog0IsTrue()
        {
            string log = Path.Combine(AppDriver.Dir, "debuglog.txt");
            string uiData = Path.Combine(AppDriver.Dir, "en", "UIData.xml");
            string original = File.ReadAllText(uiData);
            // Deleting the log first makes the later File.Exists checks reflect only this test's
            // runs.
            File.Delete(log);
            using (AppDriver app = AppDriver.StartMain())
            {
                Assert.NotNull(app.Main);
            }
            Assert.False(File.Exists(log));

            // StartMain passes no /ja, so the English UIData.xml is the one read and is the one
            // edited.
            File.WriteAllText(uiData, original.Replace("<Log0>false</Log0>", "<Log0>true</Log0>"));
            try
            {
                using (AppDriver app = AppDriver.StartMain())
                {
                    // Waiting for the search's start entry ensures the earlier startup checks have
                    // written their lines before the log is read.
                    AppDriver.WaitFor(() => File.Exists(log) && File.ReadAllText(log).Contains("PrinterSearch:Start") ? log : null, "the search's start in the log");
                }
                string text = File.ReadAllText(log);
                Assert.Contains("AddPortTool : Not found", text);
                Assert.Contains("Windows Firewall : Do not execute registration", text);
            }
            finally
            {
                File.WriteAllText(uiData, original);
                File.Delete(log);
            }
        }

        [Fact]
        public void ReleasesPort67OnExit()
        {
            using (AppDriver app = AppDriver.StartMain())
            {
                Assert.NotNull(app.Main);
                // read from the socket table: a probe bound at the moment the search binds would make it fail
                AppDriver.WaitFor(() => File.ReadAllText("/proc/net/udp").Contains(":0043 ") ? "taken" : null, "port 67 taken by the search");
            }
            // Binding port 67 after the app is disposed succeeds only if the search released its
            // socket, and this check runs after the app has exited, so it cannot disturb the
            // search.
            Socket socket = AppDriver.BindPort67();
            Assert.NotNull(socket);
            socket.Close();
        }
    }
}
