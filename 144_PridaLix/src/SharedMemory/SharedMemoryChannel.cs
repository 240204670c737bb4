/*
 * Passes one length-prefixed string between processes through a named 10000-byte memory-mapped
 * region. Each write and read first waits on a named mutex, then works from offset zero of a new
 * view. A write overwrites the previous message, and a read returns the latest message without
 * clearing it. Errors are swallowed.
 */
using System.IO.MemoryMappedFiles;
using System.IO;
using System;
using System.Security.AccessControl;
using System.Threading;

namespace SharedMemory
{
    class SharedMemoryChannel
    {

        private MemoryMappedFile mappedFile;

        public SharedMemoryChannel(string name)
        {
            // CreateOrOpen lets the first process create the region and later processes attach to
            // it by name.
            mappedFile = MemoryMappedFile.CreateOrOpen(name, 10000L);

        }

        public void WriteMessage(string message, string mutexName = "MutexMMF")
        {
            try
            {
                using (var mutex = new Mutex(false, mutexName))
                {
                    // When this exception is thrown, the thread still owns the mutex, so the code
                    // continues and releases it afterwards.
                    try { mutex.WaitOne(); } catch (AbandonedMutexException) { }
                    try
                    {
                        using (var videoStream = mappedFile.CreateViewStream())
                        {
                            BinaryWriter cfidnf = new BinaryWriter(videoStream);
                            // The string is written with its byte length in front, and ReadString
                            // uses that length to find where the message ends.
                            cfidnf.Write(message);
                            cfidnf.Flush();
                        }
                    }
                    finally
                    {
                        mutex.ReleaseMutex();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public String ReadMessage(string mutexName = "MutexMMF")
        {
            try
            {
                using (var mutex = new Mutex(false, mutexName))
                {
                    try { mutex.WaitOne(); } catch (AbandonedMutexException) { }
                    try
                    {
                        using (var videoStream = mappedFile.CreateViewStream())
                        {
                            BinaryReader reader = new BinaryReader(videoStream);
                            return reader.ReadString();
                        }
                    }
                    finally
                    {
                        // Releasing in finally means a failed read does not leave other processes
                        // blocked.
                        mutex.ReleaseMutex();
                    }
                }
            }
            catch (Exception)
            {
                return string.Empty;

            }
        }
    }
}
