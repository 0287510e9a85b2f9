/*
 * Drives MouseGestureController by calling its mouse hook's callbacks by hand and counts how often
 * it raises AdministrativeGesture. A closed triangle raises it once, also when begun mid-side. A
 * line, an open V, a closed square, or any drawing after Unload raises nothing.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using Lorvalor.Platform.Modules.IO.AdministrativeTools.Logics;
using Xunit;

namespace Lorvalor.Tests.AdministrativeTools
{
    public class MouseGestureControllerTests
    {
        private static readonly Point[] TRIANGLE = { new Point(100, 300), new Point(200, 100), new Point(300, 300), new Point(100, 300) };

        private static int Draw(bool unloadFirst, params Point[] corners)
        {
            var controller = new MouseGestureController(null);
            var raised = 0;
            controller.AdministrativeGesture += (s, e) => raised++;
            controller.Start();
            // The private hook field is read by reflection so the test can call the hook's
            // callbacks directly.
            var hook = (MouseActivityHook)typeof(MouseGestureController)
                .GetField("_mouseActivityHook", BindingFlags.Instance | BindingFlags.NonPublic)
                .GetValue(controller);
            if (unloadFirst)
            {
                controller.Unload();
            }

            // The callbacks are invoked with ?. because a stopped hook has set them to null, and
            // then nothing reaches the controller.
            hook.OnMouseLeftDown?.Invoke(corners[0]);
            var points = new List<Point>();
            for (var i = 1; i < corners.Length; i++)
            {
                // Each side is split into 20 points with integer arithmetic, ending exactly on the
                // next corner; from (100, 300) to (200, 100) the first step gives (105, 290).
                for (var step = 1; step <= 20; step++)
                {
                    points.Add(new Point(
                        corners[i - 1].X + (corners[i].X - corners[i - 1].X) * step / 20,
                        corners[i - 1].Y + (corners[i].Y - corners[i - 1].Y) * step / 20));
                }
            }
            points.ForEach(p => hook.OnMouseMove?.Invoke(p));
            // The first corner is only the press point: the moves start one step past it, and the
            // release comes at the last corner.
            hook.OnMouseLeftUp?.Invoke(corners[corners.Length - 1]);
            return raised;
        }

        [Fact]
        public void DrawnTriangleRaisesTheGestureOnce()
        {
            Assert.Equal(1, Draw(false, TRIANGLE));
        }

        [Fact]
        public void TriangleStartedMidSideRaisesTheGesture()
        {
            Assert.Equal(1, Draw(false, new Point(150, 200), new Point(200, 100), new Point(300, 300), new Point(100, 300), new Point(150, 200)));
        }

        [Fact]
        public void StrokesThatAreNoClosedTriangleRaiseNothing()
        {
            Assert.Equal(0, Draw(false, new Point(100, 100), new Point(400, 100)));
            Assert.Equal(0, Draw(false, new Point(100, 100), new Point(200, 300), new Point(300, 100)));
            Assert.Equal(0, Draw(false, new Point(100, 100), new Point(300, 100), new Point(300, 300), new Point(100, 300), new Point(100, 100)));
        }

        [Fact]
        public void TriangleAfterUnloadRaisesNothing()
        {
            Assert.Equal(0, Draw(true, TRIANGLE));
        }
    }
}
