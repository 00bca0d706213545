/*
 * Drives a real Mainform end to end: FormFixture runs it on an STA thread of its own, reaches its
 * private fields by reflection and plays the meter on the Unix socket COM7 in a temporary working
 * folder. Every control access goes through Ui, which runs it on the UI thread. All tests share
 * one fixture, so each leaves the port closed, and ByName makes Job10, which closes the window,
 * run last.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Mono.Unix;
using UFC_GUI;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: TestCaseOrderer("FlowMeter.Tests.ByName", "FlowMeter.Tests")]

namespace FlowMeter.Tests
{
    /// <summary>
    /// Runs the tests in the order of their names, so the window closes last.
    /// </summary>
    public class ByName : ITestCaseOrderer
    {
        /// <summary>
        /// OrderBy on names follows the job numbers only because they have two digits: Job10 sorts
        /// after Job07, where Job7 would sort after Job10.
        /// </summary>
        public IEnumerable<T> OrderTestCases<T>(IEnumerable<T> testCases) where T : ITestCase
        {
            return testCases.OrderBy(t => t.TestMethod.Method.Name);
        }
    }

    /// <summary>
    /// One Mainform, run as Program runs it on a UI thread of its own, in a temporary working
    /// folder where the test plays the meter on the socket COM7. COM9 is an entry that nothing
    /// listens on.
    /// </summary>
    public class FormFixture : IDisposable
    {
        /// <summary>
        /// A new folder per fixture, named by a GUID in N format, which is 32 hex digits without
        /// hyphens.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        public Mainform Form;
        public Socket Line;
        readonly Socket Listener = new Socket(AddressFamily.Unix, SocketType.Stream, ProtocolType.Unspecified);
        public readonly Thread UiThread;

        public FormFixture()
        {
            Directory.CreateDirectory(Folder);
            // The working folder must be set before binding the relative name COM7 and before the
            // form starts, as Job01 finds COM7 and COM9 listed.
            Directory.SetCurrentDirectory(Folder);
            // An empty plain file: it is listed as a port, but connecting to it fails, which Job02
            // checks.
            File.WriteAllText("COM9", "");
            Listener.Bind(new UnixEndPoint("COM7"));
            Listener.Listen(1);
            // Form is made on the UI thread so its controls belong there; the constructor waits up
            // to 20 s for the first Shown before any test touches Form.
            ManualResetEvent Shown = new ManualResetEvent(false);
            UiThread = new Thread(() =>
            {
                Form = new Mainform();
                Form.Shown += (s, e) => Shown.Set();
                Application.Run(Form);
            });
            UiThread.SetApartmentState(ApartmentState.STA);
            UiThread.Start();
            Assert.True(Shown.WaitOne(20000));
        }

        /// <summary>
        /// Invoke blocks until Action has run on the UI thread and returns its result as object,
        /// cast here to T.
        /// </summary>
        public T Ui<T>(Func<T> Action)
        {
            return (T)Form.Invoke(Action);
        }

        public T Field<T>(string Name)
        {
            return (T)typeof(Mainform).GetField(Name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).GetValue(Form);
        }

        /// <summary>
        /// PerformClick runs the handler before Invoke returns, so a handler that opens a modal box
        /// would block this call; ErrorOnConnect uses BeginInvoke instead.
        /// </summary>
        public void Click(string Button)
        {
            Ui(() => { Field<Button>(Button).PerformClick(); return 0; });
        }

        /// <summary>
        /// Up to 250 tries 20 ms apart, about 5 s, then one last check is asserted, so a timeout
        /// fails the test.
        /// </summary>
        public void WaitFor(Func<bool> Condition)
        {
            for (int i = 0; i < 250 && !Ui(Condition); i++)
                Thread.Sleep(20);
            Assert.True(Ui(Condition));
        }

        /// <summary>
        /// Poll counts microseconds, so this waits up to 5 s for the form to connect; the 5000 ms
        /// receive timeout keeps Received from hanging when no frame comes.
        /// </summary>
        public void Connect()
        {
            Ui(() => Field<ComboBox>("SelCom_comboBox").SelectedItem = "COM7");
            Click("ComLink_button");
            Assert.True(Listener.Poll(5000000, SelectMode.SelectRead));
            Line = Listener.Accept();
            Line.ReceiveTimeout = 5000;
        }

        /// <summary>
        /// Takes two-digit hex bytes split by single spaces: "3C 96" is sent as 0x3C, 0x96 in one
        /// call.
        /// </summary>
        public void Send(string Hex)
        {
            Line.Send(Hex.Split(' ').Select(b => Convert.ToByte(b, 16)).ToArray());
        }

        /// <summary>
        /// Receive may return fewer bytes than asked, so it loops until all 7 arrive, then formats
        /// them like "FE FE 11 5A FD 57 16".
        /// </summary>
        public string Received()
        {
            byte[] Frame = new byte[7];
            for (int Got = 0; Got < 7; )
                Got += Line.Receive(Frame, Got, 7 - Got, SocketFlags.None);
            return BitConverter.ToString(Frame).Replace('-', ' ');
        }

        /// <summary>
        /// Ui could no longer run once Job10 has ended the UI thread, hence the check; the working
        /// folder moves out of Folder before Folder is deleted.
        /// </summary>
        public void Dispose()
        {
            if (UiThread.IsAlive)
                Ui(() => { Form.Close(); return 0; });
            UiThread.Join(5000);
            Listener.Close();
            Directory.SetCurrentDirectory(Path.GetTempPath());
            Directory.Delete(Folder, true);
        }
    }

    /// <summary>
    /// IClassFixture hands every test here the same FormFixture, so the form's state carries from
    /// test to test.
    /// </summary>
    public class MainformTests : IClassFixture<FormFixture>
    {
        const string Report96 = "3C 96 78 56 34 12 00 01 0A 56 34 12 00 00 00 0E 00 00 00 00 00 00 0B 50 12 00 00 00 0C 00 00 0D 00 20 00 00 00 00 16";
        const string Report32 = "3C 32 21 43 65 87 00 02 1A 00 10 00 00 00 00 0B 25 07 00 00 80 0C 00 00 0D 50 21 00 04 01 00 16";
        const string Report64 = "3C 64 0A 00 00 00 00 00 00 0B 00 01 00 00 00 0D 00 05 00 00 00 00 16";
        readonly FormFixture F;

        public MainformTests(FormFixture Fixture)
        {
            F = Fixture;
        }

        string[] Shown()
        {
            return new[] { "DevID_textBox", "Ver_textBox", "Volume_textBox", "Flow_textBox", "Tmp_textBox", "Status_textBox" }
                .Select(Name => F.Ui(() => F.Field<TextBox>(Name).Text)).ToArray();
        }

        Color Light(string Name)
        {
            return F.Ui(() => F.Field<Button>(Name).BackColor);
        }

        bool Enabled(string Name)
        {
            return F.Ui(() => F.Field<Control>(Name).Enabled);
        }

        /// <summary>
        /// The click goes through BeginInvoke because the error box is modal; Ui calls still run
        /// meanwhile since the box's loop pumps the UI thread's messages. The box is any open form
        /// other than Mainform, its text is read from its private msgbox_text field, and EndInvoke
        /// waits until the handler returns after the box is closed.
        /// </summary>
        string ErrorOnConnect(string Port)
        {
            F.Ui(() => { ComboBox Ports = F.Field<ComboBox>("SelCom_comboBox"); Ports.SelectedIndex = -1; return Ports.Text = Port; });
            IAsyncResult Click = F.Form.BeginInvoke(new Action(() => F.Field<Button>("ComLink_button").PerformClick()));
            Form Box = null;
            F.WaitFor(() => (Box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != F.Form)) != null);
            string Text = F.Ui(() => (string)Box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Box));
            F.Ui(() => { Box.Close(); return 0; });
            F.Form.EndInvoke(Click);
            return Text;
        }

        [Fact]
        public void Job01_StartListsPortsAndModesWithCommandsDisabled()
        {
            Assert.Equal(new[] { "COM7", "COM9", "UnUsed" }, F.Ui(() => F.Field<ComboBox>("SelCom_comboBox").Items.Cast<string>().OrderBy(s => s).ToArray()));
            Assert.Equal("00：Active Mode(Default)", F.Ui(() => F.Field<ComboBox>("SensorMode_comboBox").Text));
            Assert.All(new[] { "ClearVolume_button", "Reset_button", "ModeSwitch_button", "ReadSensor_button", "ReadWithOutID_button", "SensorMode_comboBox" },
                Name => Assert.False(Enabled(Name)));
            Assert.NotNull(F.Ui(() => F.Field<PictureBox>("pictureBox1").Image));
            Assert.NotNull(F.Ui(() => F.Form.Icon));
        }

        [Fact]
        public void Job02_ConnectAndDisconnect()
        {
            string[] Commands = { "ClearVolume_button", "Reset_button", "ModeSwitch_button", "SensorMode_comboBox" };
            F.Connect();
            Assert.Equal("Disconnect", F.Ui(() => F.Field<Button>("ComLink_button").Text));
            // The commands checked here leave out the read buttons, which Job07 ties to the
            // selected mode.
            Assert.All(Commands, Name => Assert.True(Enabled(Name)));
            Assert.NotNull(F.Field<System.Timers.Timer>("ParserTimer"));

            F.Click("ComLink_button");
            // Receive returning 0 shows the form closed its end of the socket on Disconnect.
            Assert.Equal(0, F.Line.Receive(new byte[1]));
            Assert.Equal("Connect", F.Ui(() => F.Field<Button>("ComLink_button").Text));
            Assert.All(Commands, Name => Assert.False(Enabled(Name)));

            // UnUsed is a list item but no port, COM9 is a file but no socket, and COM7x does not
            // exist.
            Assert.Equal("Error：Please Select the COM Port", ErrorOnConnect("UnUsed"));
            Assert.Equal("Error!!COM9 Cann't Open", ErrorOnConnect("COM9"));
            Assert.Equal("Error!!COM7x Cann't Open", ErrorOnConnect("COM7x"));
            Assert.Equal("Connect", F.Ui(() => F.Field<Button>("ComLink_button").Text));
        }

        [Fact]
        public void Job03_ReportsOfEachTypeAreShownAndAWrongTagOrDigitIsDropped()
        {
            F.Connect();
            // The start byte goes alone and the rest 300 ms later, so the form must join a report
            // split over two reads; Substring(3) drops the leading "3C ".
            F.Send("3C");
            Thread.Sleep(300);
            F.Send(Report96.Substring(3));
            F.WaitFor(() => F.Field<TextBox>("Volume_textBox").Text == "123.456 L");
            Assert.Equal(new[] { "12345678", "01", "123.456 L", "12.500 L/H", "20.0 ℃", "0x0000" }, Shown());
            // With status 0x0000 Status_button is green; Report32's status 0x0104 below turns it
            // red.
            Assert.Equal(Color.Green, Light("PortStatus_button"));
            Assert.Equal(Color.Green, Light("Status_button"));

            F.Send(Report32);
            F.WaitFor(() => F.Field<TextBox>("DevID_textBox").Text == "87654321");
            Assert.Equal(new[] { "87654321", "02", "1000.000 L", "-7.250 L/H", "21.5 ℃", "0x0104" }, Shown());
            Assert.Equal(Color.Red, Light("Status_button"));

            F.Send(Report64);
            F.WaitFor(() => F.Field<TextBox>("Volume_textBox").Text == "0.000 L");
            Assert.Equal(new[] { "87654321", "02", "0.000 L", "1.000 L/H", "5.0 ℃", "0x0000" }, Shown());

            // A report with one byte changed turns the port light red and leaves every shown value
            // as it was; the next good report turns it green again.
            F.Send(Report96.Replace("3C 96 78", "3C 96 7A"));
            F.WaitFor(() => F.Field<Button>("PortStatus_button").BackColor == Color.Red);
            F.Send(Report64);
            F.WaitFor(() => F.Field<Button>("PortStatus_button").BackColor == Color.Green);
            Assert.Equal(new[] { "87654321", "02", "0.000 L", "1.000 L/H", "5.0 ℃", "0x0000" }, Shown());

            F.Send(Report64.Replace("0A 00 00 00 00 00 00 0B", "0A 11 11 00 00 00 00 0C"));
            F.WaitFor(() => F.Field<Button>("PortStatus_button").BackColor == Color.Red);
            Assert.Equal(new[] { "87654321", "02", "0.000 L", "1.000 L/H", "5.0 ℃", "0x0000" }, Shown());
            F.Click("ComLink_button");
        }

        [Fact]
        public void Job04_DataSaveWritesOneRowPerReport()
        {
            // Logging is switched on before connecting and off again at the end, so later tests
            // write no file.
            F.Ui(() => F.Field<CheckBox>("SaveAllData_checkBox").Checked = true);
            F.Connect();
            F.Send(Report96);
            F.WaitFor(() => Directory.GetFiles(".", "UFM01_*.csv").Length == 1);
            string Log = Directory.GetFiles(".", "UFM01_*.csv")[0];
            F.Send(Report64);
            // A header line plus one row per report: two reports make three lines.
            F.WaitFor(() => File.ReadAllLines(Log).Length == 3);
            F.Click("ComLink_button");
            F.Ui(() => F.Field<CheckBox>("SaveAllData_checkBox").Checked = false);

            string[] Lines = File.ReadAllLines(Log);
            Assert.Matches(@"^\./UFM01_\d{12}\.csv$", Log);
            Assert.Equal("Time,DevID,VerID,Volume L,Flow L/H,Temperature Degree,Status", Lines[0]);
            // The log keeps the status as 8 hex digits where the text box shows 4.
            Assert.Matches(@"^\d\d:\d\d:\d\d:\d{4},12345678,01,123\.456,12\.500,20\.0,0x00000000$", Lines[1]);
            Assert.Matches(@"^\d\d:\d\d:\d\d:\d{4},12345678,01,0\.000,1\.000,5\.0,0x00000000$", Lines[2]);
        }

        [Fact]
        public void Job05_ClearVolumeAndResetSendTheirCommands()
        {
            F.Connect();
            F.Click("ClearVolume_button");
            // Each command arrives as one 7-byte frame.
            Assert.Equal("FE FE 11 5A FD 57 16", F.Received());
            F.Click("Reset_button");
            Assert.Equal("FE FE 11 5D FD 5A 16", F.Received());
            F.Click("ComLink_button");
        }

        [Fact]
        public void Job07_ChangeModeSetsTheReadButtonsAndTheReadsSendTheirCommands()
        {
            F.Connect();
            F.Ui(() => F.Field<ComboBox>("SensorMode_comboBox").SelectedIndex = 1);
            // Mode index 1 enables both read buttons and turns the port light red; index 0 below
            // disables them again.
            F.Click("ModeSwitch_button");
            Assert.Equal("FE FE 11 5C 01 5D 16", F.Received());
            Assert.True(Enabled("ReadSensor_button") && Enabled("ReadWithOutID_button"));
            Assert.Equal(Color.Red, Light("PortStatus_button"));

            F.Click("ReadSensor_button");
            Assert.Equal("FE FE 11 5B CB 26 16", F.Received());
            F.Click("ReadWithOutID_button");
            Assert.Equal("FE FE 11 5B 0F 6A 16", F.Received());

            F.Ui(() => F.Field<ComboBox>("SensorMode_comboBox").SelectedIndex = 0);
            F.Click("ModeSwitch_button");
            Assert.Equal("FE FE 11 5C 00 5C 16", F.Received());
            Assert.False(Enabled("ReadSensor_button") || Enabled("ReadWithOutID_button"));
            F.Click("ComLink_button");
        }

        [Fact]
        public void Job10_ClosingTheWindowStopsTheTimerAndClosesThePortAndLog()
        {
            F.Ui(() => F.Field<CheckBox>("SaveAllData_checkBox").Checked = true);
            F.Connect();
            F.Send(Report96);
            // Waiting for LogFile makes sure a log is open, so closing the window must close it
            // too.
            F.WaitFor(() => F.Field<StreamWriter>("LogFile") != null);
            F.Ui(() => { F.Form.Close(); return 0; });
            // Join succeeding shows Application.Run returned; Dispose then skips its own close.
            Assert.True(F.UiThread.Join(5000));

            Assert.Equal(0, F.Line.Receive(new byte[1]));
            Assert.Null(F.Field<System.Timers.Timer>("ParserTimer"));
            Assert.Null(F.Field<StreamWriter>("LogFile"));
        }
    }
}
