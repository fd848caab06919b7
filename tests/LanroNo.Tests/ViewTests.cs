/*
 * Checks that FlowDirectionHelper reports its change by property name, and that
 * VirtualSurroundControl shows a header text set after construction.
 */
using System.Windows;
using LanroNo.Controls;
using Xunit;

namespace LanroNo.Tests
{
    /// <summary>What a view shows, and what it tells the views bound to it.</summary>
    public class ViewTests
    {
        [Fact]
        public void FlowDirectionChangeNamesTheProperty()
        {
            var helper = new FlowDirectionHelper();
            string changed = null;
            helper.PropertyChanged += (sender, e) => changed = e.PropertyName;

            helper.FlowDirection = FlowDirection.RightToLeft;

            Assert.Equal("FlowDirection", changed);
        }

        [Fact]
        public void VirtualSurroundHeaderShowsTheTextSetAfterCreation()
        {
            Phone.Session("");
            var surround = new VirtualSurroundControl();

            // HeaderText is set after the constructor has run, so the header must take later
            // changes, not only its first value.
            surround.HeaderText = "Surround";

            Assert.Equal("Surround", surround.Header.Text);
        }
    }
}
