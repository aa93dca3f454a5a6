using System;
using System.Linq;
using System.Text;

namespace VelriTra.PopEnhance
{
    /// <summary>
    /// Shows on-screen messages by injecting drawing code into the game and passing text through a
    /// block of memory allocated in the game process.
    /// </summary>
    class OldMessageAdapter
    {
        private PopulousProcess mProcess;
        private MemoryEditManager mMemoryEdits = null;
        private bool mActive = false;
        /// <summary>
        /// Game-side address of that block, 0 while unallocated. Byte 0 is the pending flag and
        /// bytes 1 to 64 hold the UTF-16 text.
        /// </summary>
        private uint mMessageMemory;

        public OldMessageAdapter(PopulousProcess process)
        {
            mProcess = process;
        }

        /// <summary>
        /// Posts a message, displayed at the top-left corner of the screen. Messages are
        /// not queued and are replaced if not displayed resulting in all previous messages
        /// being lost. The message is limited to 32 letters. <paramref name="message" />
        /// can be  multiline. 
        /// </summary>
        /// <param name="message">The message to post</param>
        public void PostMessage(string message)
        {
            if (!mProcess.HasProcess)
                return;
            if (mMessageMemory == 0)
                return;
            // Convert to 16-bit words and limit to 64 bytes (32 chars)
            byte[] msgbuf = Encoding.Unicode.GetBytes(message);
            byte[] buf = new byte[64];
            // The buffer starts zeroed, so short text is zero-padded and clears leftovers of a
            // longer earlier message; "Hi" fills 4 bytes and 60 stay zero.
            Array.Copy(msgbuf, buf, Math.Min(msgbuf.Length, 64));

            // The text is written before the flag is set, so the flag never marks text that is
            // still being written.
            mProcess.WriteBytes((int)mMessageMemory + 1, buf);
            mProcess.WriteInt8((int)mMessageMemory, 1);
        }

        public void Activate()
        {
            if (mActive)
            {
                return;
            }
            if (!mProcess.HasProcess)
            {
                // mActive stays false here so a later call can retry.
                return;
            }
            mMemoryEdits = new MemoryEditManager(mProcess);
            // 0x80 bytes holds the flag plus 64 text bytes. The block must exist before the code
            // is built, because its address is embedded in it.
            mMessageMemory = mProcess.AllocateMemory(0x80);
            if (mProcess.RenderingMode == RenderingMode.Software)
            {
                byte[] injectMessage = Hack.ByteArrayMerge(
                    0x56,                       // push   %esi
                    0x51,                       // push   %ecx
                    0xBE, BitConverter.GetBytes(mMessageMemory), // mov    [size],%esi
                    0x80, 0x3E, 0x01,           // cmpb   0x1,(%esi)
                    0x75, 0x1a,                 // jne    4_812a0
                    0xC6, 0x06, 0x00,           // movb   $0x0,(%esi)            ; 4_8129D
                    0x8B, 0x0D, 0x80, 0x7F, 0x5A, 0x00,     // mov    0x5a7f80,%ecx
                    0x6A, 0x00,                 // push   $0x0
                    0x6A, 0x00,                 // push   $0x0
                    0x68, BitConverter.GetBytes(mMessageMemory + 1),            // push   [size] + 1
                    0x6A, 0xFF,                 // push   $0xffffffff
                    0xFF, 0x15, 0x18, 0xA9, 0x97, 0x00,    // call DWORD PTR __imp__DrawTextA@24
                    0x59,                       // pop    %ecx     ; 4_812a0
                    0x5E);                      // pop    %esi
                mMemoryEdits.Activate(new CodeInjection(0x4BB274, 5, injectMessage));
            }
            else
            {
                byte[] injectMessage = Hack.ByteArrayMerge(
                    0x56,                       // push   %esi
                    0x51,                       // push   %ecx
                    0xBE, BitConverter.GetBytes(mMessageMemory), // mov    [size],%esi
                    0x80, 0x3E, 0x01,           // cmpb   0x1,(%esi)
                    0x75, 0x1a,                 // jne    4_812a0
                    0xC6, 0x06, 0x00,           // movb   $0x0,(%esi)            ; 4_8129D
                    0x8B, 0x0D, 0x38, 0x9C, 0x59, 0x00,    // mov    0x599c38,%ecx
                    0x6A, 0x00,                 // push   $0x0
                    0x6A, 0x00,                 // push   $0x0
                    0x68, BitConverter.GetBytes(mMessageMemory + 1),             // push   [size] + 1
                    0x6A, 0xFF,                 // push   $0xffffffff
                    0xFF, 0x15, 0xb8, 0xc9, 0xd0, 0x00,     // call DWORD PTR __imp__DrawTextA@24
                    0x59,                       // pop    %ecx     ; 4_812a0
                    0x5E);                      // pop    %esi
                mMemoryEdits.Activate(new CodeInjection(0x4A4B86, 5, injectMessage));
            }
            mActive = true;
        }

        public void Deactivate()
        {
            if (mMemoryEdits != null)
            {
                // Remove the injected code before freeing the block it reads from.
                mMemoryEdits.DeactivateAll();
            }
            if (mMessageMemory != 0)
            {
                mProcess.FreeMemory(mMessageMemory);
                // Zero turns PostMessage into a no-op and stops a repeat call from freeing twice.
                mMessageMemory = 0;
            }
            mActive = false;
        }
    }
}
