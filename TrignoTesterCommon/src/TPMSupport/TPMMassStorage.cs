using System.Text;
using System.IO;

namespace TPMSupport
{
    // Helper class for mass storage

    public class TpmMassStorage
    {
        // Windows provides the drive letter

        public string DriveLetter;

        // Helper directories and their paths are now located here

        public DirectoryInfo DataDirectory;
        public DirectoryInfo ProtocolWirelessDirectory;
        public DirectoryInfo ProtocolTetheredDirectory;
        public DirectoryInfo SoundDirectory;
        bool mLocked = false;

        // Not currently used except to pass to the unlock function

        public System.IntPtr Handle;

        // Lock the device if it is not already locked

        public void Lock()
        {
            // Lock the volume.
            if (mLocked == false)
            {
                // The flag makes repeated Lock calls only lock the volume once.
                MassStorage.LockVolume(this);
                mLocked = true;
            }
        }

        // Unlock the device if it is locked

        public void Unlock()
        {
            if (mLocked == true)
            {
                // Unlock does nothing unless this instance locked the volume.
                MassStorage.UnlockVolume(this);
                mLocked = false;
            }
        }


        // Different data is streamed and stored to the SSD for each ENR/ERS/ASF
        // To be sure that the correct ENR/ERS/ASF is loaded, read the data of the
        // .dat files for the protocol name

        public bool ContainsDataForProtocol(string protocolName)
        {
            // An empty folder contains no protocols 

            // Get all files

            FileInfo[] fileArray = DataDirectory.GetFiles();

            // Every file is checked, whatever its extension; the first match wins.
            foreach (FileInfo f in fileArray)
            {
                // Open the .dat file

                FileStream fs = File.OpenRead(f.FullName);

                // File should start with 0xFF

                if (fs.ReadByte() != 0xFF)
                {
                    // Files not starting with 0xFF are skipped, not treated as a mismatch.
                    fs.Close();
                    continue;
                }

                // Length of the packet

                int length = fs.ReadByte();

                // Data packet.  Extract the first 5 bytes after the length which indicate the data type,
                // subtype and cluster number.  Just read these and ignore.

                byte[] data = new byte[length - 5];

                // These five header bytes are counted in the length byte, so the payload is length
                // - 5 bytes, e.g. a length of 25 leaves 20 name bytes. A length under 5 makes a
                // negative array size and throws.
                for (int i = 0; i < 5; i++) fs.ReadByte();

                // read the remaining bytes of the packet

                fs.Read(data, 0, length - 5);

                // Convert the bytes to string - last element contains the ERS/ENR/protocol name

                string protocol = Encoding.ASCII.GetString(data);

                // Only the text after the last slash is compared; a name without a slash is kept
                // whole.
                protocol = protocol.Substring(protocol.LastIndexOf('/') + 1);

                fs.Close();

                // Match with requirement and return if found

                if (protocolName.Equals(protocol))
                    return true;
            }

            // An empty directory, or one with no matching file, returns false.
            return false;
        }

        // Number of data files for thumbnail.  This is the total for the 16 channels
        // multiplied by the number of sensors

        public int DataFileCount = -1;

        // Count of protocol file when transferring a wireless protocol package

        public int ProtocolWirelessFileCount = -1;
    }
}
