// Stand-in for DevExpress's overlay splash screen, which no registry here serves: a panel that
// covers the control, so it takes no input, until the handle is closed.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraSplashScreen
{
    public interface IOverlaySplashScreenHandle
    {
    }

    public static class SplashScreenManager
    {
        private class OverlayHandle : IOverlaySplashScreenHandle
        {
            internal Panel Panel;
        }

        public static IOverlaySplashScreenHandle ShowOverlayForm(Control owner)
        {
            var panel = new Panel { Bounds = owner.ClientRectangle, BackColor = Color.Gainsboro, Cursor = Cursors.WaitCursor };
            panel.Controls.Add(new Label { Text = "Loading...", AutoSize = true, Location = new Point(owner.ClientSize.Width / 2 - 30, owner.ClientSize.Height / 2) });
            owner.Controls.Add(panel);
            panel.BringToFront();
            panel.Update();
            return new OverlayHandle { Panel = panel };
        }

        public static void CloseOverlayForm(IOverlaySplashScreenHandle handle)
        {
            var panel = ((OverlayHandle)handle).Panel;
            panel.Parent.Controls.Remove(panel);
            panel.Dispose();
        }
    }
}
