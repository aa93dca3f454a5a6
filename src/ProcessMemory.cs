using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace VelriTra.PopEnhance
{
    /// <summary>
    /// Reads, writes, allocates in and suspends another process through the Windows API.
    /// </summary>
    public class ProcessMemory
    {
        private const uint PROCESS_ALL_ACCESS = 0x1F0FFF;
        private const uint MEM_COMMIT = 0x1000;
        private const uint MEM_RESERVE = 0x2000;
        private const uint MEM_RELEASE = 0x8000;
        private const uint PAGE_EXECUTE_READWRITE = 0x40;

        private Process mReadProcess;
        private IntPtr mHandle = IntPtr.Zero;

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr OpenProcess(uint desiredAccess, bool inheritHandle, int processId);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool ReadProcessMemory(IntPtr process, IntPtr baseAddress, [Out] byte[] buffer, uint size, out int bytesRead);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool WriteProcessMemory(IntPtr process, IntPtr baseAddress, byte[] buffer, uint size, out int bytesWritten);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr VirtualAllocEx(IntPtr process, IntPtr address, uint size, uint allocationType, uint protect);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool VirtualFreeEx(IntPtr process, IntPtr address, uint size, uint freeType);

        [DllImport("ntdll.dll")]
        private static extern int NtSuspendProcess(IntPtr process);

        [DllImport("ntdll.dll")]
        private static extern int NtResumeProcess(IntPtr process);

        /// <summary>
        /// Gets or sets the process that is read and written.
        /// </summary>
        public Process ReadProcess
        {
            get { return mReadProcess; }
            set { mReadProcess = value; }
        }

        /// <summary>
        /// Opens a handle to <see cref="ReadProcess"/>, closing any handle opened before.
        /// </summary>
        public void OpenProcess()
        {
            CloseHandle();
            mHandle = OpenProcess(PROCESS_ALL_ACCESS, false, mReadProcess.Id);
        }

        /// <summary>
        /// Closes the handle to the process.
        /// </summary>
        public void CloseHandle()
        {
            if (mHandle != IntPtr.Zero)
            {
                CloseHandle(mHandle);
                mHandle = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Reads size bytes at address. Bytes that could not be read stay 0.
        /// </summary>
        public byte[] ReadProcessMemory(IntPtr address, uint size, out int bytesRead)
        {
            byte[] buffer = new byte[size];
            ReadProcessMemory(mHandle, address, buffer, size, out bytesRead);
            return buffer;
        }

        /// <summary>
        /// Writes the bytes at address.
        /// </summary>
        public void WriteProcessMemory(IntPtr address, byte[] bytes, out int bytesWritten)
        {
            WriteProcessMemory(mHandle, address, bytes, (uint)bytes.Length, out bytesWritten);
        }

        /// <summary>
        /// Suspends every thread of the process.
        /// </summary>
        public void SuspendProcess()
        {
            NtSuspendProcess(mHandle);
        }

        /// <summary>
        /// Resumes the threads suspended by <see cref="SuspendProcess"/>.
        /// </summary>
        public void ResumeProcess()
        {
            NtResumeProcess(mHandle);
        }

        /// <summary>
        /// Allocates executable memory in the process.
        /// </summary>
        /// <returns>The address of the memory, or zero on failure.</returns>
        public IntPtr AllocateMemory(uint size)
        {
            return VirtualAllocEx(mHandle, IntPtr.Zero, size, MEM_COMMIT | MEM_RESERVE, PAGE_EXECUTE_READWRITE);
        }

        /// <summary>
        /// Frees memory allocated by <see cref="AllocateMemory"/>.
        /// </summary>
        public void FreeMemory(IntPtr address)
        {
            VirtualFreeEx(mHandle, address, 0, MEM_RELEASE);
        }
    }
}
