/*
 * Checks that Validation.hasValidationErrors walks nested controls, runs every Validating handler
 * and reports a cancel.
 */
using System.Windows.Forms;
using Xunit;

namespace AutoIP.Tests
{
    public class ValidationTests
    {
        [Fact]
        public void RunsEveryHandlerOfNestedControlsAndReportsACancel()
        {
            var form = new Form();
            var panel = new Panel();
            var inner = new TextBox();
            var top = new TextBox();
            panel.Controls.Add(inner);
            form.Controls.Add(panel);
            form.Controls.Add(top);
            int runs = 0;
            top.Validating += (s, e) => runs++;
            inner.Validating += (s, e) => runs++;
            Assert.False(Validation.hasValidationErrors(form.Controls));
            // The first pass runs one handler on the top box and one on the box inside the panel.
            Assert.Equal(2, runs);
            inner.Validating += (s, e) => { runs++; e.Cancel = true; };
            Assert.True(Validation.hasValidationErrors(form.Controls));
            // The second pass adds three runs, top's one and inner's two, giving 2 + 3 = 5. The
            // canceling handler therefore stops neither the other handlers nor the walk.
            Assert.Equal(5, runs);
        }
    }
}
