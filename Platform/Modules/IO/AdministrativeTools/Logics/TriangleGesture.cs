using System;
using System.Drawing;
using Lorvalor.Platform.Modules.IO.AdministrativeTools.Interfaces;

namespace Lorvalor.Platform.Modules.IO.AdministrativeTools.Logics
{
    /// <summary>
    /// Recognises a closed triangle: one stroke that turns the same way at three corners and ends
    /// near the point where it started.
    /// </summary>
    internal class TriangleGesture : IMouseGesture
    {
        /// <summary>
        /// Distance in pixels the pointer travels before its direction is measured again, so small
        /// jitter does not count as turning.
        /// </summary>
        private const double SEGMENT_LENGTH = 20;

        /// <summary>
        /// Turn in degrees below which a segment counts as going straight on.
        /// </summary>
        private const double STRAIGHT_ANGLE = 15;

        /// <summary>
        /// Turn in degrees that one run of turning segments must reach to count as a corner.
        /// </summary>
        private const double CORNER_ANGLE = 60;

        /// <summary>
        /// Corners of a triangle.
        /// </summary>
        private const int TRIANGLE_CORNERS = 3;

        /// <summary>
        /// Largest distance in pixels between the start and the end of a closed stroke.
        /// </summary>
        private const double CLOSE_DISTANCE = 50;

        private readonly Point _startPoint;
        private Point _lastSample;
        private double? _firstDirection;
        private double? _direction;
        private double _runTurn;
        private bool _runCounted;
        private int _corners;
        private int _turnSign;

        public TriangleGesture(Point startPoint)
        {
            _startPoint = startPoint;
            _lastSample = startPoint;
            IsValid = true;
        }

        /// <summary>
        /// True while the stroke can still become a triangle.
        /// </summary>
        public bool IsValid { get; private set; }

        public void Update(Point point)
        {
            if (!IsValid || Distance(_lastSample, point) < SEGMENT_LENGTH)
            {
                return;
            }

            var direction = Math.Atan2(point.Y - _lastSample.Y, point.X - _lastSample.X) * 180 / Math.PI;
            _lastSample = point;
            if (_direction == null)
            {
                _firstDirection = direction;
            }
            else
            {
                AddTurn(Turn(_direction.Value, direction));
            }
            _direction = direction;
        }

        public bool End(Point endPoint)
        {
            Update(endPoint);
            if (!IsValid || _direction == null || Distance(_startPoint, endPoint) > CLOSE_DISTANCE)
            {
                return false;
            }

            // A stroke started at a corner turns there only when it closes.
            var corners = _corners;
            var closingTurn = Turn(_direction.Value, _firstDirection.Value);
            if (Math.Abs(closingTurn) >= CORNER_ANGLE && Math.Sign(closingTurn) == _turnSign)
            {
                corners++;
            }
            return corners == TRIANGLE_CORNERS;
        }

        private void AddTurn(double turn)
        {
            if (Math.Abs(turn) < STRAIGHT_ANGLE)
            {
                _runTurn = 0;
                _runCounted = false;
                return;
            }

            _runTurn += turn;
            if (_runCounted || Math.Abs(_runTurn) < CORNER_ANGLE)
            {
                return;
            }

            _runCounted = true;
            _corners++;
            if (_turnSign == 0)
            {
                _turnSign = Math.Sign(_runTurn);
            }
            // A triangle turns the same way at every corner and has no fourth one.
            if (Math.Sign(_runTurn) != _turnSign || _corners > TRIANGLE_CORNERS)
            {
                IsValid = false;
            }
        }

        /// <summary>
        /// Signed change of direction in degrees, within (-180; 180].
        /// </summary>
        private static double Turn(double fromDirection, double toDirection)
        {
            var turn = (toDirection - fromDirection) % 360;
            if (turn > 180)
            {
                turn -= 360;
            }
            else if (turn <= -180)
            {
                turn += 360;
            }
            return turn;
        }

        private static double Distance(Point a, Point b)
        {
            double dx = b.X - a.X;
            double dy = b.Y - a.Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }
    }
}
