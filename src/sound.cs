/*
 * Queues ayas for recitation and plays them one after another through an MP3Player. Each read or
 * add method clears the queue with clsSound, fills it with addAyas/addAya, and then calls
 * startPlaySound. addAya resolves each aya to an audio file and start/end offsets, using the
 * reciter's position table that loadWavePoint reads from a packed file. soundInitial groups
 * consecutive ayas that share one file into runs, so playSound reopens the file only at a run
 * start and otherwise lets it keep playing while a 200 ms timer watches for the item's end. The
 * queue and the static Quran state (reading flag, highlighted aya, board repaint) are shared.
 */
using System;
using System.Text;
using System.Windows.Forms;


namespace QuranNavigator
{
    public class sound
    {
        /// <summary>
        /// One queued aya: which sura and aya it is, the file that holds it, and where in that file
        /// it starts and ends.
        /// </summary>
        public struct myMedia
        {
            public int sura;
            public int aya;
            public string mediaSrc;
            public bool isSomePart;
            /// <summary>
            /// Offsets come from the reciter's position table; playSound scales them by 1000 for
            /// the player.
            /// </summary>
            public double startPos;
            public double endPos;
            /// <summary>
            /// True when this item begins a run of consecutive ayas in the same file; soundInitial
            /// sets it and playSound reads it.
            /// </summary>
            public bool isStart;
            public bool isEnd;
            public string message;
        }

        /// <summary>
        /// Its EndOfStream event, like the timer, advances the queue through mplayer_EndOfStream.
        /// </summary>
        public MP3Player mplayer;
        /// <summary>
        /// One entry per line of the reciter's position table, each "start,end" or "start,end,no";
        /// getFileInfo indexes it by SuraTable line plus aya offset.
        /// </summary>
        public String[] wavePoint;
        /// <summary>
        /// Only the first nsoundItem entries are valid; the array's capacity grows by 500 and can
        /// be larger than the count.
        /// </summary>
        public myMedia[] soundItem;
        public System.Collections.ArrayList arrSoundItem;

        public int nsoundItem = 0;
        /// <summary>
        /// Index of the item playing now; it can reach nsoundItem after the last item ends, and
        /// startPlaySound then wraps it or stops.
        /// </summary>
        public int cursoundItem;

        /// <summary>
        /// Set by changeReader and prev so the next playSound reopens the file even when the current
        /// item is not a run start.
        /// </summary>
        public bool isDirty = false;
        public bool isRepeat = false;
        /// <summary>
        /// True when the run flags in soundItem need recomputing by soundInitial before the next
        /// play.
        /// </summary>
        public bool isInvalidate = true;
        /// <summary>
        /// Set by loadWavePoint so that startPlaySound may rebuild the queue once the selected
        /// reciter differs from lastReader.
        /// </summary>
        public bool ReaderMustChange = false;
  
        /// <summary>
        /// Polls the player position every 200 ms, because an item inside a run ends mid-file and
        /// raises no end-of-stream.
        /// </summary>
        public Timer tmrPrayer = new Timer();
        
        /// <summary>
        /// Both are in the player's units (item offsets times 1000); curPositionEnd is what the
        /// timer compares against.
        /// </summary>
        private double curPositionStart = -1;
        private double curPositionEnd = -1;
        /// <summary>
        /// Reciter folder used by the last startPlaySound; compared with the current setting to
        /// detect a reciter change.
        /// </summary>
        public string lastReader = "";

        public sound()
        {
            mplayer = new MP3Player();
            mplayer.EndOfStream += new MP3Player.EndOfStreamEventHandler(mplayer_EndOfStream);

            tmrPrayer.Tick += new EventHandler(tmrPrayer_Tick);
            tmrPrayer.Enabled = false;
            tmrPrayer.Interval = 200;

            // Starts with room for 500 items; addAya grows the array and clsSound sets it back to
            // 500.
            soundItem = new myMedia[500];
            nsoundItem = 0;
            isInvalidate = true;
        }

