/*
 * Merges several log files into one output file in timestamp order on a background worker.
 * MargeLogs stores the inputs and starts the worker. worker_DoWork opens one LogInstance per file,
 * keeps one pending message per file, picks the earliest each pass and appends its row to a
 * buffer. The buffer goes to the output file every 10000 passes and whenever a file ends.
 * StopScanning is checked on each pass, and without a license the merge stops after 100 passes.
 * worker_RunWorkerCompleted clears InProgress and reports the outcome.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using Helper;
using SingletonEx;
using ViewModel;

namespace AdvancedLogsMarge.General
{
    public class LogHandler
    {
        private string savedFileName;
        private List<string> fileList;
        private List<TimeFromat> _timeFromats;
        private BackgroundWorker _worker= new BackgroundWorker();

        public bool StopScanning { get; set; }
        public bool InProgress { get; set; }
        
        public void MargeLogs(string savedfilename, List<string> files, List<TimeFromat> timeFromats)
        {
            InProgress = true;
            StopScanning = false;
            savedFileName = savedfilename;
            fileList = files;
            _timeFromats = timeFromats; 
            // Each run gets a fresh worker, so handlers are never attached twice to the same
            // worker.
            _worker = new BackgroundWorker();
            _worker.DoWork += new DoWorkEventHandler(worker_DoWork);            
            _worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            _worker.WorkerReportsProgress = true;
            _worker.RunWorkerAsync();
            
        }
      
        
        void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The license is read once per run, so licensing during a merge doesn't lift the cap.
            bool islicensed = Singleton.Instance<LicenseObj>().IsLicensed;
                    
            var txt = new StringBuilder();
            int tickcount = 0;
            var logInstance=new List<LogInstance>();

            // The loop index becomes the instance id, which also serves as the index into
            // logInstance and messages.
            for (int i = 0; i < fileList.Count; i++)
                logInstance.Add(new LogInstance(fileList[i], _timeFromats,i));
            
            
            int fileCount = logInstance.Count;
            LogMessage currentMessage;
            var messages = new List<LogMessage>();
            bool firecycle = true;
            while (true)
            {
                tickcount++;
                // Returning here leaves rows still in the buffer unwritten.
                if(StopScanning)
                    return;
                

                // GetNextMessage never returns null, so after this pass messages holds one entry
                // per file at the index equal to its id.
                if (firecycle)
                {
                    firecycle = false;
                    for (int i = 0; i < fileCount; i++)
                    {
                        currentMessage = logInstance[i].GetNextMessage();
                        if (currentMessage != null)
                            messages.Add(currentMessage);
                    }
                }                

                // OrderBy is stable, so ties keep list order. Rows that match no format carry
                // DateTime.MinValue and come first. On equal timestamps a real row beats an end
                // marker, whose timestamp is DateTime.MaxValue.
                LogMessage minObj = messages.OrderBy(o => o.TimeStamp).ThenBy(o => o.Row == null).FirstOrDefault();
                
                // An end marker is picked only when every other pending message also has
                // DateTime.MaxValue.
                if (minObj.Row == null)//this mean log instance has reached end of file  
                {
                    HelperClass.AppandText(savedFileName, txt.ToString());
                    txt.Clear();
                    
                    logInstance.RemoveAt(minObj.LogInstanceId);

                    if (logInstance.Count == 0)
                        return;//done working all files recevied. 
                    
                    continue;
                }
                
                txt.AppendLine(minObj.Row);
                // Setting the flag makes the next call read a fresh line instead of returning the
                // cached message, and the file's slot in messages takes that new message.
                logInstance[minObj.LogInstanceId].GetNewMessage = true;
                messages[minObj.LogInstanceId] = logInstance[minObj.LogInstanceId].GetNextMessage();

                // Flushing every 10000 passes keeps the buffer from growing with the whole output.
                if (tickcount % 10000 == 0)
                {
                    HelperClass.AppandText(savedFileName, txt.ToString());
                    txt.Clear();
                }

                if (!islicensed)
                {
                    // An unlicensed run writes at most the rows gathered in its first 100 passes.
                    if (tickcount >= 100)
                    {
                        HelperClass.AppandText(savedFileName, txt.ToString());
                        return;
                    }
                }

            }
            
            
        }
         private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
         {
             
             InProgress = false;
             // e.Error is set when worker_DoWork throws, for example when a LogInstance read
             // fails.
             if (e.Error != null)
                 HelperClass.ShowMessageBox(e.Error.Message);
             else if (StopScanning)
                 HelperClass.ShowMessageBox("Process Stopped");
             else
                 HelperClass.ShowMessageBox("Process completed");
             Singleton.Instance<ViewModel.ViewModel>().UpdateProgressBarVisibility();
         }
        
    }

}
