/*
 * Describes a fixed-width record as a set of byte arrays: a two-byte header marker, a block of
 * metadata fields, a block of setting fields, and a one-byte footer marker. The header and footer
 * get their values at declaration. Every other array is allocated zero-filled in the constructor
 * at its own width, so a new instance already has each field at its final length and only its
 * contents remain to be filled.
 */
namespace BelreNia
{
    /// <summary>
    /// ファイル保存データ構造
    /// </summary>
    public class FileStruct
    {
        /// <summary>
        /// Set at declaration rather than in the constructor, so these two bytes are present as
        /// soon as the object exists.
        /// </summary>
        public byte[] fileHeader = new byte[2] { 0x13, 0x28 };
        public byte[] fileVer;
        public byte[] fileSize;
        public byte[] printerId;
        public byte[] connectType;
        public byte[] typeId;
        public byte[] Reserved;
        public byte[] fileFooter = new byte[1] { 0x29 };

        public byte[] iOSAutoConnection;
        public byte[] securityMode;
        public byte[] profileMode;
        public byte[] inquiryResponse;
        public byte[] btDeviceName;
        public byte[] pinCode;
        public byte[] DHCPTimeout;
        public byte[] saveDHCP;
        public byte[] receiveTimeout;
        public byte[] iSerialNumber;
        public byte[] baudRate;
        public byte[] parity;
        public byte[] busyControl;
        public byte[] flowControl;
        public byte[] printerBusy;
        public byte[] hostBusy;
        public byte[] Break;
        public byte[] busyThreshold;
        public byte[] associationModel;
        /// <summary>
        /// Padding at the end of the settings block; its 57 bytes bring that block to its stated
        /// total.
        /// </summary>
        public byte[] dataReserved;

        public FileStruct()
        {
            // Widths are fixed here. fileHeader through Reserved total 30 bytes, iOSAutoConnection
            // through dataReserved total 359, and the footer adds 1, for 390 in all.
            fileVer = new byte[4];
            fileSize = new byte[4];
            printerId = new byte[4];
            connectType = new byte[1];
            typeId = new byte[4];
            Reserved = new byte[11];
            iOSAutoConnection = new byte[13];
            securityMode = new byte[13];
            profileMode = new byte[13];
            inquiryResponse = new byte[13];
            btDeviceName = new byte[44];
            pinCode = new byte[28];
            DHCPTimeout = new byte[14];
            saveDHCP = new byte[13];
            receiveTimeout = new byte[14];
            iSerialNumber = new byte[20];
            baudRate = new byte[13];
            parity = new byte[13];
            busyControl = new byte[13];
            flowControl = new byte[13];
            printerBusy = new byte[13];
            hostBusy = new byte[13];
            Break = new byte[13];
            busyThreshold = new byte[13];
            associationModel = new byte[13];
            dataReserved = new byte[57];
        }
    }
}
