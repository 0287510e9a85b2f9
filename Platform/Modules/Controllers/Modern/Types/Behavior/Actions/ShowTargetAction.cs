/*
 * Shows a target on a display, optionally with a size and position. The constructor parses these
 * from the argument, and Invoke sends them with the resolved target name in a ShowTargetEvent with
 * visibility true.
 */
using Lorvalor.Platform.Common.Interfaces;
using Lorvalor.Platform.Modules.Events;
using Lorvalor.Platform.Modules.Events.Events;
using System;
using System.Text.RegularExpressions;
using System.Windows;

namespace Lorvalor.Platform.Modules.Controllers.Modern.Types.Behavior.Actions
{
    internal class ShowTargetAction : BehaviorActionBase
    {
        private readonly string _displayName;
        private readonly string _targetName;
        private readonly INiceLogger _logger;
        private readonly Point? _targetLocation;
        private readonly Size? _targetSize;

        public ShowTargetAction(string displayName, string argument, INiceLogger logger)
        {
            _displayName = displayName;
            _logger = logger;
            // The format is name[:WxH][@X;Y]. For "map:800x600@10;20", the name is "map", the size
            // is 800x600 and the location is (10,20). Without a colon, the whole text becomes the
            // name, so "map@10;20" gives the name "map@10;20" and no location.
            var regex = new Regex(@"^(.*?)(:(([0-9]+)x([0-9]+))?(@([0-9]+);([0-9]+))?)?$");
            var match = regex.Match(argument);
            // Every part after the name is optional, so the match fails only when '.' cannot
            // match, such as a line break in the argument.
            if (!match.Success)
            {
                throw new ArgumentException("ShowTargetAction argument does not match regex");
            }
            _targetName = match.Groups[1].Value;
            if (match.Groups[4].Success && match.Groups[5].Success)
            {
                // Digits too large for int make int.Parse throw OverflowException here, during
                // construction.
                _targetSize = new Size(int.Parse(match.Groups[4].Value), int.Parse(match.Groups[5].Value));
            }
            if (match.Groups[7].Success && match.Groups[8].Success)
            {
                _targetLocation = new Point(int.Parse(match.Groups[7].Value), int.Parse(match.Groups[8].Value));
            }
        }

        internal override void Invoke(params object[] parameters)
        {
            var targetName = ScreenTarget.GetSystemTargetName(_displayName, _targetName);
            _logger?.Debug(this, $"{nameof(Invoke)} ({targetName})");
            // Size and location stay null when the argument omitted them and are sent that way.
            EventBus.Instance.SendEvent("ShowTargetAction", "ShowTargetAction", "1.0.0.0", new ShowTargetEvent(targetName, true, _targetLocation, _targetSize));
        }
    }
}
