/*
 * Checks how BehaviorConditionHelper.FromSettings turns a behavior setting into a condition object
 * with its attached action. Each test builds its rule through Rule, which also supplies a
 * TestLogger. Field reads private fields by reflection to check how the arguments were parsed. The
 * expectations cover which class each condition and action type yields, the default inactivity
 * timeout, how display and target names are trimmed and cased, and the source and placement syntax
 * of action arguments. They also cover block actions that publish region visibility events on the
 * EventBus, and the exceptions for unknown enum values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using Lorvalor.Platform.Configuration.Types.Behavior;
using Lorvalor.Platform.Configuration.Types.Settings;
using Lorvalor.Platform.Modules.Controllers.Modern.Types.Behavior.Conditions;
using Lorvalor.Platform.Modules.Controllers.Modern.Types.Behavior.Actions;
using Lorvalor.Platform.Modules.Events;
using Lorvalor.Platform.Modules.Events.Events;
using Xunit;

namespace Lorvalor.Tests.Controller
{
    public class BehaviorTests
    {
        /// <summary>
        /// The default display name has spaces on both sides, so every test that relies on it also
        /// exercises the trimming the assertions expect.
        /// </summary>
        private static BehaviorConditionBase Rule(ConditionType condition, string conditionArgument, ActionType action, string argument, string display = " Display1 ")
            => BehaviorConditionHelper.FromSettings(
                new BehaviorSettings(new BehaviorCondition(condition, conditionArgument), new BehaviorAction(action, argument, display)),
                new TestLogger());

        /// <summary>
        /// Looks up a private instance field by its exact name. If the field is renamed, GetField
        /// returns null and the test fails with a NullReferenceException rather than an assertion
        /// message.
        /// </summary>
        private static object Field(object owner, string name)
            => owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);

        [Theory]
        [InlineData(ConditionType.ApplicationStart, typeof(ApplicationStartCondition))]
        [InlineData(ConditionType.DisplayPlugged, typeof(ApplicationStartCondition))]
        [InlineData(ConditionType.Barcode, typeof(BarcodeCondition))]
        [InlineData(ConditionType.InactivityFinished, typeof(InactivityFinishedCondition))]
        [InlineData(ConditionType.InactivityTimeout, typeof(InactivityTimeoutCondition))]
        public void EachConditionTypeMakesItsCondition(ConditionType type, Type expected)
        {
            var rule = Rule(type, null, ActionType.SwitchTarget, "primary");

            Assert.IsType(expected, rule);
            // The condition keeps the display name trimmed but keeps its case, unlike the action's
            // copy checked further down.
            Assert.Equal("Display1", rule.DisplayName);
        }

        [Theory]
        [InlineData(null, 120)]
        [InlineData("soon", 120)]
        [InlineData("30", 30)]
        public void InactivityTimeoutIsInSecondsWithADefault(string argument, int seconds)
        {
            var rule = Rule(ConditionType.InactivityTimeout, argument, ActionType.SwitchTarget, "primary");

            Assert.Equal(seconds, Field(rule, "_timeout"));
        }

        [Theory]
        [InlineData(ActionType.Play, typeof(SwitchTargetAction))]
        [InlineData(ActionType.SwitchTarget, typeof(SwitchTargetAction))]
        [InlineData(ActionType.ShowTarget, typeof(ShowTargetAction))]
        [InlineData(ActionType.HideTarget, typeof(HideTargetAction))]
        public void EachActionTypeMakesItsActionForTheLowerCasedDisplay(ActionType type, Type expected)
        {
            var action = Rule(ConditionType.DisplayPlugged, null, type, " primary ").Action;

            Assert.IsType(expected, action);
            // The action holds the display name trimmed and lower-cased, so " Display1 " becomes
            // "display1", while the target " primary " is only trimmed.
            Assert.Equal("display1", Field(action, "_displayName"));
            Assert.Equal("primary", Field(action, "_targetName"));
        }

        [Fact]
        public void ActionArgumentsNameTheSourceAndThePlacement()
        {
            // In "primary=>handicap" the part before => is the source target and the part after it
            // is the target to switch to.
            var switchAction = Rule(ConditionType.ApplicationStart, null, ActionType.SwitchTarget, "primary=>handicap").Action;
            Assert.Equal("primary", Field(switchAction, "_sourceTargetName"));
            Assert.Equal("handicap", Field(switchAction, "_targetName"));

            // In "popup:800x600@10;20" the name comes before the colon, width x height before the
            // @, and left;top after it.
            var showAction = Rule(ConditionType.ApplicationStart, null, ActionType.ShowTarget, "popup:800x600@10;20").Action;
            Assert.Equal("popup", Field(showAction, "_targetName"));
            Assert.Equal(new Size(800, 600), Field(showAction, "_targetSize"));
            Assert.Equal(new Point(10, 20), Field(showAction, "_targetLocation"));
        }

        [Fact]
        public void BlockActionsShowAndHideTemplateRegionsWhenTheirRuleStarts()
        {
            var sent = new List<TemplateRegionVisibilityEvent>();
            // The subscription ends with the using block, so events sent later by other tests do
            // not land in this list.
            using (EventBus.Instance.SubscribeToEvent<TemplateRegionVisibilityEvent>(SubscribingModules.All, sent.Add))
            {
                Assert.True(Rule(ConditionType.ApplicationStart, null, ActionType.ShowBlock, " news ").Start());
                // A null display shows that block actions need no display name, and "news" here
                // matches the trimmed " news " from the line above.
                Assert.True(Rule(ConditionType.ApplicationStart, null, ActionType.HideBlock, "news", display: null).Start());
            }

            // Each rule sends exactly one event, in the order started: shown, then hidden.
            Assert.Equal(new[] { "news True", "news False" }, sent.Select(e => e.BlockName + " " + e.IsVisible));
        }

        [Fact]
        public void UnsupportedTypesThrow()
        {
            // The value 99 lies outside each enum and is rejected for the condition and for the
            // action alike.
            Assert.Throws<NotSupportedException>(() => Rule((ConditionType)99, null, ActionType.SwitchTarget, "primary"));
            Assert.Throws<NotSupportedException>(() => Rule(ConditionType.ApplicationStart, null, (ActionType)99, "primary"));
        }
    }
}
