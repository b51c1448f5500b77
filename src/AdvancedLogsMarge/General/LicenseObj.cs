/*
 * Gates the program on a registration key and on a license file kept next to the executable.
 * DoLicense checks the key's digits and, if they pass, writes a file of random bytes in which
 * every third byte of the leading block rises by a fixed step from a random start. ValidateLicense
 * reads that file back and sets IsLicensed when the step pattern holds. VerifyIntegrity only
 * checks that the file exists. LogHandler reads IsLicensed to cap how much it merges.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace AdvancedLogsMarge.General
{
    public class LicenseObj
    {
        /// <summary>
        /// Writing in GenerateLicense and reading in ValidateLicense and VerifyIntegrity all use
        /// this one path under the application base directory.
        /// </summary>
        private string regfile = AppDomain.CurrentDomain.BaseDirectory + "Adlm.dll";
        public bool IsLicensed { get; set; }

        public LicenseObj()
        {
            IsLicensed = false; 
        }
        
        public void DoLicense(string key)
        {
            if (ValidateLicenseKey(key))
            {
                GenerateLicense();
                IsLicensed = true;
                MessageBox.Show("Registration Successful", "Info", MessageBoxButtons.OK,MessageBoxIcon.Information);
            }
            else
                MessageBox.Show("Invalid registration key", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public void GenerateLicense()
        {
            // File.Create replaces any license file that is already there.
            FileStream fs = File.Create(regfile);
            
            var data=GenerateLicenseFile().ToArray();
            
            fs.Write(data, 0, data.Length);
            fs.Close();
            fs.Dispose();
        }

        public bool ValidateLicenseKey(string key)
        {
            bool retVal = false;

            // Only keys of exactly 19 characters go on to the digit check.
            if (key.Length != 19)
                return retVal; 
            
            try
            {
                var numbersonly = key.Split('-');
                // The key needs at least four dash-separated parts, with a digit at index k of
                // part k; a missing part, a short part or a non-digit throws, and the catch below
                // turns that into false.
                int numcheck = int.Parse(numbersonly[0][0].ToString()) + int.Parse(numbersonly[1][1].ToString()) + int.Parse(numbersonly[2][2].ToString());
                
                // A zero sum is rejected, so three zero digits never pass.
                if (numcheck == 0)return retVal; 
               
                // A single digit can't exceed 9, so a sum of 10 or more can never match.
                if (int.Parse(numbersonly[3][3].ToString()) == numcheck)
                    retVal = true;
            }
            catch { }

            return retVal;
        }

        public List<byte> GenerateLicenseFile()
        {
            Random rnd = new Random();
           
            // The start value is in 30..49.
            byte unite = (byte)rnd.Next(30,50);
           
            var retList = new List<byte>();

            byte cyclesize = 3;
            // This fills 90 bytes; positions 0, 3, …, 87 get unite+j, a step of 3, and the rest
            // are random. With unite 40, bytes 0, 3 and 6 are 40, 43 and 46. The largest value,
            // 49+87=136, still fits in a byte.
            for (byte j = 0; j < 3 * 30; j++)
            {
                if (j % cyclesize == 0)
                    retList.Add((byte)(unite + j));
                else
                    retList.Add((byte)rnd.Next(30, 70));
            }

            // 1920 random padding bytes follow, so the file is 2010 bytes long.
            for (int j = 0; j < 128 * 15; j++)
                retList.Add((byte)rnd.Next(30, 70));

            return retList;
        }

        private bool ValidateLicenseFile(List<byte> key)
        {
            // For a file from GenerateLicenseFile this difference is always 3.
            int test = key[3] - key[0];
            
            if (test == 0) return false;
            
            // i runs 0, 3, …, 84, so positions up to 87 are checked; a shorter file throws, and
            // ValidateLicense swallows the exception.
            for (byte i = 0; i < 3 * 29; i += 3)
            {
                if (test != key[i + 3] - key[i])
                    return false;
            }
 
            return true;
        }

        public void ValidateLicense()
        {
            // A missing or unreadable file leaves IsLicensed at its previous value.
            try
            {
                FileStream fs = File.OpenRead(regfile);
                var data = new byte[fs.Length];
                fs.Read(data, 0, data.Length);
                fs.Close();
                fs.Dispose();
            
                IsLicensed= ValidateLicenseFile(data.ToList());
            }
            catch { }
        }
     
        public bool VerifyIntegrity()
        {
            FileInfo fi = new FileInfo(regfile);
            
            if (!fi.Exists)
            {
                MessageBox.Show(String.Format("Missing {0} file", regfile), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }
    }
}
