/*
 * Exercises two WinForms parts of the modern controller: SuperEngineController, which runs a
 * script in a CEF browser, and DisplayMainForm, which stores its placement in user settings.
 * Browser polls the private _browser field while pumping the message loop, so work queued on the
 * UI thread can run before the field is read. ShowAndClose shows a form, optionally moves it,
 * closes it and returns where it first appeared.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Lorvalor.Platform.Modules.Controllers.Modern;
using Lorvalor.Platform.Modules.Controllers.Modern.Properties;
using Lorvalor.Platform.Modules.Controllers.Modern.View;
using Xunit;

namespace Lorvalor.Tests.Controller
{
    public class WindowsFormsTests
    {
        private static SuperEngineCefWebBrowser Browser(SuperEngineController engine)
        {
            var field = typeof(SuperEngineController).GetField("_browser", BindingFlags.Instance | BindingFlags.NonPublic);
            var stopwatch = Stopwatch.StartNew();
            // Gives up after 5000 ms and returns whatever the field holds, so a null return is how
            // the tests see that no browser was made.
            while (field.GetValue(engine) == null && stopwatch.ElapsedMilliseconds < 5000)
            {
                Application.DoEvents();
            }
            return (SuperEngineCefWebBrowser)field.GetValue(engine);
        }

        [Fact]
        public void SuperEngineRunsItsScriptInTheBrowserAndRestartsOnlyForANewScript()
        {
            using (var engine = new SuperEngineController(new TestLogger()))
            {
                // A script of only whitespace counts as no script, so Start creates no browser.
                engine.SetSettings("   ");
                engine.Start();
                Assert.Null(Browser(engine));

                // Setting a script alone creates nothing; the browser appears only after Start.
                engine.SetSettings("run();");
                Assert.Null(Browser(engine));
                engine.Start();
                var browser = Browser(engine);
                Assert.Equal("run();", browser.Browser.GetMainFrame().ExecutedScript);

                // Setting the same script again keeps the same browser instance.
                engine.SetSettings("run();");
                Assert.Same(browser, Browser(engine));

                // A different script while running replaces the browser without another Start
                // call, and the old one is expected to report IsFree.
                engine.SetSettings("other();");
                var restarted = Browser(engine);
                Assert.NotSame(browser, restarted);
                Assert.True(browser.IsFree);
                Assert.Equal("other();", restarted.Browser.GetMainFrame().ExecutedScript);
            }
        }

        private static Rectangle ShowAndClose(FormBorderStyle border, Rectangle? placement)
        {
            using (var form = new DisplayMainForm { FormBorderStyle = border, StartPosition = FormStartPosition.Manual })
            {
                form.Show();
                Application.DoEvents();
                // Bounds are captured before any move, so the return value shows the placement the
                // form took on opening.
                var shown = form.Bounds;
                if (placement.HasValue)
                {
                    form.Bounds = placement.Value;
                    Application.DoEvents();
                }
                form.Close();
                return shown;
            }
        }

        [Fact]
        public void BorderedDisplayFormRestoresItsPlacementButBorderlessLeavesIt()
        {
            // Settings.Default is shared user settings, and resetting before and after keeps other
            // tests and later runs from seeing these values.
            Settings.Default.Reset();
            var placement = new Rectangle(120, 90, 640, 480);

            // A borderless form saves nothing, so size and location stay empty.
            ShowAndClose(FormBorderStyle.None, placement);
            Assert.Equal(Size.Empty, Settings.Default.WindowsSize);
            Assert.Equal(Point.Empty, Settings.Default.WindowLocation);

            ShowAndClose(FormBorderStyle.Sizable, placement);
            Assert.Equal(placement.Location, Settings.Default.WindowLocation);
            Assert.Equal(placement.Size, Settings.Default.WindowsSize);
            // A new bordered form reopens at the saved placement, while a borderless one does not.
            Assert.Equal(placement, ShowAndClose(FormBorderStyle.Sizable, null));
            Assert.NotEqual(placement, ShowAndClose(FormBorderStyle.None, null));

            Settings.Default.Reset();
        }
    }
}
