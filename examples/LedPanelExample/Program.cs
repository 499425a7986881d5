/*
 * Runs one LED panel command from the command line and prints its result. The address and port
 * come first; an optional command name and its values follow. Errors that the connector reports
 * arrive through DeviceConnError and are printed by OnDeviceConnError. The exit code is 0 only
 * when the connection succeeded.
 */
using DeviceConnections;
using System;
using System.Data;

namespace LedPanelExample
{
    // Does the host's part: creates the connector, listens to its errors, connects, runs one command and disconnects.
    public class Program
    {
        public static int Main(string[] args)
        {
            // Address and port are required and the command is optional, so two arguments alone
            // just connect and disconnect.
            if (args.Length < 2)
            {
                Console.WriteLine("usage: LedPanelExample <ip> <port> [time <gmtOffset> | text <window> <text> <colour> <fontSize> | static <window> <text> <colour> <fontSize> <width> <height> | picture <window> <width> <height> <file> | users]");
                return 1;
            }

            // Convert.ToInt32 throws on a non-numeric port before any connection is tried. The id
            // "1" and the name "LED panel" are what the error lines show.
            LedPanelConnector.LedPanelConnector panel = new LedPanelConnector.LedPanelConnector(
                "1", "LED panel", string.Empty, args[0], Convert.ToInt32(args[1]), true, string.Empty, string.Empty,
                false, false, false, false, false, false, 0, false, 0, 0, 0, false, false, 0, false);
            // Subscribed before ConnectEthernet so that errors raised while connecting are printed
            // too.
            panel.DeviceConnError += OnDeviceConnError;

            bool connected = panel.ConnectEthernet();
            Console.WriteLine(connected ? "connected to " + args[0] : "not connected to " + args[0]);

            // Each command expects its values from args[3] onward, and their count is not checked.
            // For example, "time" given with no offset makes args[3] throw
            // IndexOutOfRangeException.
            if (connected && args.Length > 2)
            {
                switch (args[2])
                {
                    case "time":
                        Console.WriteLine(panel.SetDeviceTime(Convert.ToInt32(args[3])));
                        break;
                    case "text":
                        Console.WriteLine(panel.SendTextLedPanel(Convert.ToInt32(args[3]), args[4], args[5], Convert.ToInt32(args[6])));
                        break;
                    case "static":
                        Console.WriteLine(panel.SendStaticTextLedPanel(Convert.ToInt32(args[3]), args[4], args[5], Convert.ToInt32(args[6]), Convert.ToInt32(args[7]), Convert.ToInt32(args[8])));
                        break;
                    case "picture":
                        Console.WriteLine(panel.SendPictureLedPanel(Convert.ToInt32(args[3]), Convert.ToInt32(args[4]), Convert.ToInt32(args[5]), args[6]));
                        break;
                    case "users":
                        // Lists only the column names of the returned table, not its rows.
                        foreach (DataColumn column in panel.GetAllUserInfo(true, true, true).Columns)
                        {
                            Console.WriteLine(column.ColumnName);
                        }
                        break;
                    default:
                        Console.WriteLine("unknown command: " + args[2]);
                        break;
                }
            }

            // Runs whether or not the connection succeeded.
            panel.Disconnect();
            // The exit code reflects the connection only, so a command that returned false still
            // exits 0.
            return connected ? 0 : 1;
        }

        private static void OnDeviceConnError(object sender, DeviceConnErrorEventArgs e)
        {
            // Prints the name, address and message; the device id and date are not shown.
            Console.WriteLine("error from " + e.Name + " (" + e.Ip + "): " + e.Error);
        }
    }
}
