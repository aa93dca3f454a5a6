using System;

namespace VelriTra.PopEnhance
{
    /// <summary>
    /// Runs code at an address by jumping to a cave allocated in the game. The cave holds the
    /// code, then the bytes the jump displaced, then a jump back to the instruction after them.
    /// </summary>
    public class CodeInjection : IMemoryEdit
    {
        private PopulousProcess mProcess;
        private uint mAddress;
        private int mLength;
        private byte[] mCode;
        private uint mCave;
        private CodeReplacement mJump;

        /// <param name="address">Where the jump to the cave is written.</param>
        /// <param name="length">How many bytes the jump displaces, at least 5.</param>
        /// <param name="code">The code to run before the displaced bytes.</param>
        public CodeInjection(uint address, int length, byte[] code)
        {
            mAddress = address;
            mLength = length;
            mCode = code;
        }

        public PopulousProcess Process
        {
            get { return mProcess; }
            set { mProcess = value; }
        }

        public void Activate()
        {
            byte[] displaced = mProcess.GetBytes((int)mAddress, mLength);
            mCave = mProcess.AllocateMemory((uint)(mCode.Length + mLength + 5));

            // 0xE9 is a relative jmp, counted from the end of its own 5 bytes.
            uint jumpBack = mCave + (uint)(mCode.Length + mLength);
            mProcess.WriteBytes((int)mCave, Hack.ByteArrayMerge(
                mCode, displaced, 0xE9, BitConverter.GetBytes(mAddress + (uint)mLength - (jumpBack + 5))));

            mJump = new CodeReplacement(mAddress, mLength,
                Hack.ByteArrayMerge(0xE9, BitConverter.GetBytes(mCave - (mAddress + 5))));
            mJump.Process = mProcess;
            mJump.Activate();
        }

        public void Deactivate()
        {
            mJump.Deactivate();
            mProcess.FreeMemory(mCave);
        }
    }
}
