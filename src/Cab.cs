/*
 * Packs a list of files into one archive file and reads them back out. File contents and the name
 * list pass through the password-keyed EncodeSd transform, and contents can also be
 * gzip-compressed per file. compactFile writes these parts in order: a 4-byte stamp, the encoded
 * 25-byte check block, the compress flag, the file count, each file's stored bytes, one int size
 * per file, the ';'-joined UTF-16 name list, and a 16-byte trailer of four offsets. getCabInfo
 * must run first: it checks stamp and password, then rebuilds every entry's name, stored size and
 * start offset into a CabInfo. The Export methods take that CabInfo and decode single entries to
 * disk or memory.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;

namespace QuranNavigator
{
    public class Cab
    {
        /// <summary>
        /// Written raw as the first int32 of every archive; isFileFormat rejects any file whose
        /// first four bytes differ. Data uses a different value, so its database files fail this
        /// check.
        /// </summary>
        int _stamp = 987654321;
        /// <summary>
        /// compactFile stores an EncodeSd-encoded copy of this block right after the stamp, and
        /// isPasswordOK decodes it and compares its first 8 bytes back to this array. Its Length of
        /// 25 also fixes the header offsets of the compress flag (29) and the file count (30).
        /// </summary>
        byte[] crypto = new byte[] { 0, 11, 22, 33, 44, 55, 66, 77, 88, 99, 110, 121, 132, 143, 154, 165, 176, 187, 198, 209, 220, 231, 242, 253, 0 };//25 bytes only
        /// <summary>
        /// Returned by getCabInfo and passed by value to every Export method. isReady is true only
        /// when isCab (stamp matched) and isPassword (check block decoded) both hold, and Files,
        /// count and the four offsets are filled only then. The four start and size fields are
        /// copied from the archive's 16-byte trailer.
        /// </summary>
        public struct CabInfo
        {
            public string src;
            public string password;
            public _FileInfo[] Files;
            public int count;
            public bool isCab;
            public bool isPassword;
            public bool isCompress;
            public bool isReady;
            public int startContentFile;
            public int startFileSize;
            public int startFilename;
            public int FilenameSize;
        }
        /// <summary>
        /// One archive entry. Fullpath is the relative path stored in the name list, e.g. a\b.txt;
        /// FilePath is its directory part with the trailing backslash (a\) and FileName is the name
        /// plus extension (b.txt). size is the stored length inside the archive, after compression
        /// and encoding, not the extracted length.
        /// </summary>
        public struct _FileInfo
        {
            public string Fullpath;
            public string FileName;
            public string FilePath;
            public int startPos;//for extraction->open the main file read from fs.seek(startPos,SeekOrigin()) read fs.read(..)
            public int size;
        }
        /// <summary>
        /// Looks the name up case-insensitively with getCabID and extracts that entry under path. A
        /// true result means only that the name was found, because the integer overload can still
        /// decline to write a target that resolves outside path.
        /// </summary>
        public bool ExportFile(CabInfo usercab, string path, string filename)
        {
            if (!(usercab.isReady))
            {
                return false;
            }
            int cabID = getCabID(usercab, filename);
            if (cabID > -1)
            {
                ExportFile(usercab, path, cabID);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Name-based form of the in-memory export: resolves the entry with getCabID and returns
        /// its decoded and decompressed bytes, or null when the archive is not ready or no entry
        /// matches.
        /// </summary>
        public byte[] ExportRawString(CabInfo usercab, string filename)
        {
            if (!(usercab.isReady))
            {
                return null;
            }
            int cabID = getCabID(usercab, filename);
            if (cabID > -1)
            {
                return ExportRawString(usercab, cabID);
            }
            return null;
        }
        /// <summary>
        /// Any index outside 0..count-1 returns null; with count 3, cabID 3 fails the test cabID
        /// &gt; 2. Otherwise the entry's stored bytes are read straight from usercab.src.
        /// </summary>
        public byte[] ExportRawString(CabInfo usercab, int cabID)
        {
            if (!(usercab.isReady) || cabID < 0 || cabID > usercab.count - 1)
            {
                return null;
            }

            return extractFile2Byte(usercab.src, usercab.Files[cabID].startPos, usercab.Files[cabID].size, usercab.password, usercab.isCompress);
        }
        /// <summary>
        /// Writes entry no to path joined with its stored relative path, creating directories as
        /// needed. A target that isInsideFolder rejects, such as one whose stored path climbs out
        /// with parent references, is skipped without any signal. no is used directly as an index,
        /// so it must lie within 0..count-1.
        /// </summary>
        public void ExportFile(CabInfo usercab, string path, int no)
        {
            if (!(usercab.isReady))
            {
                return;
            }
            string target = path + "\\" + usercab.Files[no].Fullpath;
            if (!isInsideFolder(path, target))
            {
                return;
            }
            extractFile(usercab.src, target, usercab.Files[no].startPos, usercab.Files[no].size, usercab.password, usercab.isCompress);
        }
        /// <summary>
        /// Resolves both paths with Path.GetFullPath, which collapses "." and ".." segments, then
        /// requires the target to start with the folder plus a separator, ignoring case. Example:
        /// folder C:\out and target C:\out\..\x.txt resolve to C:\out\ and C:\x.txt, so the result
        /// is false. The separator at the end keeps a sibling such as C:\outer\x.txt from matching
        /// C:\out.
        /// </summary>
        private static bool isInsideFolder(string folder, string target)
        {
            string root = Path.GetFullPath(folder + "\\");
            // Re-adds the separator if GetFullPath dropped it, so the prefix test below ends at a
            // directory boundary.
            if (!root.EndsWith("\\") && !root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root = root + "\\";
            }
            string full = Path.GetFullPath(target);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Extracts every entry in index order under path and skips those whose target lies outside
        /// it. After every 100th entry (x = 99, 199, ...) Application.DoEvents lets the window
        /// handle pending messages during long runs.
        /// </summary>
        public void ExportFiles(CabInfo usercab, string path)
        {
            if (!(usercab.isReady))
            {
                return;
            }
            for (int x = 0; x < usercab.count; x++)
            {
                string target = path + "\\" + usercab.Files[x].Fullpath;
                if (isInsideFolder(path, target))
                {
                    extractFile(usercab.src, target, usercab.Files[x].startPos, usercab.Files[x].size, usercab.password, usercab.isCompress);
                }
                if ((x + 1) % 100 == 0)
                {
                    Application.DoEvents();
                }

            }
        }
        /// <summary>
        /// Linear scan comparing lower-cased stored paths with the lower-cased argument, so case is
        /// ignored, and with duplicate names the lowest index wins. The argument must be the
        /// relative path as stored, e.g. a\b.txt, not a bare file name. Returns -1 when the archive
        /// is not ready or nothing matches.
        /// </summary>
        public int getCabID(CabInfo usercab, string filename)
        {
            if (!(usercab.isReady))
            {
                return -1;
            }
            for (int x = 0; x < usercab.count; x++)
            {
                if (usercab.Files[x].Fullpath.ToLower() == filename.ToLower())
                {
                    return x;
                }
            }
            return -1;
        }
        /// <summary>
        /// Seeks to an absolute offset and reads a little-endian int32, leaving fs just past it.
        /// The helpers never close their BinaryReader, because closing it would also close fs,
        /// which callers keep using.
        /// </summary>
        private int ReadInt32(FileStream fs, int Position)
        {
            BinaryReader br = new BinaryReader(fs);
            fs.Position = Position;
            return br.ReadInt32();
        }
        private bool ReadBool(FileStream fs, int Position)
        {
            BinaryReader br = new BinaryReader(fs);
            fs.Position = Position;
            return br.ReadBoolean();
        }
        /// <summary>
        /// BinaryReader.ReadBytes returns fewer than count bytes near the end of the file;
        /// isPasswordOK guards its loop for that case.
        /// </summary>
        private byte[] ReadBytes(FileStream fs, int Position, int count)
        {
            BinaryReader br = new BinaryReader(fs);
            fs.Position = Position;
            return br.ReadBytes(count);
        }
        /// <summary>
        /// A file shorter than 4 bytes counts as stamp 0 and is rejected without a read. A mismatch
        /// also shows a message box, so callers do not report it again.
        /// </summary>
        private bool isFileFormat(FileStream fs)
        {
            int val = fs.Length < 4 ? 0 : ReadInt32(fs, 0);
            if (val == _stamp)
            {
                return true;
            }
            MessageBox.Show("Unsupport File Format");
            return false;
        }
        /// <summary>
        /// Path overload: opens the file only for the stamp check and closes it again.
        /// </summary>
        private bool isFileFormat(string compactFile)
        {
            FileStream fs = new FileStream(compactFile, FileMode.Open, FileAccess.Read);
            bool ok = isFileFormat(fs);
            fs.Close();
            return ok;
        }
        /// <summary>
        /// Decodes the 25 bytes after the stamp with the supplied password and accepts it only if
        /// the first 8 decoded bytes equal crypto. A short file yields fewer bytes, and the bounds
        /// test then marks the check as failed instead of throwing. A failure shows a message box.
        /// </summary>
        private bool isPasswordOK(FileStream fs, string password)
        {
            int lng = crypto.Length;
            byte[] bytes = ReadBytes(fs, 4, lng);
            EncodeSd(bytes, password, true);
            bool passwordOK = true;
            for (int x = 0; x < 8; x++)
            {
                if (x >= bytes.Length || bytes[x] != crypto[x])
                {
                    passwordOK = false;
                }
            }
            if (!passwordOK)
            {
                MessageBox.Show("Incorrect Password");
            }
            return passwordOK;
        }
        /// <summary>
        /// Reads size bytes at beginPos, decodes them, converts them to UTF-16 text and splits on
        /// ';'. compactFile ends every name with ';', so the result has one more element than there
        /// are files, and the last one is empty; e.g. a.txt;b\c.txt; gives a.txt, b\c.txt and an
        /// empty string. A stored name containing ';' would split into extra elements and shift
        /// every later index.
        /// </summary>
        public string[] getSubFiles(FileStream fs, int beginPos, int size, string password)
        {
            BinaryReader br = new BinaryReader(fs);
            byte[] FileNames = new byte[size];
            fs.Position = beginPos;
            br.Read(FileNames, 0, size);
            EncodeSd(FileNames, password, true);
            string strFileNames = ByteToString(FileNames);
            return strFileNames.Split(';');
        }
        /// <summary>
        /// Opens the archive, runs both checks, and reads the count at offset 30 (4-byte stamp plus
        /// 25 check bytes plus the 1-byte flag); returns -1 if either check fails.
        /// </summary>
        private int getSubFileCount(string compactFile, string password)
        {
            FileStream fs = new FileStream(compactFile, FileMode.Open, FileAccess.Read);
            if (!isFileFormat(fs))
            {
                fs.Close();
                return -1;
            }
            if (!isPasswordOK(fs, password))
            {
                fs.Close();
                return -1;
            }
            int lng = crypto.Length;
            int count = ReadInt32(fs, lng + 5);
            fs.Close();
            return count;

        }
        /// <summary>
        /// Builds the CabInfo that every Export call needs. Both checks run before either result is
        /// used, so a foreign file can show two message boxes. When both pass it reads the flag and
        /// count, then the four trailer offsets. It then reads the name list and the size table,
        /// and finally derives each entry's start offset.
        /// </summary>
        public CabInfo getCabInfo(string compactFile, string password)
        {

            CabInfo cf = new CabInfo();
            cf.isReady = false;
            cf.isCab = false;
            cf.isPassword = false;
            // A missing file returns with isReady false and src unset, so every Export method
            // returns early for it.
            if (!File.Exists(compactFile))
            {
                return cf;
            }
            FileStream fs = new FileStream(compactFile, FileMode.Open, FileAccess.Read);
            BinaryReader br = new BinaryReader(fs);
            cf.src = compactFile;
            cf.password = password;
            if (isFileFormat(fs))
            {
                cf.isCab = true;
            }
            if (isPasswordOK(fs, password))
            {
                cf.isPassword = true;
            }
            if (!(cf.isCab))
            {
                fs.Close();
                return cf;
            }
            if (!(cf.isPassword))
            {
                fs.Close();
                return cf;
            }
            cf.isReady = true;


            int lng = crypto.Length;
            // Flag and count follow the check block unencoded, at offsets 29 and 30.
            cf.isCompress = ReadBool(fs, lng + 4);            
            cf.count = ReadInt32(fs, lng + 5);      
            // The trailer is the last 16 bytes: content start, size-table start, name-list start
            // and name-list byte length, in the order compactFile wrote them.
            fs.Seek(-16, SeekOrigin.End);
            cf.startContentFile = br.ReadInt32();
            cf.startFileSize = br.ReadInt32();
            cf.startFilename = br.ReadInt32();
            cf.FilenameSize = br.ReadInt32();

            //============================= for filename enterion in structure
            string[] fileName = getSubFiles(fs, cf.startFilename, cf.FilenameSize, password);
            // Index x of the name list matches index x of the size table and of the content order,
            // because compactFile wrote all three from the same fileName order.
            cf.Files = new _FileInfo[cf.count];
            int x;
            for (x = 0; x < cf.count; x++)
            {
                cf.Files[x].FileName = getFileInfo(fileName[x], false, true, true);
                cf.Files[x].FilePath = getFileInfo(fileName[x], true, false, false);
                cf.Files[x].Fullpath = fileName[x];
            }
            //=============================
            //for taking the files size=2

            fs.Position = cf.startFileSize;
            // The size table is count int32 values back to back starting at startFileSize.
            for (x = 0; x < cf.count; x++)
            {
                cf.Files[x].size = br.ReadInt32();
            }
            //3.startPos to getBackup the initial file.
            int start = cf.startContentFile;//file content - startPos(begin)
            // Contents lie back to back, so each start is the previous start plus the previous
            // stored size. Example: startContentFile 34 and sizes 100 and 50 give starts 34 and
            // 134.
            for (int y = 0; y < cf.count; y++)
            {
                cf.Files[y].startPos = start;
                start = start + cf.Files[y].size;
            }
            br.Close();
            fs.Close();
            return cf;

        }

        /// <summary>
        /// Reads count stored bytes at startPos, closes the archive, undoes EncodeSd in place, and
        /// gunzips through CompressByte when compress is set. Decoding must come before
        /// decompression, because compactFile compressed first and encoded afterwards.
        /// </summary>
        private byte[] extractFile2Byte(string cabFile, int startPos, int count, string password, bool compress)
        {
            FileStream fs = new FileStream(cabFile, FileMode.Open, FileAccess.Read);
            BinaryReader br = new BinaryReader(fs);
            fs.Seek(startPos, SeekOrigin.Begin);
            byte[] bytes = new byte[count];
            br.Read(bytes, 0, count);
            br.Close();
            fs.Close();
            EncodeSd(bytes, password, true);
            if (compress)
            {
                bytes = CompressByte(bytes, CompressionMode.Decompress);
            }
            return bytes;
        }
        /// <summary>
        /// Follows the same decode path as extractFile2Byte but writes the decoded bytes to
        /// NewFile, overwriting any existing file. When the archive is compressed it renames that
        /// file to NewFile.tmp, gunzips it back into NewFile, and deletes the .tmp. If NewFile.tmp
        /// already exists, File.Move throws.
        /// </summary>
        private void extractFile(string cabFile, string NewFile, int startPos, int count, string password, bool compress)
        {
            // With only the path part requested, getFileInfo returns everything up to the last
            // backslash, e.g. C:\out\a\b.txt gives C:\out\a\. The backslash is trimmed, and
            // CreateDirectory creates any missing parents.
            string newPath = getFileInfo(NewFile, true, false, false);
            if (newPath.EndsWith("\\"))
            {
                newPath = newPath.Substring(0, newPath.Length - 1);
            }
            Directory.CreateDirectory(newPath);
            FileStream fs = new FileStream(cabFile, FileMode.Open, FileAccess.Read);
            BinaryReader br = new BinaryReader(fs);
            fs.Seek(startPos, SeekOrigin.Begin);
            byte[] bytes = new byte[count];
            br.Read(bytes, 0, count);
            br.Close();
            fs.Close();
            EncodeSd(bytes, password, true);
            FileStream fs2 = new FileStream(NewFile, FileMode.Create, FileAccess.Write);
            BinaryWriter bw = new BinaryWriter(fs2);
            bw.Write(bytes);
            bw.Close();
            fs2.Close();
            if (compress)
            {
                string tempFile = NewFile + ".tmp";
                File.Move(NewFile, tempFile);
                DecompressFile(tempFile, NewFile);
                File.Delete(tempFile);
            }
        }
        /// <summary>
        /// fileName gives the entries in order. pathLength characters are cut from the front of
        /// each path to form the stored relative name, e.g. C:\src\a\b.txt with pathLength 7 stores
        /// a\b.txt. Any existing dstFile is deleted first. Offsets come from fs.Position through
        /// Convert.ToInt32, which throws OverflowException once the archive passes int.MaxValue
        /// bytes.
        /// </summary>
        public void compactFile(string[] fileName, string dstFile, string password, bool withCompress,int pathLength)
        {
            File.Delete(dstFile);
            int lng = fileName.Length;
            int[] filesize = new int[lng];
            FileStream fs = new FileStream(dstFile, FileMode.Create, FileAccess.Write);
            BinaryWriter bw = new BinaryWriter(fs);
            try
            {
                //1.00 file verification stamp
                bw.Write(_stamp);
                //1.00 compress marker
                int lng2 = crypto.Length;
                // EncodeSd works in place, so it encodes a copy and the shared crypto array stays
                // plain for later isPasswordOK comparisons.
                byte[] crypto2 = new byte[lng2];
                Array.Copy(crypto, crypto2, lng2);
                EncodeSd(crypto2, password, false);
                bw.Write(crypto2);//stamp

                // getCabInfo reads the flag at crypto.Length + 4 and the count at + 5, so the
                // order and size of these two fields must stay as they are.
                bw.Write(withCompress);
                //1.1 total files
                bw.Write(lng);

                // Each compressed file goes through this fixed temp file on the desktop. It is
                // deleted before every file, because CompressFile opens its target without
                // truncating and a longer earlier file would leave its tail behind.
                string fname = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\~tmp.dir";
           
                // Contents start right after the header, at offset 34 with a 25-byte check block.
                int startContentFile=Convert.ToInt32(fs.Position);//file processed
                for (int x = 0; x < lng; x++)
                {
                    File.Delete(fname);
                    byte[] bytes;
                    if (withCompress)
                    {
                        CompressFile(fileName[x], fname);
                        bytes = File.ReadAllBytes(fname);
                    }
                    else
                    {
                        bytes = File.ReadAllBytes(fileName[x]);
                    }

                    // The recorded size is the stored length after compression; getCabInfo steps
                    // from entry to entry by it.
                    filesize[x] = bytes.Length;
                    // Encoding is applied after compression, so readers must decode before
                    // gunzipping.
                    EncodeSd(bytes, password, false);
                    bw.Write(bytes);
                    if ((x + 1) % 100 == 0)
                    {
                        Application.DoEvents();
                    }
                }
                File.Delete(fname);
                int startFileSize=Convert.ToInt32(fs.Position);//2.content files size
                for (int x = 0; x < lng; x++)
                {
                    bw.Write(filesize[x]);
                }
                int startFilename = Convert.ToInt32(fs.Position);
                //============================for showing file name option. I want to show the file structure tree :)
                StringBuilder sb = new StringBuilder();
                for (int x = 0; x < lng; x++)
                {
                    // Every name is followed by ';', the last one included, which is why
                    // getSubFiles returns a trailing empty element.
                    sb.Append(fileName[x].Substring(pathLength)+";");
                }
                string strfileName = sb.ToString();
                // The text is stored as UTF-16, so the byte length written to the trailer is twice
                // the character count: a.txt; is 6 characters and 12 bytes.
                byte[] bytfileName = StringToByte(strfileName);
                EncodeSd(bytfileName, password, false);
                bw.Write(bytfileName);
                // getCabInfo finds this trailer by seeking 16 bytes back from the end, so nothing
                // may be written after it.
                bw.Write(startContentFile);
                bw.Write(startFileSize);
                bw.Write(startFilename);
                bw.Write(bytfileName.Length);//for taking input to get all the info later...
            }
            finally
            {
                // Runs even when reading a source file throws, closing the stream and leaving a
                // partial archive on disk.
                bw.Close();
                fs.Close();
            }
            
           
        }
      
        /// <summary>
        /// Splits a backslash path into a directory (with trailing backslash), a base name and an
        /// extension (with its dot), and returns the requested parts joined. Example: a\b\c.txt
        /// gives a\b\ for path only and c.txt for name plus extension. With no backslash
        /// LastIndexOf returns -1 and the directory part is empty. With no dot the extension is
        /// empty and the whole last segment is the name.
        /// </summary>
        private string getFileInfo(string filename, bool path, bool name, bool extension)
        {
            int pos = filename.LastIndexOf("\\");
            string strpath = "";
            string strname = "";
            string strext = "";
            if (path)
            {
                strpath = filename.Substring(0, pos + 1);
            }
            strname = filename.Substring(pos + 1);
            pos = strname.LastIndexOf(".");

            if (pos > -1)
            {
                strext = strname.Substring(pos);
                strname = strname.Substring(0, pos);
            }
            if (!name)
            {
                strname = "";
            }
            if (!extension)
            {
                strext = "";
            }
            return strpath + strname + strext;
        }

        byte[] StringToByte(string Text)
        {
            return Encoding.Unicode.GetBytes(Text);
        }
        string ByteToString(byte[] bytes)
        {
            return Encoding.Unicode.GetString(bytes);
        }
        /// <summary>
        /// Reversible in-place transform keyed by the password. An empty password is replaced by a
        /// fixed phrase; the password is then doubled and padded with '&amp;' characters, and the
        /// low byte of each of its first 51 characters forms the key. Encoding (Decode false)
        /// subtracts key bytes modulo 256 and decoding adds them, cycling through key indexes 0 to
        /// 50. Example: byte 10 with key byte 200 encodes to 10 - 200 + 256 = 66 and decodes to 66
        /// + 200 - 256 = 10.
        /// </summary>
        public void EncodeSd(byte[] sByte, string Password, bool Decode)
        {
            try
            {
                int Val;
                byte[] MyBinary = new byte[100];
                //start process
                int i;
                int j = 0;
                if (Password == "")
                {
                    Password = "The quick brown fox jumps over the lazy dog. 1234567890";
                }
                // Doubling plus 50 padding characters gives at least 52 characters for any
                // non-empty password, so the 51 Substring calls stay in range. A null password
                // throws here instead; the catch reports it and sByte is left unchanged.
                Password = Password.Insert(Password.Length, Password);
                Password = Password.Insert(Password.Length, "&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&");
                for (i = 0; i < 51; i++)
                {
                    // Get real passwordvalue
                    MyBinary[i] = (byte)(Convert.ToChar(Password.Substring(i, 1)));
                }
                if (Decode == true)
                {
                    //start decode
                    for (i = 0; i < sByte.Length; i++)
                    {
                        Val = sByte[i];
                        //add password
                        Val += MyBinary[j];
                        //Correct if necessary
                        if (Val > 255)
                        {
                            Val -= 256;
                        }
                        sByte[i] = (byte)Val;
                        j += 1;
                        //Start password over
                        if (j > 50)
                        {
                            j = 0;
                        }
                    }
                }
                else
                {
                    // Start encode
                    for (i = 0; i < sByte.Length; i++)
                    {
                        Val = sByte[i];
                        Val -= MyBinary[j];
                        if (Val < 0)
                        {
                            Val += 256;
                        }
                        sByte[i] = (byte)Val;
                        j += 1;
                        if (j > 50)
                        {
                            j = 0;
                        }
                    }
                }
                //End process

            }
            catch (Exception err)
            {
                System.Windows.Forms.MessageBox.Show(err.Message);

            }
        }
        /// <summary>
        /// Lists files in path that match pattern (null or empty means *.*), optionally recursive,
        /// as full paths or bare names, sorted with Array.Sort. Returns null both when nothing
        /// matches and when listing throws, e.g. for a missing directory, in which case the message
        /// is shown.
        /// </summary>
        public string[] getFiles(string path, string pattern, bool fullpath, bool includeSubFolder)
        {
            if ((pattern == "") || (pattern == null))
            {
                pattern = "*.*";
            }
            DirectoryInfo di = new DirectoryInfo(path);
            try
            {
                FileInfo[] fi;
                if (includeSubFolder)
                {
                    fi = di.GetFiles(pattern, SearchOption.AllDirectories);
                }
                else
                {
                    fi = di.GetFiles(pattern);
                }

                if (fi.Length > 0)
                {
                    string[] userFiles = new string[fi.Length];
                    for (int x = 0; x < fi.Length; x++)
                    {
                        if (fullpath)
                        {
                            userFiles[x] = fi[x].FullName;
                        }
                        else
                        {
                            userFiles[x] = fi[x].Name;
                        }
                    }
                    Array.Sort(userFiles);
                    return userFiles;
                }
            }
            catch (Exception err)
            {
                System.Windows.Forms.MessageBox.Show(err.Message);
            }
            return null;
        }
        /// <summary>
        /// Same contract as getFiles but for subdirectories, and the result keeps the order
        /// GetDirectories returned instead of being sorted.
        /// </summary>
        public string[] getFolders(string path, string pattern, bool fullpath, bool includeSubFolder)
        {
            if ((pattern == "") || (pattern == null))
            {
                pattern = "*.*";
            }
            DirectoryInfo di = new DirectoryInfo(path);
            try
            {
                DirectoryInfo[] fi;
                if (includeSubFolder)
                {
                    fi = di.GetDirectories(pattern, SearchOption.AllDirectories);
                }
                else
                {
                    fi = di.GetDirectories(pattern);
                }
                if (fi.Length > 0)
                {
                    string[] userFiles = new string[fi.Length];
                    for (int x = 0; x < fi.Length; x++)
                    {
                        if (fullpath)
                        {
                            userFiles[x] = fi[x].FullName;
                        }
                        else
                        {
                            userFiles[x] = fi[x].Name;
                        }
                    }
                    return userFiles;

                }
            }
            catch (Exception err)
            {
                System.Windows.Forms.MessageBox.Show(err.Message);
            }
            return null;
        }
        /// <summary>
        /// Runs a byte array through CompressFile or DecompressFile by way of two fixed-name files
        /// in the user temp folder, deleting both before returning.
        /// </summary>
        private byte[] CompressByte(byte[] buffer, CompressionMode mode)
        {
            string fname1 = Path.GetTempPath() + "tmp.dir";
            string fname2 = Path.GetTempPath() + "tmp2.dir";
            File.WriteAllBytes(fname1, buffer);
            if (mode == CompressionMode.Compress)
            {
                CompressFile(fname1, fname2);
            }
            else
            {
                DecompressFile(fname1, fname2);
            }
            buffer = File.ReadAllBytes(fname2);
            File.Delete(fname1);
            File.Delete(fname2);
            return buffer;
        }
        /// <summary>
        /// Reads the whole source into memory and writes it as one gzip stream to destinationFile.
        /// The destination is opened with OpenOrCreate, which does not truncate, so callers delete
        /// it first. A missing source only shows a message and returns without creating the
        /// destination.
        /// </summary>
        private void CompressFile(string sourceFile, string destinationFile)
        {
            if (!File.Exists(sourceFile))
            {
                MessageBox.Show("File Not Found");
                return;
            }
            byte[] sourceBuffer = null;
            FileStream sourceStream = null;
            FileStream destinationStream = null;
            GZipStream compressedStream = null;
            try
            {
                sourceStream = new FileStream(sourceFile, FileMode.Open, FileAccess.Read, FileShare.Read);
                sourceBuffer = new byte[sourceStream.Length];
                int bytesRead = sourceStream.Read(sourceBuffer, 0, sourceBuffer.Length);
                if (bytesRead != sourceBuffer.Length)
                {
                    MessageBox.Show("Applicatoin Error");
                }
                destinationStream = new FileStream(destinationFile, FileMode.OpenOrCreate, FileAccess.Write);
                // leaveOpen true keeps destinationStream open when the GZipStream closes. The
                // finally block closes compressedStream before destinationStream, so the gzip
                // footer is flushed into a file that is still open.
                compressedStream = new GZipStream(destinationStream, CompressionMode.Compress, true);
                compressedStream.Write(sourceBuffer, 0, sourceBuffer.Length);
            }
            catch (ApplicationException err)
            {
                // Only ApplicationException is caught here; I/O errors reach the caller after the
                // finally block has closed the streams.
                MessageBox.Show(err.Message);
            }
            finally
            {
                if (sourceStream != null)
                {
                    sourceStream.Close();
                }
                if (compressedStream != null)
                {
                    compressedStream.Close();
                }
                if (destinationStream != null)
                {
                    destinationStream.Close();
                }
            }
        }
        /// <summary>
        /// Gunzips sourceFile into destinationFile in memory. The buffer is sized from the last
        /// four bytes of the gzip data, which hold the uncompressed length modulo 2^32,
        /// little-endian, plus 100 bytes of slack for the fixed 100-byte reads.
        /// </summary>
        private void DecompressFile(string sourceFile, string destinationFile)
        {
            if (!File.Exists(sourceFile))
            {
                MessageBox.Show("File not found");
            }
            FileStream sourceStream = null;
            FileStream destinationStream = null;
            GZipStream compressedStream = null;
            byte[] fileLengthBuffer = null;
            try
            {
                sourceStream = new FileStream(sourceFile, FileMode.Open);
                compressedStream = new GZipStream(sourceStream, CompressionMode.Decompress, true);
                fileLengthBuffer = new byte[4];
                // Math.Max keeps the seek at 0 for files shorter than 4 bytes.
                int position = Math.Max((Int32)sourceStream.Length - 4, 0);
                sourceStream.Position = position;
                sourceStream.Read(fileLengthBuffer, 0, 4);
                sourceStream.Position = 0;
                int lng = BitConverter.ToInt32(fileLengthBuffer, 0);
                // Example: a stored length of 250 gives a 350-byte buffer. Reads land at offsets
                // 0, 100 and 200, and the final read at 250 asks for 100 bytes, ending exactly at
                // 350.
                byte[] buffer = new byte[lng + 100];
                int offset = 0;
                int totalCount = 0;
                while (true)
                {
                    // Read returns 0 at the end of the compressed data, which ends the loop;
                    // offset and totalCount advance together.
                    int bytesRead = compressedStream.Read(buffer, offset, 100);
                    if (bytesRead == 0)
                    { break; }
                    offset += bytesRead;
                    totalCount += bytesRead;
                }
                // FileMode.Create truncates, so unlike CompressFile the destination does not need
                // deleting first.
                destinationStream = new FileStream(destinationFile, FileMode.Create);
                destinationStream.Write(buffer, 0, totalCount);
                destinationStream.Flush();
            }
            catch (ApplicationException err)
            {
                MessageBox.Show(err.Message);
            }
            finally
            {
                if (sourceStream != null)
                {
                    sourceStream.Close();
                }
                if (compressedStream != null)
                {
                    compressedStream.Close();
                }
                if (destinationStream != null)
                {
                    destinationStream.Close();
                }
            }
        }
        /// <summary>
        /// Splits a value into two bytes, low byte first: 300 gives 44 and 1. Convert.ToByte throws
        /// OverflowException for values above 65535 and for negative values, whose remainder is
        /// negative.
        /// </summary>
        private byte[] intToByte(int userint)
        {
            byte[] bytbase = new byte[2];
            int first = userint % 256;
            if (userint > 255)
            {
                bytbase[1] = Convert.ToByte(userint / 256);
            }


            bytbase[0] = Convert.ToByte(first);
            return bytbase;
        }
        /// <summary>
        /// Inverse of intToByte: 44 and 1 give 44 + 1 * 256 = 300. Needs an array of at least two
        /// bytes.
        /// </summary>
        private int byteToInt(byte[] userbyte)
        {
            return userbyte[0] + userbyte[1] * 256;
        }
    }
}
