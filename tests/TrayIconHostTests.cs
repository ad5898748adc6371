using System;
using System.Windows.Forms;
using Xunit;
using static System.Reflection.BindingFlags;
using static System.Windows.Forms.Application;

public class TrayIconHostTests
{
    /// <summary>
    /// Reads a non-public instance field declared on the object's runtime type; a wrong name makes
    /// GetField return null and the call throw.
    /// </summary>
    static object Field(object o, string name) => o.GetType().GetField(name, NonPublic | Instance).GetValue(o);

    [Fact]
    public void RunsEachJob()
    {
        var calls = "";
        EventHandler idle = null;
        // Mono never ends a second thread's loop, so both runs share one.
        var thread = new System.Threading.Thread(() =>
        {
            NotifyIcon icon = null;
            // Runs on the first idle after the loop starts, once the form and menu exist, and
            // unsubscribes first so the clicks happen once.
            Idle += idle = delegate
            {
                Idle -= idle;
                calls += Field(OpenForms[0], "text");
                icon = (NotifyIcon)Field(Control.FromHandle((IntPtr)Field(OpenForms[0], "owner")), "owner");
                var items = icon.ContextMenuStrip.Items;
                // Item 0 fires the open callback and item 1 the copy callback, giving "open copy "
                // in that order.
                items[0].PerformClick();
                items[1].PerformClick();
                calls += Field(OpenForms[0], "text");
                items[3].PerformClick();
            };
            TrayIconHost.Run("hi ", () => calls += "copy ", () => calls += "open ", ExitThread);
            // Read after Run returns, once item 3 has ended the loop; expected False.
            calls += icon.Visible;
            Idle += delegate { calls += OpenForms.Count; ExitThread(); };
            TrayIconHost.Run(" ", null, null, null);
        });
        thread.Start();
        // The timeout makes a loop that never exits fail the test instead of hanging it.
        Assert.True(thread.Join(10000));
        Assert.Equal("hi open copy Overlay URL copied to the clipboard.False0", calls);
    }
}