        // a handler to event 
        void mplayer_EndOfStream(object sender, EndOfStreamEventArgs eea)
        {
            // Timer off first, so a tick cannot advance a second time while the next item starts.
            // Moving past the last item leaves cursoundItem equal to nsoundItem, which
            // startPlaySound resolves.
            tmrPrayer.Enabled = false;
            cursoundItem++;
            this.startPlaySound();
        }

        void tmrPrayer_Tick(object sender, EventArgs e)
        {
            // Called for items that end before the file does; for example, with curPositionEnd
            // 12000 the first tick at or past 12000 moves on.
            if (mplayer.CurrentPosition >= curPositionEnd)
            {
                mplayer_EndOfStream(null,null);
            }
        }

        /// <summary>
        /// Plays the current queue item. Its file is reopened only at a run start or when isDirty
        /// is set. Inside a run the player is already past the previous aya in the same file, so
        /// only the end limit and the highlight change.
        /// </summary>
        public void playSound(String wavefile, double startPos, double endPos)
        {
            // An end of zero, as given for besm.wav or when no position table is loaded, becomes
            // 99999, so the item plays to the file's own end-of-stream.
            if (endPos < 0.000001)
            {
                endPos = 99999;
            }
            // A start of 0 is nudged to 0.001, which becomes 1 after scaling.
            if (startPos == 0)
            {
                startPos = 0.001;
            }
            curPositionStart = startPos * 1000;
            curPositionEnd = endPos * 1000;
            // last aya read is the same just nevigate and not play
            if (soundItem[cursoundItem].isStart || isDirty == true)
            {
                isDirty = false;
                mplayer.Stop();
                mplayer.OpenAt(wavefile, (ulong)curPositionStart);
            }
            // Enabled whether or not the file was reopened, so every item's end is watched.
            tmrPrayer.Enabled = true;

            // Mouse click position
            Quran.MouseClickSura = soundItem[cursoundItem].sura;
            // Highlights the aya now heard; displayAya repaints the board from these statics.
            Quran.MouseClickAya = soundItem[cursoundItem].aya;
            Quran.frmBoard.displayAya();
        }

        /// <summary>
        /// Ends playback fully: clears the reading flag and highlight, repaints, and closes the
        /// navigator that startPlaySound opened.
        /// </summary>
        public void stopSound()
        {
            tmrPrayer.Enabled = false;
            mplayer.Stop();
            Quran.isReading = false;
            Quran.MouseClickSura = 0;
            Quran.MouseClickAya = 0;
            
            // displayAya is called twice here; removing one call may change the repaint.
            Quran.frmBoard.displayAya();
            Quran.frmBoard.displayAya();

            Quran.unloadNavigator();
        }

        /// <summary>
        /// Empties the queue before a new request; shrinking back to 500 drops any capacity added
        /// by makeRepeat or addAya, and isInvalidate forces run flags to be recomputed.
        /// </summary>
        public void clsSound()
        {
            nsoundItem = 0;
            cursoundItem = 0;
            System.Array.Resize(ref soundItem, 500);
            isInvalidate = true;
        }

        public void resume()
        {
            mplayer.Pause();
        }

        public void pause()
        {
            mplayer.Pause();
        }

        public void prev()
        {
            // Leaving the first item of a run, the player holds that run's file, so the item
            // before opens its own.
            if (soundItem[cursoundItem].isStart) { isDirty = true; }
            cursoundItem--;
            if (cursoundItem < 0) { cursoundItem = 0; }
            playSound(soundItem[cursoundItem].mediaSrc, soundItem[cursoundItem].startPos, soundItem[cursoundItem].endPos);
            // The seek is needed when the file was not reopened: the player is then further on in
            // the same file and must jump back to this item's start.
            mplayer.Seek((ulong)(soundItem[cursoundItem].startPos * 1000));
        }

        public void next()
        {
            cursoundItem++;
            // Clamped at the last item; next on the last item replays it.
            if (cursoundItem > nsoundItem - 1) { cursoundItem = nsoundItem - 1; }
            playSound(soundItem[cursoundItem].mediaSrc, soundItem[cursoundItem].startPos, soundItem[cursoundItem].endPos);
            // As in prev, a seek puts the player at the item's start when it stays inside the
            // current run.
            mplayer.Seek((ulong)(soundItem[cursoundItem].startPos * 1000));
        }

