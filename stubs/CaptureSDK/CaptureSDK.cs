// Stand-in for the camera's own SDK (a device). CheckDev reports the type in CAPTURE_STANDIN_TYPE
// (0 to 4, default 0: no button device). ReadDsp and WriteDsp read and write a map of registers
// that starts with every key released (all bits set); a test may write a register to press a key.
using System;
using System.Collections.Concurrent;

namespace ObroVel
{
    public static class CaptureSDK
    {
        static readonly ConcurrentDictionary<int, int> registers = new ConcurrentDictionary<int, int>();

        public struct tagDevInfo
        {
            public int type;
        }

        public static int InitSdk()
        {
            registers.Clear();
            return 0;
        }

        public static int CheckDev(ref tagDevInfo info)
        {
            int.TryParse(Environment.GetEnvironmentVariable("CAPTURE_STANDIN_TYPE"), out info.type);
            return info.type;
        }

        public static int ReadDsp(int address, int timeout) => registers.GetOrAdd(address, 0xFFFF);

        public static int WriteDsp(int address, int value, int timeout)
        {
            registers[address] = value;
            return 0;
        }
    }
}
