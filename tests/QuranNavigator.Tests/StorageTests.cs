/*
 * Round-trips data through the Cab archive and the Data file in a temporary qn-tests folder. Cab
 * tests pack files, then read them back by name and by index, and export one file or all of them,
 * both uncompressed and compressed, with an empty file among them. A packed name that climbs out
 * of the folder must not be written outside it. Data tests add rows and read them back in order;
 * after a wrong password, the file can be written again.
 */
using System.IO;
using System.Text;
using Xunit;

namespace QuranNavigator.Tests
{
    public class StorageTests
    {
        /// <summary>
        /// Creates the shared folder on each call; fixed names let later runs reuse and overwrite
        /// the same files.
        /// </summary>
        private static string Temp(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "qn-tests");
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }

        [Fact]
        public void CabGivesPackedFilesBackByNameAndIndex()
        {
            // The trailing separator makes dir.Length the prefix that compactFile cuts, so the
            // stored names are "1.txt" and "2.txt".
            string dir = Temp("cab") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            byte[] first = Encoding.UTF8.GetBytes("1:1\r\n1:2");
            byte[] second = new byte[300];
            // 300 bytes counting 0 to 255 and wrapping give content that is not text.
            for (int i = 0; i < second.Length; i++) second[i] = (byte)i;
            File.WriteAllBytes(dir + "1.txt", first);
            File.WriteAllBytes(dir + "2.txt", second);
            string archive = Temp("test.cab");

            Cab cab = new Cab();
            // false packs without compression; the second pack below passes true and reports
            // isCompress.
            cab.compactFile(new[] { dir + "1.txt", dir + "2.txt" }, archive, "pw", false, dir.Length);
            Cab.CabInfo info = cab.getCabInfo(archive, "pw");

            Assert.True(info.isReady);
            Assert.Equal(2, info.count);
            Assert.Equal(first, cab.ExportRawString(info, "1.txt"));
            Assert.Equal(second, cab.ExportRawString(info, 1));
            // An unknown name or an index equal to count gives null rather than throwing.
            Assert.Null(cab.ExportRawString(info, "3.txt"));
            Assert.Null(cab.ExportRawString(info, 2));

            string one = Temp("one"), all = Temp("all");
            foreach (string folder in new[] { one, all })
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
            Assert.True(cab.ExportFile(info, one, "2.txt"));
            Assert.Equal(second, File.ReadAllBytes(Path.Combine(one, "2.txt")));
            cab.ExportFiles(info, all);
            Assert.Equal(first, File.ReadAllBytes(Path.Combine(all, "1.txt")));
            Assert.Equal(second, File.ReadAllBytes(Path.Combine(all, "2.txt")));

            // compactFile keeps its temp file on the desktop, which a test host may lack.
            Directory.CreateDirectory(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop));
            // An empty file between two others checks that a zero-length entry does not shift its
            // neighbours.
            File.WriteAllBytes(dir + "0.txt", new byte[0]);
            cab.compactFile(new[] { dir + "1.txt", dir + "0.txt", dir + "2.txt" }, archive, "pw", true, dir.Length);
            info = cab.getCabInfo(archive, "pw");
            Assert.True(info.isCompress);
            Assert.Equal(second, cab.ExportRawString(info, "2.txt"));
            Assert.Empty(cab.ExportRawString(info, "0.txt"));
            // Removed so ExportFiles must write every file again from the compressed archive.
            Directory.Delete(all, true);
            Assert.True(cab.ExportFile(info, one, "0.txt"));
            cab.ExportFiles(info, all);
            Assert.Empty(File.ReadAllBytes(Path.Combine(one, "0.txt")));
            Assert.Empty(File.ReadAllBytes(Path.Combine(all, "0.txt")));
            Assert.Equal(first, File.ReadAllBytes(Path.Combine(all, "1.txt")));
            Assert.Equal(second, File.ReadAllBytes(Path.Combine(all, "2.txt")));
        }

        [Fact]
        public void CabWritesNothingOutsideTheFolder()
        {
            string dir = Temp("in") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            File.WriteAllText(Temp("up.txt"), "up");
            string archive = Temp("up.cab");
            Cab cab = new Cab();
            // With the prefix cut, the stored name keeps its "..\\" part.
            cab.compactFile(new[] { dir + "..\\up.txt" }, archive, "pw", false, dir.Length);
            Cab.CabInfo info = cab.getCabInfo(archive, "pw");
            Assert.Equal("..\\up.txt", info.Files[0].Fullpath);
            string folder = Temp("out"), outside = Temp("up.txt");
            // Deleted first, so any write by the exports would show as an existing file.
            File.Delete(outside);
            cab.ExportFiles(info, folder);
            cab.ExportFile(info, folder, 0);
            Assert.False(File.Exists(outside));
        }

        [Fact]
        public void DataFileGivesRowsBackInOrder()
        {
            string file = Temp("test.db");
            Data db = new Data();
            db.CreateDataBase(file, "pw", 2, false);
            Data.DBInfo info = db.getDBInfo(file, "pw");
            Assert.True(info.isReady);
            info.openDB();
            info.addItem(new[] { "Al-Fatihah", "7" });
            info.addItem(new[] { "Al-Baqarah", "286" });
            info.closeDB();

            info = db.getDBInfo(file, "pw");
            Assert.Equal(2, info.count);
            info.openDB();
            Assert.Equal(new[] { "Al-Fatihah", "7" }, info.Field());
            info.moveNext();
            Assert.Equal(new[] { "Al-Baqarah", "286" }, info.Field());
            info.closeDB();
        }

        [Fact]
        public void DataFileIsFreedAfterAWrongPassword()
        {
            string file = Temp("locked.db");
            Data db = new Data();
            db.CreateDataBase(file, "pw", 2, false);
            // Unattended captures the password message instead of letting it block the test.
            Assert.Contains("Incorrect Password", Board.Unattended(() => Assert.False(db.getDBInfo(file, "other").isReady)));
            // The write succeeds only if getDBInfo released the file after refusing the password.
            File.WriteAllText(file, "");
        }
    }
}