        public void stop()
        {
            stopSound();
        }

        // start play sound
        public void startPlaySound()
        {
            // An empty queue stops at once; this also keeps soundInitial from indexing item -1.
            if (nsoundItem == 0)
            {
                stopSound();
                return;
            }
            // Stepping into an item of the same sura with a lower aya, as happens at the seam
            // between copies made by makeRepeat, forces the run flags to be recomputed first.
            if (cursoundItem > 0 && cursoundItem < nsoundItem)
            {
                if (soundItem[cursoundItem].sura == soundItem[cursoundItem - 1].sura && soundItem[cursoundItem].aya < soundItem[cursoundItem - 1].aya)
                {
                    isInvalidate = true;
                }
            }
            // Run flags must be valid before playSound tests isStart.
            if (isInvalidate == true)
            {
                this.soundInitial();
            }
            // Past the end: repeat mode starts over from item 0, otherwise playback stops.
            if (cursoundItem >= nsoundItem)
            {
                if (isRepeat == true)
                {
                    cursoundItem = 0;
                }
                else
                {
                    this.stopSound();
                    return;
                }
            }
            /////////////////// for changing Reader
            if (Quran.Reciter[QuranSetting.Default.ReciterID].location != lastReader && ReaderMustChange)
            {
                // Runs only after loadWavePoint has set ReaderMustChange, so that the queue is
                // rebuilt with the new reciter's table and paths.
                this.changeReader();
            }
            Quran.isReading = true;
            lastReader = Quran.Reciter[QuranSetting.Default.ReciterID].location;
            // Guards against a negative index left by callers before the item is read.
            if (cursoundItem < 0) { cursoundItem = 0; }
            this.playSound(soundItem[cursoundItem].mediaSrc, soundItem[cursoundItem].startPos, soundItem[cursoundItem].endPos);
            
            // Called after each item starts, so it runs again on every advance.
            Quran.loadNavigator();
            
        }

        /// <summary>
        /// Rebuilds the queue for the selected reciter by saving each item's sura and aya and
        /// adding them again with addAya, which resolves new paths and offsets from the current
        /// wavePoint. Call loadWavePoint for the new reciter first.
        /// </summary>
        public void changeReader()
        {
            int n = nsoundItem;
            if (n == 0) { return; }
            int[] suras = new int[n];
            int[] ayas = new int[n];
            for (int i = 0; i < n; i++)
            {
                suras[i] = soundItem[i].sura;
                ayas[i] = soundItem[i].aya;
            }
            // addAya turns repeat mode off; the queue stays the same, so its mode is kept.
            bool repeat = isRepeat;
            // Resetting the count reuses the same array; addAya overwrites entries from index 0.
            nsoundItem = 0;
            for (int i = 0; i < n; i++)
            {
                addAya(suras[i], ayas[i]);
            }
            isRepeat = repeat;
            // Paths changed, so the next playSound must reopen even mid-run, and the runs are
            // worked out again for the new files.
            isDirty = true;
            isInvalidate = true;
        }

        /// <summary>
        /// Loads the position table for the selected reciter: ReciterID picks the record in the
        /// packed file, and the text is split on CRLF into one line per table row.
        /// </summary>
        public void loadWavePoint()
        {
            string path = Quran.proglocation + "data\\loImg";
            string fileContain = this.getFile(path, QuranSetting.Default.ReciterID);
            // An empty or missing record yields a single empty element, and getFileInfo then falls
            // back to offsets of 0.
            wavePoint = fileContain.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            modifiedWave();
            ReaderMustChange = true; // so reader may change after loading
        }


        /// <summary>
        /// Returns the record for reciter index from the same packed file as loadWavePoint.
        /// </summary>
        private String getSoundContain(int index)
        {
            string path = Quran.proglocation + "data\\loImg"; 
            string path2 = Quran.proglocation + "Sound\\" + Quran.Reciter[index].location + "\\s.bin";
            return this.getFile(path, index);
        }

