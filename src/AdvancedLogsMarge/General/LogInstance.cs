/*
 * Reads one log file line by line and hands out one parsed message at a time. The GetNewMessage
 * flag works as a handshake: GetNextMessage returns the cached CurrentMessage until the caller
 * sets the flag, then reads the next non-empty line. At end of file it closes the reader and
 * returns an end marker with a null row and the largest timestamp, and it returns that marker on
 * every later call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SingletonEx;
using ViewModel;

    namespace AdvancedLogsMarge.General
    {
        public class LogInstance
        {
            private string _fileName;
            private string line = String.Empty;
            private TextReader rx;
            private bool closed = false;
            private List<TimeFromat> _timeFromats;

            public bool GetNewMessage { get; set; }

            public int LogInstanceId { get; set; }

            public LogMessage CurrentMessage { get; set; }

            public LogInstance(string filename, List<TimeFromat> timeFromats, int instanceId)
            {
                LogInstanceId = instanceId;
                _fileName = filename;
                _timeFromats = timeFromats;
                // The file opens here, so a missing file throws while LogHandler builds its
                // instances on the worker.
                rx = new StreamReader(_fileName);
                GetNewMessage = true;
            }

            public LogMessage GetNextMessage()
            {
                if (!GetNewMessage||closed)
                    return CurrentMessage;

                try
                {
                    line = String.Empty;
                    while ((line = rx.ReadLine()) != null)
                    {
                        // Blank lines are skipped and never become messages.
                        if (String.IsNullOrEmpty(line))
                            continue;
                        CurrentMessage = new LogMessage(line, _timeFromats,LogInstanceId);
                        GetNewMessage = false;
                        return CurrentMessage;
                    }

                }
                catch (Exception e)
                {
                    // Only the message text is carried into the new exception.
                    throw (new Exception(e.Message));
                }
                

                rx.Close();
                rx.Dispose();
                closed = true;
                GetNewMessage = false;
                // Passing null formats makes LogMessage set DateTime.MaxValue, so the end marker
                // sorts after every parsed row.
                CurrentMessage = new LogMessage(null, null,LogInstanceId);
                return CurrentMessage;

            }
        }

    }
