using DeviceConnections;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

// The tests read the CP5200 stand-in's lines from the console, so they must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LedPanelConnector.Tests
{
    public class LedPanelConnectorTests : IDisposable
    {
        private TextWriter _console;
        private StringWriter _output = new StringWriter();
        private List<DeviceConnErrorEventArgs> _errors = new List<DeviceConnErrorEventArgs>();

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with an empty output
        /// buffer and error list. The console is swapped here and restored in Dispose.
        /// </summary>
        public LedPanelConnectorTests()
        {
            _console = Console.Out;
            Console.SetOut(_output);
        }

        /// <summary>
        /// Restores the console even after a failed test, so later tests and the runner write to
        /// the real output again.
        /// </summary>
        public void Dispose()
        {
            Console.SetOut(_console);
        }

        // As the host creates it, with the host listening to its errors.
        private LedPanelConnector CreatePanel(string ip)
        {
            // Port 5200, id "7" and name "Hall panel" reappear in the expected lines and error
            // checks below.
            LedPanelConnector panel = new LedPanelConnector(
                "7", "Hall panel", string.Empty, ip, 5200, true, string.Empty, string.Empty,
                false, false, false, false, false, false, 0, false, 0, 0, 0, false, false, 0, false);
            panel.DeviceConnError += OnDeviceConnError;
            return panel;
        }

        private void OnDeviceConnError(object sender, DeviceConnErrorEventArgs e)
        {
            _errors.Add(e);
        }

        [Fact]
        public void ConnectEthernetConnectsAndDisconnectLeavesItNotConnected()
        {
            LedPanelConnector panel = CreatePanel("127.0.0.1");

            // Connected must follow both calls, not just their return values.
            Assert.True(panel.ConnectEthernet());
            Assert.True(panel.Connected);
            Assert.True(panel.Disconnect());
            Assert.False(panel.Connected);
        }

        [Theory]
        [InlineData("0.0.0.0")]
        [InlineData("not an address")]
        public void ConnectEthernetFailsForAnIpThatIsNoPanelAddress(string ip)
        {
            // Both inline addresses must make ConnectEthernet return false without throwing and
            // leave Connected false.
            LedPanelConnector panel = CreatePanel(ip);

            Assert.False(panel.ConnectEthernet());
            Assert.False(panel.Connected);
        }

        [Theory]
        [InlineData(3, 3)]
        [InlineData(13, 0)]
        public void SetDeviceTimeSetsThePanelToNowPlusTheOffsetWithinTwelveHours(int offset, int hoursAdded)
        {
            LedPanelConnector panel = CreatePanel("127.0.0.1");
            panel.ConnectEthernet();
            // The expected time is taken before the call. Offset 3 expects three hours added,
            // while 13, beyond twelve, expects none.
            DateTime expected = DateTime.Now.AddHours(hoursAdded);

            Assert.True(panel.SetDeviceTime(offset));
            // Picks out the time printed on the CP5200 line; its format must match the ParseExact
            // pattern below.
            Match line = Regex.Match(_output.ToString(), "CP5200 127.0.0.1:5200 clock set to (.+)");
            DateTime panelTime = DateTime.ParseExact(line.Groups[1].Value.Trim(), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            // The five-second window allows for time passing between taking the expected value and
            // the panel call.
            Assert.InRange((panelTime - expected).TotalSeconds, -5, 5);
        }

        [Fact]
        public void SendTextLedPanelScrollsTheTextInThePanelsColourOrderAndFont()
        {
            LedPanelConnector panel = CreatePanel("127.0.0.1");
            panel.ConnectEthernet();

            // Colour "#FF8000" must arrive printed as 0080FF, meaning the int carries red in its
            // lowest byte and blue in its highest.
            Assert.True(panel.SendTextLedPanel(0, "Hello there", "#FF8000", 16));
            Match line = Regex.Match(_output.ToString(), "CP5200 127.0.0.1:5200 window 0 scrolls \"Hello there\" colour 0080FF font (\\d+)");
            Assert.True(line.Success, _output.ToString());
            // Only the low byte of the printed font is checked, so higher bits may carry other
            // style values without failing the test.
            Assert.Equal(16, int.Parse(line.Groups[1].Value) & 0xFF);
        }

        [Fact]
        public void SendStaticTextLedPanelShowsTheTextInTheComputedArea()
        {
            LedPanelConnector panel = CreatePanel("127.0.0.1");
            panel.ConnectEthernet();

            // A 64x32 request must print area 0,0 with size 32x32. "#00FF00" stays 00FF00 because
            // green sits in the middle byte in either order.
            Assert.True(panel.SendStaticTextLedPanel(1, "Gate 2", "#00FF00", 12, 64, 32));
            Assert.Contains("CP5200 127.0.0.1:5200 window 1 shows \"Gate 2\" colour 00FF00 font 12 area 0,0 32x32", _output.ToString());
        }

        [Fact]
        public void SendPictureLedPanelShowsAnExistingPictureInTheWindowsArea()
        {
            LedPanelConnector panel = CreatePanel("127.0.0.1");
            panel.ConnectEthernet();
            // GetTempFileName creates an empty file, so the picture exists when
            // CP5200_Net_SendPicture checks for it.
            string picture = Path.GetTempFileName();

            try
            {
                Assert.True(panel.SendPictureLedPanel(1, 64, 32, picture));
                Assert.Contains("CP5200 127.0.0.1:5200 window 1 shows picture " + picture + " area 0,0 32x32", _output.ToString());
                // A path with no file behind it must return false, since CP5200_Net_SendPicture
                // returns -1 when File.Exists is false.
                Assert.False(panel.SendPictureLedPanel(0, 64, 32, picture + ".missing"));
            }
            finally
            {
                File.Delete(picture);
            }
        }

        [Fact]
        public void ACallThePanelLacksReportsItsErrorToTheHost()
        {
            LedPanelConnector panel = CreatePanel("127.0.0.1");

            // Called with no connection made. The test expects an empty string and exactly one
            // event carrying the panel's id, name and address, with the message
            // GetStringFromLastError gives for NET_ERROR_CONNECTING.
            Assert.Equal(string.Empty, panel.ReadFingerPrint());
            DeviceConnErrorEventArgs error = Assert.Single(_errors);
            Assert.Equal("7", error.IdDevice);
            Assert.Equal("Hall panel", error.Name);
            Assert.Equal("127.0.0.1", error.Ip);
            Assert.Equal("Error connecting to the device.", error.Error);

            // Even without a connection, the user table must come back with its columns in place
            // and no rows.
            DataTable users = panel.GetAllUserInfo(true, true, true);
            Assert.True(users.Columns.Contains("EnrollNumber"));
            Assert.True(users.Columns.Contains("Name"));
            Assert.True(users.Columns.Contains("CardNumber"));
            Assert.Empty(users.Rows);
        }

        [Fact]
        public void EachErrorGetsItsOwnMessageAndNeedsNoSubscriber()
        {
            LedPanelConnector panel = CreatePanel("127.0.0.1");

            // Three different operations must give three distinct messages, which are compared
            // pairwise below.
            panel.ReadFingerPrint();
            panel.Beep(100);
            panel.SetAccessPeriodOfTime(DateTime.Now, DateTime.Now, DateTime.Now, DateTime.Now, DateTime.Now, DateTime.Now);
            Assert.Equal(3, _errors.Count);
            Assert.NotEqual(_errors[0].Error, _errors[1].Error);
            Assert.NotEqual(_errors[1].Error, _errors[2].Error);
            Assert.NotEqual(_errors[0].Error, _errors[2].Error);

            // After unsubscribing, a failing call must still return empty without throwing, and no
            // new event is recorded.
            panel.DeviceConnError -= OnDeviceConnError;
            Assert.Equal(string.Empty, panel.ReadFingerPrint());
            Assert.Equal(3, _errors.Count);
        }
    }
}