        // startposition, isEnd
        public void soundInitial()
        {
            // Example: items (2,1,A), (2,2,A), (2,3,A), (3,1,B) give isStart true, false, false,
            // true, and isEnd on items 2 and 3. A gap in aya numbers or a change of file starts a
            // new run and ends the one before it.
            for (int i = 0; i < nsoundItem; i++)
            {
                if (i == 0) { soundItem[i].isStart = true;  }
                // if continue...
                else if (soundItem[i].sura == soundItem[i - 1].sura
                    && soundItem[i].aya == soundItem[i - 1].aya + 1
                    && soundItem[i].mediaSrc == soundItem[i - 1].mediaSrc
                    )
                {
                    soundItem[i].isStart = false;
                }
                else 
                {
                    soundItem[i].isStart = true;
                    soundItem[i - 1].isEnd = true;
                }
            }
            // Requires nsoundItem > 0; startPlaySound returns before reaching here when the queue
            // is empty.
            soundItem[nsoundItem - 1].isEnd = true;
            this.isInvalidate = false;
        }

        /// <summary>
        /// Resolves one aya to its file and offsets. Aya 0 means the besm clip and is played whole
        /// from besm.wav in the reciter's folder.
        /// </summary>
        private void getFileInfo(int sura, int aya, ref string wavefile, ref double startpos, ref double endpos)
        {
            int no = 0;
            // Row index into wavePoint: the sura's first row plus aya - 1. If the table gives row
            // 100, aya 5 reads row 104; aya 0 reads the sura's first row, but its values are then
            // replaced.
            int line = QuranNavigator.Quran.SuraTable[sura - 1].line;
            if (aya > 0)
            {
                line += aya - 1; 
            }
            double start = 0, end = 0;
            // With five or fewer rows the table counts as not loaded: start and end stay 0 and no
            // stays 0, so playSound plays the whole file.
            if (wavePoint.Length > 5)
            {
                string[] x = wavePoint[line].Split(new char[] { ',' }); //only an aya
                start = Convert.ToDouble(x[0]);
                end = Convert.ToDouble(x[1]);
                if (x.Length == 3)
                {
                    no = Convert.ToInt32(x[2]);
                }
            }
            
            // The sound root may be set with or without a trailing backslash; one is added so the
            // folder joins correctly.
            string file = QuranNavigator.Quran.soundlocation;
            if (!file.EndsWith("\\"))
            {
                file += "\\";
            }
            if (aya == 0)
            {
                file += QuranNavigator.Quran.Reciter[QuranSetting.Default.ReciterID].location + "\\besm.wav";
                start = 0;
                end = 99999;
            }
            else
            {
                file += QuranNavigator.Quran.Reciter[QuranSetting.Default.ReciterID].location + "\\" + getSoundName(sura, aya, no);
            }
            wavefile = file;
            startpos = start;
            endpos = end;
        }

