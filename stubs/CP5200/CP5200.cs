// Stand-in for the CP5200 LED controller's SDK (a Windows native library with its C# wrapper, from the
// controller's maker) and for the panel behind it, neither of which can be had here. Written from
// LedPanelConnector's calls, not from the SDK: it opens no network connection, keeps the address that
// CP5200_Net_Init is given and prints one line for what the panel at that address now shows or is set to.
using System;
using System.IO;
using System.Runtime.InteropServices;

public static class CP5200
{
    private static string _address = string.Empty;

    public static int CP5200_Net_Init(uint ip, int port, uint mask, int timeout)
    {
        _address = string.Format("{0}.{1}.{2}.{3}:{4}", ip >> 24, (ip >> 16) & 0xFF, (ip >> 8) & 0xFF, ip & 0xFF, port);
        return 0;
    }

    public static int CP5200_Net_SetTime(byte cardId, byte[] time)
    {
        if (_address == string.Empty)
        {
            return -1;
        }
        DateTime panelTime = new DateTime(2000 + time[6], time[5], time[4], time[2], time[1], time[0]);
        Console.WriteLine("CP5200 " + _address + " clock set to " + panelTime.ToString("yyyy-MM-dd HH:mm:ss"));
        return 0;
    }

    public static int CP5200_Net_SendText(byte cardId, int window, IntPtr text, int color, int fontStyle, int mode, int speed, int stay, int swipe)
    {
        if (_address == string.Empty)
        {
            return -1;
        }
        Console.WriteLine(string.Format("CP5200 {0} window {1} scrolls \"{2}\" colour {3:X6} font {4}", _address, window, Marshal.PtrToStringAnsi(text), color, fontStyle));
        return 0;
    }

    public static int CP5200_Net_SendStatic(byte cardId, int window, IntPtr text, int color, int font, int mode, int x, int y, int width, int height)
    {
        if (_address == string.Empty)
        {
            return -1;
        }
        Console.WriteLine(string.Format("CP5200 {0} window {1} shows \"{2}\" colour {3:X6} font {4} area {5},{6} {7}x{8}", _address, window, Marshal.PtrToStringAnsi(text), color, font, x, y, width, height));
        return 0;
    }

    public static int CP5200_Net_SendPicture(byte cardId, int window, int x, int y, int width, int height, IntPtr picture, int mode, int speed, int stay, int swipe)
    {
        string file = Marshal.PtrToStringAnsi(picture);
        if (_address == string.Empty || !File.Exists(file))
        {
            return -1;
        }
        Console.WriteLine(string.Format("CP5200 {0} window {1} shows picture {2} area {3},{4} {5}x{6}", _address, window, file, x, y, width, height));
        return 0;
    }
}
