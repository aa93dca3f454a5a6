using System.Text;

namespace VelriTra.PopEnhance
{
    /// <summary>
    /// Sets a language to the specified language.
    /// </summary>
    public class SetLanguage : IMemoryEdit
    {
        private PopulousProcess mProcess;
        private uint mIDX;
        private string mText;

        private uint mNewTextAddress;
        private uint mOriginalTextAddress;

        public SetLanguage(uint idx, string text)
        {
            mIDX = idx;
            mText = text;
        }

        /// <summary>
        /// This constructor leaves the index and text unset, and the other leaves the process
        /// unset. Process must be assigned before Activate.
        /// </summary>
        public SetLanguage(PopulousProcess process)
        {
            mProcess = process;
        }

        public void Activate()
        {
            // UTF-16 needs two bytes per character plus room for a terminator, so "Hi" allocates 6
            // bytes and writes 4.
            mNewTextAddress = mProcess.AllocateMemory((uint)((mText.Length + 1) * 2));
            mProcess.WriteBytes((int)mNewTextAddress, Encoding.Unicode.GetBytes(mText));

            // The old pointer is saved before it is replaced so that Deactivate can restore it.
            mOriginalTextAddress = (uint)mProcess.GetInt32((int)GetTextPointerAddress());
            mProcess.WriteInt32((int)GetTextPointerAddress(), mNewTextAddress);
        }

        public void Deactivate()
        {
            // The pointer is restored first and the memory freed after, so the table never points
            // at freed memory.
            mProcess.WriteInt32((int)GetTextPointerAddress(), mOriginalTextAddress);
            mProcess.FreeMemory(mNewTextAddress);
        }
        
        private uint GetTextPointerAddress()
        {
            // Each entry is a four-byte pointer, so index 3 lands at the table base plus 12.
            return mProcess.RA(0x95B140, 0x972BA8) + (mIDX * 4);
        }

        public PopulousProcess Process
        {
            get { return mProcess; }
            set { mProcess = value; }
        }
    }
}
