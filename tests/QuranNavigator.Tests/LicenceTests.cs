using QuranNavigator;
using Xunit;

namespace QuranNavigator.Tests
{
    public class LicenceTests
    {
        [Fact]
        public void NoSerialKeepsTheGateShut()
        {
            QuranSetting.Default.SerialNumber = "";
            Assert.Equal(0, Quran.chkSerial());
            Assert.False(Quran.SerialOK);
            Assert.False(Quran.ActiveOK);
            Assert.NotEqual("", QuranSetting.Default.ComputerID);
        }

        [Fact]
        public void MalformedSerialKeepsTheGateShut()
        {
            QuranSetting.Default.SerialNumber = Board.NotAKey;
            QuranSetting.Default.ActivationNumber = "0000000000000000";
            Assert.Equal(0, Quran.chkSerial());
            Assert.False(Quran.SerialOK);
            Assert.False(Quran.ActiveOK);
            QuranSetting.Default.ActivationNumber = "";
        }
    }
}
