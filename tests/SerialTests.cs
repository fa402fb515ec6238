/*
 * Both a wrong serial and an empty string must be refused, and neither may leave a serial number
 * stored.
 */
using Xunit;

namespace Tokiroku
{
    public class SerialTests
    {
        [Fact]
        public void WrongOrEmptySerialIsRefusedAndNotStored()
        {
            foreach (string serStr in new[] { "ABCD-1234-WRONG", string.Empty })
            {
                Assert.False(EnvClass.CheckAndSetSerNo(serStr));
                Assert.Null(EnvClass.GetMyRegKeyValues().serialNumber);
            }
        }
    }
}