        // get a sound name by specific format
        public string getSoundName(int sura, int aya, int no)
        {
            string soundName = "";
            // The file name format depends on the reciter folder, compared case-insensitively.
            // Some formats use the sura number and others use the third table field "no"; any
            // other folder gets "<sura>.mp3".
            if (QuranNavigator.Quran.Reciter[QuranSetting.Default.ReciterID].location.ToLower() == "saadghamidi")
            {
                soundName = "S" + sura.ToString() + ".mp3";
            }
            else if (QuranNavigator.Quran.Reciter[QuranSetting.Default.ReciterID].location.ToLower() == "menshawy")
            {
                soundName = "MN" + this.getLast(no, 2) + ".mp3";
            }
            else if (QuranNavigator.Quran.Reciter[QuranSetting.Default.ReciterID].location.ToLower() == "hosari")
            {
                soundName = "hsr" + no.ToString() + ".mp3";
            }
            else if (QuranNavigator.Quran.Reciter[QuranSetting.Default.ReciterID].location.ToLower() == "sudes")
            {
                soundName = "S" + sura.ToString() + ".wav";
            }
            else if (QuranNavigator.Quran.Reciter[QuranSetting.Default.ReciterID].location.ToLower() == "huthi")
            {
                soundName = "htf" + no.ToString() + ".mp3";
            }
            else if (QuranNavigator.Quran.Reciter[QuranSetting.Default.ReciterID].location.ToLower() == "ajmi")
            {
                soundName = "S" + sura.ToString() + ".mp3";
            }
            else if (QuranNavigator.Quran.Reciter[QuranSetting.Default.ReciterID].location.ToLower() == "basit")
            {
                soundName = "S" + sura.ToString() + ".wav";
            }
            else if (QuranNavigator.Quran.Reciter[QuranSetting.Default.ReciterID].location.ToLower() == "basfar")
            {
                soundName = this.getLast(no, 3) + ".mp3";
            }
            else if (QuranNavigator.Quran.Reciter[QuranSetting.Default.ReciterID].location.ToLower() == "qahtani")
            {
                soundName = this.getLast(no, 2) + ".mp3";
            }
            else if (QuranNavigator.Quran.Reciter[QuranSetting.Default.ReciterID].location.ToLower() == "thubaiti")
            {
                soundName = this.getLast(sura, 3) + ".mp3";
            }
            else if (QuranNavigator.Quran.Reciter[QuranSetting.Default.ReciterID].location.ToLower() == "mishari")
            {
                soundName = "msr" + no.ToString() + ".mp3";
            }
            else if (QuranNavigator.Quran.Reciter[QuranSetting.Default.ReciterID].location.ToLower() == "shatiri")
            {
                soundName = "str" + no.ToString() + ".mp3";
            }
            else
            {
                soundName = sura.ToString() + ".mp3";
            }
            return soundName;
        }

        // get last number of length
        public string getLast(int no, int length) 
        {
            // Left-pads with zeros and keeps the last length digits: getLast(7, 3) gives "007",
            // getLast(12, 2) gives "12", and getLast(1234, 3) gives "234".
            string x = "000" + no;
            return x.Substring(x.Length - length, length);
        }

        // get some line from compact file
        public string getFile(string compactfile, int lineno)
        {
            // Reads record lineno from the packed file; if nothing comes back the result is an
            // empty string.
            Cab cab = new Cab();
            Cab.CabInfo gCabInfo;
            gCabInfo = cab.getCabInfo(compactfile, "CAB_PASSWORD_PLACEHOLDER");
            byte[] rawData = cab.ExportRawString(gCabInfo, lineno);

            if (rawData == null) { return ""; }

            // The bytes are decoded with code page 1256 and trimmed of surrounding whitespace.
            string contain = System.Text.Encoding.GetEncoding(1256).GetString(rawData);
            contain = contain.Trim();
            if (contain.EndsWith("\r\n")) { contain = contain.Substring(0, contain.Length - 2); }
            return contain;
            
        }

        #region Add Aya
        /// <summary>
        /// Appends one item without run flags; soundInitial sets those later. It also turns repeat
        /// mode off, which changeReader puts back.
        /// </summary>
        public void addAya(int sura, int aya)
        {
            isRepeat = false;
            String wavefile = "";
            double startpos = 0;
            double endpos = 0;
            this.getFileInfo(sura, aya, ref wavefile, ref startpos, ref endpos);
            // Grows capacity in steps of 500 when full, including after makeRepeat has sized the
            // array exactly.
            if (nsoundItem >= soundItem.Length)
            {
                System.Array.Resize(ref soundItem, soundItem.Length + 500);
            }
            soundItem[nsoundItem].mediaSrc = wavefile;
            soundItem[nsoundItem].startPos = startpos;
            soundItem[nsoundItem].endPos = endpos;
            soundItem[nsoundItem].sura = sura;
            soundItem[nsoundItem].aya = aya;
            nsoundItem += 1;
        }
        #endregion

        #region Some Module
        public void readThisSura(int sura)
        {
            this.readThisSura(sura, 1);
        }

        /// <summary>
        /// Queues the whole sura from its besm (aya 0 to -1, meaning last aya), with each aya
        /// repeated repeatcount times in place.
        /// </summary>
        public void readThisSura(int sura, int repeatcount)
        {
            clsSound();
            addAyas(sura, 0, sura, -1, repeatcount);
            startPlaySound();
        }

