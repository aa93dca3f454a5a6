/*
 * Writes chosen bytes into the game's memory and undoes it: Activate saves the bytes it covers
 * before writing, and Deactivate writes that saved copy back, so Process must be set before either
 * call.
 */
namespace VelriTra.PopEnhance
{
    /// <summary>
    /// Writes bytes at an address and puts back what stood there on deactivation.
    /// </summary>
    public class MemorySet : IMemoryEdit
    {
        private PopulousProcess mProcess;
        private uint mAddress;
        /// <summary>
        /// Protected so CodeReplacement can copy its code over the filler after this constructor
        /// runs.
        /// </summary>
        protected byte[] mBytes;
        private byte[] mOriginalBytes;

        public MemorySet(uint address, byte[] bytes)
        {
            mAddress = address;
            mBytes = bytes;
        }

        /// <summary>
        /// Writes count copies of value.
        /// </summary>
        public MemorySet(uint address, byte value, int count)
            : this(address, new byte[count])
        {
            // Value 0x90 with count 3 gives 90 90 90.
            for (int i = 0; i < count; i++)
            {
                mBytes[i] = value;
            }
        }

        public PopulousProcess Process
        {
            get { return mProcess; }
            set { mProcess = value; }
        }

        public void Activate()
        {
            mOriginalBytes = mProcess.GetBytes((int)mAddress, mBytes.Length);
            mProcess.WriteBytes((int)mAddress, mBytes);
        }

        public void Deactivate()
        {
            mProcess.WriteBytes((int)mAddress, mOriginalBytes);
        }
    }
}
