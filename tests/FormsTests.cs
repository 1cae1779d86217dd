using System.Diagnostics;
using System.Windows.Forms;
using Xunit;

namespace Veltetec.Tests
{
    public class FormsTests
    {
        /// <summary>
        /// CommonTool.ShowAlert shows FormInformation modally; its count-down closes it by itself
        /// with OK after the given seconds.
        /// </summary>
        [Fact]
        public void ShowAlertClosesWithOkWhenTheCountDownEnds()
        {
            Stopwatch watch = Stopwatch.StartNew();
            DialogResult result = CommonTool.ShowAlert("test", cover: false, countDown: 1);
            Assert.Equal(DialogResult.OK, result);
            Assert.InRange(watch.ElapsedMilliseconds, 500, 10000);
        }
    }
}