        public void readThisSura(int sura, int repeatcount, int repeatrange)
        {
            clsSound();
            addAyas(sura, 0, sura, -1, repeatcount);
            if (repeatrange > 1)
            {
                makeRepeat(repeatrange);
            }
            startPlaySound();
        }

        /// <summary>
        /// Repeats the whole queue count times as a block, for example A B C with count 2 becomes A
        /// B C A B C. Only the first nsoundItem items are copied, and the array is resized to
        /// exactly that total. Run flags are not copied, so the run flags must be recomputed before
        /// playback.
        /// </summary>
        public void makeRepeat(int count)
        {
            int levelone = nsoundItem;
            int max = levelone * count;
            System.Array.Resize(ref soundItem, max);
            if (count > 1)
            {
                // Block i occupies indexes levelone * i through levelone * i + levelone - 1; with
                // 3 items, block 1 fills 3 to 5 from 0 to 2.
                for (int i = 1; i < count; i++)
                {
                    int start = levelone * i;
                    for (int j = 0; j < levelone; j++)
                    {
                        soundItem[start + j].mediaSrc = soundItem[j].mediaSrc;
                        soundItem[start + j].startPos  = soundItem[j].startPos;
                        soundItem[start + j].endPos  = soundItem[j].endPos;
                        soundItem[start + j].sura = soundItem[j].sura;
                        soundItem[start + j].aya  = soundItem[j].aya;
                    }
                }
            }
            nsoundItem = max;
        }

        /// <summary>
        /// Plays the whole part that contains the given aya; the part number is clamped to 1..30
        /// before its bounds are loaded.
        /// </summary>
        public void readThisPart(int sura, int aya)
        {
            int suraStart = 0;
            int ayaStart = 0;
            int suraEnd = 0;
            int ayaEnd = 0;
            int part = Quran.getPartFromAya(sura, aya);
            clsSound();
            if (part < 1) { part = 1; }
            if (part > 30) { part = 30; }
            Quran.loadPartInfo(part, ref suraStart, ref ayaStart, ref suraEnd, ref ayaEnd);
            addAyas(suraStart, ayaStart, suraEnd, ayaEnd);
            startPlaySound();
        }

        public void readThisPart(int part)
        {
            this.readThisPart(part, 1, 0);
        }

        /// <summary>
        /// Plays part number part, with each aya repeated repeatcount times; out-of-range numbers
        /// are clamped to 1 or 30.
        /// </summary>
        public void readThisPart(int part, int repeatcount, int zero)
        {
            int suraStart = 0;
            int ayaStart = 0;
            int suraEnd = 0;
            int ayaEnd = 0;
            clsSound();
            if (part < 1) { part = 1; }
            if (part > 30) { part = 30; }
            Quran.loadPartInfo(part, ref suraStart, ref ayaStart, ref suraEnd, ref ayaEnd);
            addAyas(suraStart, ayaStart, suraEnd, ayaEnd, repeatcount);
            startPlaySound();
        }

        public void readThisPart(int part, int repeatcount, int zero, int repeatrange)
        {
            int suraStart = 0;
            int ayaStart = 0;
            int suraEnd = 0;
            int ayaEnd = 0;
            clsSound();
            if (part < 1) { part = 1; }
            if (part > 30) { part = 30; }
            Quran.loadPartInfo(part, ref suraStart, ref ayaStart, ref suraEnd, ref ayaEnd);
            addAyas(suraStart, ayaStart, suraEnd, ayaEnd, repeatcount);
            if (repeatrange > 1)
            {
                makeRepeat(repeatrange);
            }
            startPlaySound();
        }

        public void addFromThisAyaToEndSura(int sura, int aya)
        {
            clsSound();
            addAyas(sura, aya, sura, -1);
            startPlaySound();
        }

        /// <summary>
        /// Plays from the given aya to the last aya of the part that contains it.
        /// </summary>
        public void addFromThisAyaToEndPart(int sura, int aya)
        {
            clsSound();
            int part = Quran.getPartFromAya(sura, aya);
            int tempsurastart = 0;
            int tempayastart = 0;
            int tempsuraend = 0;
            int tempayaend = 0;
            Quran.loadPartInfo(part, ref tempsurastart, ref tempayastart, ref tempsuraend, ref tempayaend);
            addAyas(sura, aya, tempsuraend, tempayaend);
            startPlaySound();
        }

