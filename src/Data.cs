/*
 * Keeps a single-file record store of fixed-width string rows, with field values passed through
 * Cab.EncodeSd. CreateDataBase writes the header (stamp, encoded check block, 250 random ints,
 * compress flag, field count, record count), followed by an 8-byte trailer holding the first and
 * last record offsets. getDBInfo checks stamp and password and fills a DBInfo with those offsets
 * and counts. openDB must then be called on that same DBInfo before moving through records,
 * reading them with Field or appending with addItem; closeDB releases the file.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace QuranNavigator
{
    class Data
    {
        /// <summary>
        /// Serves as both the header summary from getDBInfo and the cursor over an open database.
        /// It is a struct, so a copy made after openDB shares the FileStream but keeps its own
        /// count, lastRow and isOpening; call every method on one variable. A record is a 1-byte
        /// flag, a 4-byte previous offset and a 4-byte next offset, then one int32 length plus
        /// encoded UTF-16 bytes per field.
        /// </summary>
        public struct DBInfo
        {
            public string src;
            public string password;
            public int count;
            public int countField;
            public bool isDb;
            public bool isPassword;
            public bool isCompress;
            public bool isReady;
            /// <summary>
            /// firstRow and lastRow mirror the 8-byte trailer. A new file holds 1038 and 1042, and
            /// its first added record starts at 1038.
            /// </summary>
            public int firstRow;
            public int lastRow;
            public int NoRecAddr; //contains count===> number of records
            public int nextRow;
            public int prevRow;
            FileStream db;
            public bool isOpening;
            Cab mycab;
            BinaryReader br;
            string[] fields;

            /// <summary>
            /// Reads the header of the record at the current position and jumps to its next offset.
            /// The last record's next offset is where the trailer was written, so moving past it
            /// lands on the trailer, not on a record.
            /// </summary>
            public void moveNext()
            {
                int r = Convert.ToInt32(db.Position);//current row contain no movement
                bool hasRec = br.ReadBoolean();//1 byte read one byte //return hasRec & nextRow & prevoiusRow properties
                int prev = br.ReadInt32();
                int next = br.ReadInt32();//4 byte read four byte
                db.Position = next;//current position is next

            }
            /// <summary>
            /// Same header read, but jumps to the previous offset. The first record's previous
            /// offset is the lastRow held before it was added, 1042 in a fresh file, which is not
            /// the start of a record.
            /// </summary>
            public void movePrevious()
            {
                int r = Convert.ToInt32(db.Position);//current row contain no movement
                bool hasRec = br.ReadBoolean();//1 byte read one byte //return hasRec & nextRow & prevoiusRow properties
                int prev = br.ReadInt32();
                int next = br.ReadInt32();//4 byte read four byte
                db.Position = prev;//current position is previous
            }
            public void moveFirst()
            {
                db.Position = firstRow;
            }
            public void moveLast()
            {
                db.Position = lastRow;
            }
            /// <summary>
            /// Requires isReady, which only getDBInfo sets after both checks pass. The first call
            /// opens src for reading and writing and allocates the shared fields buffer. While
            /// already open it reuses the stream and only rewinds to firstRow. A new Cab is created
            /// either way, for its EncodeSd.
            /// </summary>
            public void openDB()
            {

                if (!isReady)
                {

                    return;
                }
                if (!isOpening)
                {
                    db = new FileStream(src, FileMode.Open, FileAccess.ReadWrite);
                    br = new BinaryReader(db);
                    fields = new string[countField];

                }
                db.Position = firstRow;
                mycab = new Cab();
                isOpening = true;
            }
            /// <summary>
            /// Closing br also closes db. Does nothing when the database is not open.
            /// </summary>
            public void closeDB()
            {
                if (isOpening)
                {
                    br.Close();
                    db.Close();
                    mycab = null;
                    isOpening = false;
                }
            }
            /// <summary>
            /// Appends a record where the trailer sits and then re-links: the new header gets the
            /// old lastRow as its previous offset and the offset just past its fields as next. A
            /// new trailer follows the record, and the count at NoRecAddr is incremented. strRow
            /// must hold at least countField strings. Values are encoded but not compressed,
            /// whatever isCompress says. Leaves the position on the new record.
            /// </summary>
            public void addItem(string[] strRow)
            {
                if (!isOpening)
                {
                    return;
                }
                // Seeking 8 back from the end puts the new record over the old trailer, which is
                // written again after it.
                db.Seek(-8, SeekOrigin.End);//existingData          
                bool hasRec = true;
                // These locals hide the struct's prevRow and nextRow fields, which this method
                // leaves untouched. The zero links written first are placeholders, patched once
                // nextRow is known.
                int prevRow = 0;
                int nextRow = 0;

                int oldLastRow = lastRow; //start to end
                lastRow = Convert.ToInt32(db.Position);//current row contain no movement

                BinaryWriter bw = new BinaryWriter(db);
                bw.Write(hasRec);
                bw.Write(prevRow);
                bw.Write(nextRow);
                for (int x = 0; x < countField; x++)
                {
                    byte[] bytes = StringToByte(strRow[x]);
                    bw.Write(bytes.Length);
                    mycab.EncodeSd(bytes, password, false);
                    bw.Write(bytes);
                }
                // nextRow is where the new trailer, and later the next appended record, begins.
                nextRow = Convert.ToInt32(db.Position);//current row contain no movement
                bw.Write(firstRow);//for end row
                bw.Write(lastRow);
                // Adding 1 skips the flag byte, so the two links overwrite the zero placeholders
                // in place.
                db.Position = lastRow + 1;//for end row

                bw.Write(oldLastRow);//now last row  (for next record) (recursive)// chain functionality
                bw.Write(nextRow);

                // The header's record count is rewritten on each append; e.g. the third addItem
                // into an empty file stores 3 at offset 1034.
                db.Position = NoRecAddr;
                count++;
                bw.Write(count);
                moveLast();
            }
            /// <summary>
            /// Decodes the record at the current position without moving: skips the 9-byte header,
            /// reads countField length-prefixed values, then restores the position. The returned
            /// array is the struct's single fields buffer, so the next Field call overwrites it;
            /// copy any values that must survive.
            /// </summary>
            public string[] Field()
            {
                int current = Convert.ToInt32(db.Position);
                BinaryReader br = new BinaryReader(db);
                db.Seek(9, SeekOrigin.Current);
                for (int x = 0; x < countField; x++)
                {
                    int lng = br.ReadInt32();
                    byte[] bytes = br.ReadBytes(lng);
                    mycab.EncodeSd(bytes, password, true);
                    fields[x] = ByteToString(bytes);
                }
                db.Position = current;
                return fields;
            }

            byte[] StringToByte(string Text)
            {
                return Encoding.Unicode.GetBytes(Text);
            }
            string ByteToString(byte[] bytes)
            {
                return Encoding.Unicode.GetString(bytes);
            }


        }
        /// <summary>
        /// Count of random int32 values written as padding after the check block. Their 1000 bytes
        /// shift every later header offset, so getDBInfo adds randomInt * 4 and the value must
        /// match between writing and reading.
        /// </summary>
        readonly int randomInt = 250;
        /// <summary>
        /// Used only for EncodeSd, so databases and archives share one key scheme.
        /// </summary>
        Cab rom = new Cab();
        /// <summary>
        /// Differs from Cab's stamp, so each class rejects the other's files.
        /// </summary>
        int _stamp = 987654320;
        /// <summary>
        /// Stored encoded after the stamp; isPasswordOK compares its first 8 decoded bytes. Its
        /// length of 25 enters every header offset.
        /// </summary>
        byte[] crypto = new byte[] { 0, 11, 22, 33, 44, 55, 66, 77, 88, 99, 110, 121, 132, 143, 154, 165, 176, 187, 198, 209, 220, 231, 242, 253, 0 };//25 bytes only
        /// <summary>
        /// Creates or truncates DBName and writes an empty database: stamp at 0, encoded check
        /// block at 4, padding at 29 to 1028, compress flag at 1029, field count at 1030, record
        /// count 0 at 1034, then the trailer. Nothing in this class reads the padding back.
        /// </summary>
        public void CreateDataBase(string DBName, string password, int countField, bool withCompress)
        {

            FileStream fs = new FileStream(DBName, FileMode.Create, FileAccess.Write);
            BinaryWriter bw = new BinaryWriter(fs);
            //1.00 file verification stamp
            bw.Write(_stamp);
            //1.01 database verification stamp crypted
            int lng = crypto.Length;
            byte[] crypto2 = new byte[lng];
            Array.Copy(crypto, crypto2, lng);
            rom.EncodeSd(crypto2, password, false);
            bw.Write(crypto2);//stamp
            //1.02      to disturb the hackers
            Random rnd = new Random();
            for (int x = 0; x < randomInt; x++)
            {
                bw.Write(rnd.Next());
            }

            //1.03          1  bytes  compress marker
            bw.Write(withCompress);
            //1.04          4  bytes  number of field
            bw.Write(countField);

            int NoOfRecord = 0;
            bw.Write(NoOfRecord);

            // Each trailer int stores its own offset: firstRow gets 1038, where the first record
            // will be written, and lastRow gets 1042.
            int start = Convert.ToInt32(fs.Position);
            bw.Write(start);
            start = Convert.ToInt32(fs.Position);
            bw.Write(start);

            bw.Close();
            fs.Close();





        }
        /// <summary>
        /// Works like Cab.getCabInfo for database files: runs both checks, and when both pass reads
        /// the header fields at offsets shifted by the 1000-byte padding and takes firstRow and
        /// lastRow from the last 8 bytes. The returned DBInfo is not open yet.
        /// </summary>
        public DBInfo getDBInfo(string dbFile, string password)
        {
            DBInfo di = new DBInfo();
            di.isReady = false;
            di.isDb = false;
            di.isPassword = false;
            if (!File.Exists(dbFile))
            {
                return di;
            }
            FileStream fs = new FileStream(dbFile, FileMode.Open, FileAccess.Read);
            BinaryReader br = new BinaryReader(fs);
            di.src = dbFile;
            di.password = password;
            if (isFileFormat(fs))
            {
                di.isDb = true;
            }
            if (isPasswordOK(fs, password))
            {
                di.isPassword = true;
            }
            if (!(di.isDb))
            {
                fs.Close();
                return di;
            }
            if (!(di.isPassword))
            {
                fs.Close();
                return di;
            }
            di.isReady = true;


            int lng = crypto.Length;
            int randomSize = randomInt * 4;
            di.isCompress = ReadBool(fs, lng + 4 + randomSize);
            di.countField = ReadInt32(fs, lng + 5 + randomSize);
            di.count = ReadInt32(fs, lng + 9 + randomSize);
            // Kept so addItem can rewrite the record count in place.
            di.NoRecAddr = lng + 9 + randomSize;
            fs.Seek(-8, SeekOrigin.End);
            di.firstRow = br.ReadInt32();
            di.lastRow = br.ReadInt32();

            br.Close();
            fs.Close();
            return di;
        }
        /// <summary>
        /// Absolute-offset readers as in Cab; their BinaryReaders are left open so fs stays usable.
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
        private byte[] ReadBytes(FileStream fs, int Position, int count)
        {
            BinaryReader br = new BinaryReader(fs);
            fs.Position = Position;
            return br.ReadBytes(count);
        }
        /// <summary>
        /// Rejects files shorter than 4 bytes or carrying another stamp, with a message box.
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
        private bool isFileFormat(string compactFile)
        {
            FileStream fs = new FileStream(compactFile, FileMode.Open, FileAccess.Read);
            bool ok = isFileFormat(fs);
            fs.Close();
            return ok;
        }
        /// <summary>
        /// Same check as Cab.isPasswordOK, decoding through rom.
        /// </summary>
        private bool isPasswordOK(FileStream fs, string password)
        {
            int lng = crypto.Length;
            byte[] bytes = ReadBytes(fs, 4, lng);
            rom.EncodeSd(bytes, password, true);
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
    }
}
