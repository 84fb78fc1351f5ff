// Stand-in for HASPSERVLib, the hardware licence key server's COM library. A licence check: this
// stand-in always refuses (no feature is enabled, the key id is 0), so the program's own start ends
// at its "PortlockError" message.
namespace HASPSERVLib
{
    public interface HaspServer
    {
        int IsFeatureEnabled(int feature, int status);
        int GetKeyID();
    }

    public class HaspServerClass : HaspServer
    {
        public int IsFeatureEnabled(int feature, int status)
        {
            return 0;
        }

        public int GetKeyID()
        {
            return 0;
        }
    }
}
