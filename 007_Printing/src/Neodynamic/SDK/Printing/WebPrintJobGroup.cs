/*
 * Packs several print jobs into one string: a fixed signature, then each job's string joined by
 * the U+001D control character. Reading checks the signature, splits on that character and
 * rebuilds every job with WebPrintJob.CreateFromString, replacing the current list. None of the
 * separators used inside a job string is U+001D, so the split stays aligned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Neodynamic.SDK.Printing { 
    public class WebPrintJobGroup {
        #region Private Members
        /// <summary>
        /// U+001D separates job strings. It must differ from every character a job string can
        /// contain.
        /// </summary>
        private char separator = '\u001D';
        /// <summary>
        /// Prefix that CreateFromString requires; strings without it are ignored.
        /// </summary>
        private string _groupSignature = "SignaturePrintJobGroup";
        private List<WebPrintJob> _printJobs = new List<WebPrintJob>();

        #endregion


        public WebPrintJobGroup() {

        }

        public List<WebPrintJob> PrintJobs {
            get {
                return this._printJobs;
            }
        }


        public override string ToString() {
            return ToStringInternal();
        }

        private string ToStringInternal() {
            // An empty list throws ArgumentNullException.
            if (_printJobs == null || _printJobs.Count == 0)
                throw new ArgumentNullException("PrintJobs", "Missing WebPrintJob group.");

            StringBuilder printJobGroup = new StringBuilder();
            printJobGroup.Append(_groupSignature);
            for (int i = 0; i < _printJobs.Count; i++) {
                // Each job's ToString can throw and also writes default settings into that job.
                printJobGroup.Append(_printJobs[i].ToString());
                if (i + 1 < _printJobs.Count) {
                    printJobGroup.Append(separator);
                }       
            }

            return printJobGroup.ToString();
        }

        
        public void CreateFromString(string webPrintJobGroupData) {
            CreateFromStringInternal(webPrintJobGroupData);
        }

        private void CreateFromStringInternal(string webPrintJobGroupData) {

            if (string.IsNullOrEmpty(webPrintJobGroupData))
                return;

            // Input without the signature returns before the list is touched.
            if (!webPrintJobGroupData.StartsWith(_groupSignature))
                return;

            string[] printJobs = webPrintJobGroupData.Substring(_groupSignature.Length).Split(new char[]{separator});
            if (printJobs == null || printJobs.Length == 0)
                return;

            // The list is cleared only after the input passes both checks. Each resulting part
            // becomes a new job, in order.
            this._printJobs.Clear();
            foreach (string printJobStr in printJobs) {
                WebPrintJob pj = new WebPrintJob();
                pj.CreateFromString(printJobStr);
                this._printJobs.Add(pj);
            }

        }

    }
}
