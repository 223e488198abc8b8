using System.Collections;
using System.Drawing;
using System.Text;
using Xunit;

namespace TelneRio.Tests
{
    public class HelperTests
    {
        [Fact]
        public void CalculateCrcIsXmodem()
        {
            byte[] data = Encoding.ASCII.GetBytes("123456789");
            Assert.Equal(0x31C3, Helper.CalculateCrc(data, (ushort)data.Length));
            Assert.Equal(0, Helper.CalculateCrc(new byte[] { 0 }, 1));
        }
    }
}
