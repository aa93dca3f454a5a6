namespace VelriTra.PopEnhance
{
    /// <summary>
    /// Swaps a run of bytes between two addresses; deactivating swaps them back.
    /// </summary>
    public class MemorySwap : IMemoryEdit
    {
        private PopulousProcess mProcess;
        private uint mFirst;
        private uint mSecond;
        private int mSize;

        public MemorySwap(uint first, uint second, int size)
        {
            mFirst = first;
            mSecond = second;
            mSize = size;
        }

        public PopulousProcess Process
        {
            get { return mProcess; }
            set { mProcess = value; }
        }

        /// <summary>
        /// Both runs are read before either is written. Process must be set first.
        /// </summary>
        public void Activate()
        {
            byte[] first = mProcess.GetBytes((int)mFirst, mSize);
            byte[] second = mProcess.GetBytes((int)mSecond, mSize);
            mProcess.WriteBytes((int)mFirst, second);
            mProcess.WriteBytes((int)mSecond, first);
        }

        public void Deactivate()
        {
            // Swapping twice restores both runs, so undoing is the same step.
            Activate();
        }
    }
}
