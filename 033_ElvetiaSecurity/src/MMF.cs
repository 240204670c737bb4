/*
 * Passes text through a named memory-mapped region. The constructor creates or opens the region by
 * name. The write and read methods each map a view at offset zero, where one length-prefixed
 * string is written or read back. The lock orders calls on a single instance only.
 */
using System;
using System.IO;
using System.IO.MemoryMappedFiles;

namespace Elvetia.Security {

    public class MMF : IDisposable {
        private MemoryMappedFile mmf;
        private object thisLock = new Object();

        public MMF(String fileName, Int32 fileLenght = 10000) {
            // The capacity is in bytes. If a region with this name already exists, it is opened
            // instead of created.
            mmf = MemoryMappedFile.CreateOrOpen(fileName, fileLenght);
        }

        public void CreaFileMappatoInMemoria(String fileData) {
            lock (thisLock) {
                using (MemoryMappedViewStream stream = mmf.CreateViewStream()) {
                    stream.Position = 0;

                    using (BinaryWriter writer = new BinaryWriter(stream)) {
                        writer.Write(fileData);
                        writer.Flush();
                    }
                }
            }
        }

        public String LeggiFileMappatoInMemoria() {
            lock (thisLock) {
                using (MemoryMappedViewStream stream = mmf.CreateViewStream()) {
                    stream.Position = 0;

                    using (BinaryReader reader = new BinaryReader(stream)) {
                        return reader.ReadString();
                    }
                }
            }
        }

        public void Dispose() {
            if (mmf != null) {
                try {
                    mmf.Dispose();
                } catch (Exception ) { }
            }
        }
    }
}
