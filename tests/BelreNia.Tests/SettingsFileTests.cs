/*
 * Saves a FileStruct with its header filled to a temporary file and checks bytes at known offsets.
 * It then reads the file back and compares every public field.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace BelreNia.Tests
{
    public class SettingsFileTests
    {
        [Fact]
        public void SaveWritesTheFieldsInOrderAndReadGivesThemBack()
        {
            var form = new FormUnderTest();
            var saved = new FileStruct();
            form.Set("ConfigFile", saved);
            form.Set("PrinterId", "7");
            form.Set("TypeId", "3");
            form.Set("ConnectionType", 2);
            form.Call("FillFileHeader");
            saved.btDeviceName[12] = 0x41;
            saved.dataReserved[56] = 0x5A;
            string path = Path.GetTempFileName();
            try
            {
                form.Call("SaveConfigFile", path);

                byte[] bytes = File.ReadAllBytes(path);
                Assert.Equal(390, bytes.Length);
                // Bytes 6 to 9 match what EncodeNibbles gives for 390, the file's length. Printer
                // id "7" and type id "3" appear as 0,0,0,7 and 0,0,0,3, on either side of
                // connection type 2.
                Assert.Equal(new byte[] { 0x13, 0x28, 0, 0, 1, 0, 0, 1, 8, 6, 0, 0, 0, 7, 2, 0, 0, 0, 3 }, bytes.Take(19));
                Assert.Equal(0x29, bytes[30]);
                // The marks set above show that btDeviceName starts at byte 83 and that
                // dataReserved[56] is the file's last byte.
                Assert.Equal(0x41, bytes[83 + 12]);
                Assert.Equal(0x5A, bytes[389]);

                object[] args = { path, new FileStruct() };
                Assert.True((bool)form.Call("ReadConfigFile", args));
                var read = (FileStruct)args[1];
                foreach (var field in typeof(FileStruct).GetFields())
                {
                    // xUnit compares array fields element by element, so any field misplaced on
                    // save or read fails here.
                    Assert.Equal(field.GetValue(saved), field.GetValue(read));
                }
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