        /// <summary>
        /// Like addFromThisAyaToEndPart, but starts at the sura's besm (aya 0) instead of at the
        /// given aya.
        /// </summary>
        public void addFromThisSuraToEndPart(int sura, int aya)
        {
            clsSound();
            int part = Quran.getPartFromAya(sura, aya);
            int tempsurastart = 0;
            int tempayastart = 0;
            int tempsuraend = 0;
            int tempayaend = 0;
            Quran.loadPartInfo(part, ref tempsurastart, ref tempayastart, ref tempsuraend, ref tempayaend);
            addAyas(sura, 0, tempsuraend, tempayaend);
            startPlaySound();
        }

        /// <summary>
        /// Plays from the given aya through the end of sura 114, with -1 meaning its last aya.
        /// </summary>
        public void addFromThisAya(int sura, int aya)
        {
            clsSound();
            addAyas(sura, aya, 114, -1);
            startPlaySound();
        }

        public void addFromThisSura(int sura)
        {
            clsSound();
            addAyas(sura, 0, 114, -1);
            startPlaySound();
        }

        public void readThisAya(int sura, int aya)
        {
            clsSound();
            addAyas(sura, aya, sura, aya);
            startPlaySound();
        }
        #endregion

        public void addAyas(int suraStart, int ayaStart, int suraEnd, int ayaEnd)
        {
            addAyas(suraStart, ayaStart, suraEnd, ayaEnd, 1);
        }
        /// <summary>
        /// Appends the range from (suraStart, ayaStart) to (suraEnd, ayaEnd), where aya 0 is the
        /// besm and ayaEnd -1 means the sura's last aya. Inner suras always run from 0 to their aya
        /// count.
        /// </summary>
        public void addAyas(int suraStart, int ayaStart, int suraEnd, int ayaEnd, int repeatcount)
        {
            // A sura below 1 adds nothing, which also keeps SuraTable from being indexed at -1.
            if (suraStart < 1 || suraEnd < 1) { return; }
            // Without activation, only ranges inside suras 1 and 2 are queued; anything beyond
            // shows the activation message and adds nothing.
            if (Quran.ActiveOK != true)
            {
                if (suraStart > 2 || suraEnd > 2)
                {
                    Quran.showMessageActivateRequired();
                    return;
                }
            }
            int ayaCount = 0;
            int firstAya = 0;
            int lastAya = 0;
            int count = 1;
            for (int sura = suraStart; sura <= suraEnd; sura++)
            {
                ayaCount = Quran.SuraTable[sura - 1].ayaCount;
                if (sura == suraStart) { firstAya = ayaStart; } else { firstAya = 0; }
                if (sura == suraEnd) { lastAya = ayaEnd; } else { lastAya = ayaCount; }
                // -1 is resolved per sura, so only the last sura of the range can be open-ended.
                if (lastAya == -1) { lastAya = ayaCount; }

                for (int x = firstAya; x <= lastAya; x++)
                {
                    // Suras 1 and 9 get no separate besm: x moves to 1 and the loop goes on from
                    // there, for example 0..3 in sura 9 adds ayas 1, 2 and 3.
                    if (((sura == 1) && (x == 0)) || ((sura == 9) && (x == 0))) { x++; }
                    // The same skip applies to the besm for reciter 1, in every sura.
                    if (x == 0 && QuranSetting.Default.ReciterID == 1) { x++; } // this reciter does not have besm
                    count = repeatcount;
                    // The besm is queued once even when ayas repeat; sura 2, ayas 0..2 with
                    // repeatcount 2 gives besm, 1, 1, 2, 2.
                    if (x == 0) { count = 1; }
                    for (int i = 1; i <= count; i++)
                    {
                        this.addAya(sura, x);
                    }
                }
            }
        }

        #region Other
        private void modifiedWave()
        {
        }
        #endregion

    }
}
