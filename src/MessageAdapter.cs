using System;
using System.Linq;
using System.Text;

namespace VelriTra.PopEnhance
{
    /// <summary>
    /// Allows the p-code script to communicate with external applications.
    /// </summary>
    class MessageAdapter
    {
        private PopulousProcess mProcess;
        private MemoryEditManager mMemoryEdits;
        /// <summary>
        /// Address of the flag byte that the injected script polls, with the text buffer starting
        /// one byte after it. It is 0 until Activate picks an address for the render mode and again
        /// after Deactivate, and PostMessage does nothing while it is 0.
        /// </summary>
        private uint mMessageMemory;
        private bool mActive = false;

        public MessageAdapter(PopulousProcess process)
        {
            mProcess = process;
        }

        /// <summary>
        /// Posts a message to the p-script.
        /// </summary>
        /// <param name="message">The message to send.</param>
        public void PostMessage(string message)
        {
            if (!mProcess.HasProcess)
                return;

            if (mMessageMemory == 0)
                return;

            // The text is UTF-16, cut or zero-padded to exactly 64 bytes, which is at most 32
            // characters. For example, "Hello" fills 10 bytes and leaves 54 zeros.
            byte[] messageBytes = Encoding.Unicode.GetBytes(message);
            byte[] messageBuffer = new byte[64];
            Array.Copy(messageBytes, messageBuffer, Math.Min(messageBytes.Length, 64));

            // The text is written before the flag is set to 1, so the script never sees the flag
            // while the buffer still holds older text. The script sets the flag back to 0 once it
            // takes the message.
            mProcess.WriteBytes((int)mMessageMemory + 1, messageBuffer);
            mProcess.WriteInt8((int)mMessageMemory, 1);
        }

        /// <summary>
        /// Injects the required p-scripts inside the process.
        /// </summary>
        public void Activate()
        {
            // This stops the scripts being injected twice. Deactivate clears the flag so a later
            // Activate injects again.
            if (mActive)
                return;
            if (!mProcess.HasProcess)
                return;

            // A fresh manager is made on each activation, and Deactivate reverts only the edits
            // recorded in it.
            mMemoryEdits = new MemoryEditManager(mProcess);

            if (mProcess.RenderingMode == RenderingMode.Hardware)
            {
                ActivateForHardware();
            }
            else
            {
                ActivateForSoftware();
            }
            
            mActive = true;
        }

        /// <summary>
        /// Un-injects the p-scripts.
        /// </summary>
        public void Deactivate()
        {
            if (mMemoryEdits != null)
            {
                mMemoryEdits.DeactivateAll();
            }
            mMessageMemory = 0;
            mActive = false;
        }

        /// <summary>
        /// The E8 call operands in these scripts are relative to the address each script is written
        /// at, so a script and its target address must be changed together.
        /// </summary>
        private void ActivateForSoftware()
        {
            mMessageMemory = 0x40036F;

            // P-COde Script that will execute
            // Check if there is a message to post and execute CreateInfoMessage
            byte[] script;
            script = Hack.ByteArrayMerge(
                0xB8, BitConverter.GetBytes(mMessageMemory),  // mov eax, 0x40036F
                0x80, 0x38, 0x01,                   // cmp byte ptr [eax], 1
                0x75, 0x13,                         // jnz skip
                0xC6, 0x00, 0x00,                   // mov byte ptr [eax], 0 (reset buffer)
                0x40,                               // inc eax
                0x8B, 0x0D, 0x80, 0x7F, 0x5A, 0x00, // mov ecx MessageBoxCodeCave (variable)
                0x50,                               // push eax
                0x6A, 0xFF,                         // push -1
                0xFF, 0x15, 0x18, 0xA9, 0x97, 0x00, // call CreateInfoMessage
                                                    // skip:
                0x90,                               // nop (VMCallInternal)
                0xC3);                              // ret
            mMemoryEdits.Activate(new MemorySet(0x40033A /* p_loopWorld */, script));

            // P-Code Script to get FFX Section in ECX then call 005A7F80
            // Also acquire the MessageBox text pointer.
            script = new byte[] {
                                    0xE8, 0xCA, 0x57, 0x0C, 0x00,   // call ffx.5C7BA4
                                    0x51,                           // push ecx
                                    0xE8, 0xCE, 0xFF, 0xFF, 0xFF,   // call ffx
                                    0x59,                           // pop ecx
                                    0x90, 0xC3
                                };
            mMemoryEdits.Activate(new MemorySet(0x400361 /* p_createInfoMessage */, script));

            script = new byte[] { 0xE8, 0xBE, 0x5C, 0xF4, 0xFF };
            mMemoryEdits.Activate(new MemorySet(0x4BA69E /* VMCallInternal */, script));
        }

        private void ActivateForHardware()
        {
            mMessageMemory = 0x9FE977;

            // P-COde Script that will execute
            byte[] script;
            script = Hack.ByteArrayMerge(
                0xB8, BitConverter.GetBytes(mMessageMemory),  // mov eax, 0x9FE977
                0x80, 0x38, 0x01,                   // cmp byte ptr [eax], 1
                0x75, 0x13,                         // jnz skip
                0xC6, 0x00, 0x00,                   // mov byte ptr [eax], 0 (reset buffer)
                0x40,                               // inc eax
                0x8B, 0x0D, 0x38, 0x9C, 0x59, 0x00, // mov ecx MessageBoxCodeCave (variable)
                0x50,                               // push eax
                0x6A, 0xFF,                         // push -1
                0xFF, 0x15, 0xB8, 0xC9, 0xD0, 0x00, // call CreateInfoMessage
                                                    // skip:
                0x90,                               // nop (VMCallInternal)
                0xC3);                              // ret
            // These are the same addresses as the software path. Only the message address, the
            // VMCallInternal address and the operands inside the scripts differ.
            mMemoryEdits.Activate(new MemorySet(0x40033A /* p_loopWorld */, script));

            // P-Code Script to get FFX Section in ECX then call 005A7F80
            // Also acquire the MessageBox text pointer.
            script = new byte[] {
                                    0xE8, 0x6A, 0x34, 0x0A, 0x00,   // call ffx.65D3E2
                                    0x51,                           // push ecx
                                    0xE8, 0xCE, 0xFF, 0xFF, 0xFF,   // call ffx
                                    0x59,                           // pop ecx
                                    0x90, 0xC3
                                };
            mMemoryEdits.Activate(new MemorySet(0x400361 /* p_createInfoMessage */, script));

            script = new byte[] { 0xE8, 0x81, 0xBD, 0xF5, 0xFF };
            mMemoryEdits.Activate(new MemorySet(0x4A45DB /* VMCallInternal */, script));
        }
    }
}
