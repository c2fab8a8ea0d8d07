using Model;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using BLL;
namespace ServerApplication
{
    class StkProcess
    {
        private DateTime lastTimeAccessTimeChanged; //when ,acess.txt is lastime chanedg

        private PassTimesInfo passTimeInfo; // for sql to insert

        private PassTimeBLL passTimeBll;    // for sql to inseert
        public SemaphoreSlim sem;           // wait between file checks

        private Thread stkProcessControl;  // the thread that checks the file
        private string backUpAccessData;   // to comparing if access.txt data changed

        public StkProcess()
        {
            lastTimeAccessTimeChanged = new DateTime();
            passTimeInfo = new PassTimesInfo();
            passTimeBll = new PassTimeBLL();
            sem = new SemaphoreSlim(0);
            sem.Release(); // relese a lock
            stkProcessControl = new Thread(CheckAccessTimeToWriteDb);  // new a thread to check the file
            stkProcessControl.IsBackground = true; // ends with the process when Enter stops Main
            stkProcessControl.Start(); //activated
            Console.WriteLine("\r\n StkProcess Is Activated"); // init print
        }

        public void CheckAccessTimeToWriteDb() // methods to read the file and write to sql
        {
            // Nothing is read from the file until a login has set LoginBLL.loggedIn; this is checked
            // every 200 ms.
            while (!LoginBLL.loggedIn) // wait until the loginBll sets the special value
            {
                Thread.Sleep(200);
            }
            while (true)
            {
                if (File.Exists("d:/temp-3/access.txt")) // if access.txt exist in d:/temp-3/ directory
                {
                    if (lastTimeAccessTimeChanged != File.GetLastWriteTime("d:/temp-3/access.txt")) // if access change date is different with last modify date
                    {
                        lastTimeAccessTimeChanged = File.GetLastWriteTime("d:/temp-3/access.txt"); // get new modify date

                        FileStream fs = new FileStream("d:/temp-3/access.txt", FileMode.OpenOrCreate, FileAccess.Read); // read the file
                        StreamReader sr = new StreamReader(fs);

                        String str;
                        DateTime time; // the date on the current line
                        int counter = 0;
                        passTimeInfo.GSId = 1; // from data list
                        passTimeInfo.StatusId = 1; // from data list

                        // If the text equals the last content read, it is skipped and the
                        // watcher goes on to its next wait.
                        if (backUpAccessData == (str = sr.ReadToEnd())) // skip if data isnt changed
                        {
                            sr.Close();
                            continue;
                        }
                        else
                        {
                            backUpAccessData = str;
                        }

                        fs.Position = 0; // set stream position to 0
                        sr = new StreamReader(fs); // a new reader skips a byte order mark again, as the first did

                        // Lines that are no date, such as empty ones, are skipped; the others are
                        // read in pairs: the first is a start time and the next its end time. A
                        // trailing unpaired start line is never inserted.
                        while ((str = sr.ReadLine()) != null) //until null
                        {
                            if (!DateTime.TryParse(str, out time)) // skip a line that is no date
                            {
                                continue;
                            }
                            if (counter == 0) // first time get start time
                            {
                                passTimeInfo.StartTime = time; // the readble date and time
                                counter = 1;
                            }
                            else // second time get end time
                            {
                                passTimeInfo.EndTime = time; // the readble date and time
                                counter = 0;

                                // The same passTimeInfo instance is reused for every pair, so only
                                // its current field values are written on each insert.
                                passTimeBll.InsertPassTime(passTimeInfo); // insert data to sql

                            }
                            
                        }
                        sr.Close(); // close the streamer
                    }
                    else // if file modifyed time is the same with the last modifyed time then go to wait for ther file chantcging alert
                    {
                        // The count starts at 1, so the first wait returns at once. Later waits
                        // time out after 10 seconds unless something else calls Release.
                        sem.Wait(10000);// realse the thread and go for new update.
                    }

                }

            }
        }
    }
}
