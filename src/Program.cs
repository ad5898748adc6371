using System;
using System.Diagnostics;
using System.Windows.Forms;

/// <summary>
/// Starts the tray icon for an overlay URL.
/// </summary>
internal static class Program
{
    [STAThread]
    private static void Main(string[] args)
    {
        var url = args.Length > 0 ? args[0] : "http://localhost:8080/";
        // Mono's Process.Start(url) fails on Linux; xdg-open works.
        var unix = Environment.OSVersion.Platform == PlatformID.Unix;
        TrayIconHost.Run("Overlay URL: " + url, () => Clipboard.SetText(url),
            () => Process.Start(unix ? "xdg-open" : url, unix ? url : ""), Application.Exit);
    }
}
