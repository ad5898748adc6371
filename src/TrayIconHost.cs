/*
 * Shows a tray icon whose menu and double-click call the caller's callbacks, optionally shows a
 * startup balloon, and then blocks this thread in a message loop until it is ended.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal static class TrayIconHost
{
    public static void Run(string startupMessage, Action copyUrl, Action openViewer, Action exitApp)
    {
        // Both calls must come before any control is created on this thread, or
        // SetCompatibleTextRenderingDefault throws.
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);

        using var icon = new NotifyIcon
        {
            Icon = SystemIcons.Application,
            Text = "Gamepad Overlay",
            Visible = true,
        };

        var menu = new ContextMenuStrip();
        menu.Items.Add("Open Gamepad Overlay", null, (_, _) => openViewer());
        menu.Items.Add("Copy overlay URL", null, (_, _) =>
        {
            copyUrl();
            icon.ShowBalloonTip(4500, "Gamepad Overlay", "Overlay URL copied to the clipboard.", ToolTipIcon.Info);
        });
        menu.Items.Add(new ToolStripSeparator());
        menu.Items.Add("Exit Gamepad Overlay", null, (_, _) => exitApp());

        icon.ContextMenuStrip = menu;
        icon.DoubleClick += (_, _) => openViewer();

        if (!string.IsNullOrWhiteSpace(startupMessage))
        {
            icon.ShowBalloonTip(7000, "Gamepad Overlay", startupMessage, ToolTipIcon.Info);
        }

        // With no main form, this returns only when Application.Exit or ExitThread ends the loop.
        Application.Run();
        // Hiding first removes the icon from the tray at once, before the using block disposes it.
        icon.Visible = false;
    }
}
