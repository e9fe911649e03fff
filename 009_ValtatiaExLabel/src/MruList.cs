/*
 * Keeps a newest-first list of file paths in memory, stores it in the current user's registry and
 * rebuilds a menu's drop-down from it. The constructor loads saved entries, then builds the menu.
 * Add and Remove change the list, rewrite the whole registry key and rebuild the menu. Clicking an
 * entry raises OpenFile with its full path. Registry errors are caught and ignored, so the list
 * and menu keep working without saving.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Valtatia.ExLabel
{
    /// <summary>
    /// Most recently used files under a menu item: newest first, at most MaxEntries, kept in the
    /// current user's registry under Software\[application]\MRU.
    /// </summary>
    public class MruList
    {
        public delegate void OpenFileEventHandler(string strFilePath);

        public event OpenFileEventHandler OpenFile;

        private readonly string m_strApplicationName;
        private readonly ToolStripMenuItem m_mnuParent;
        private readonly int m_intMaxEntries;
        private readonly List<string> m_lstFiles = new List<string>();

        public MruList(string strApplicationName, ToolStripMenuItem mnuParent, int intMaxEntries)
        {
            m_strApplicationName = strApplicationName;
            m_mnuParent = mnuParent;
            m_intMaxEntries = intMaxEntries;
            LoadFiles();
            ShowFiles();
        }

        private string KeyPath
        {
            get { return @"Software\" + m_strApplicationName + @"\MRU"; }
        }

        public void Add(string strFilePath)
        {
            // Removing first moves a path already in the list to the top instead of adding it
            // twice; the match ignores case.
            Remove(strFilePath, false);
            m_lstFiles.Insert(0, strFilePath);
            // With a maximum of 4 and five entries after the insert, RemoveRange(4, 1) drops the
            // oldest entry.
            if (m_lstFiles.Count > m_intMaxEntries) m_lstFiles.RemoveRange(m_intMaxEntries, m_lstFiles.Count - m_intMaxEntries);
            SaveFiles();
            ShowFiles();
        }

        public void Remove(string strFilePath)
        {
            Remove(strFilePath, true);
        }

        /// <summary>
        /// Passing false lets Add reuse the removal and save and redraw only once, after its insert
        /// and trim.
        /// </summary>
        private void Remove(string strFilePath, bool blnSave)
        {
            m_lstFiles.RemoveAll(x => string.Equals(x, strFilePath, StringComparison.OrdinalIgnoreCase));
            if (blnSave)
            {
                SaveFiles();
                ShowFiles();
            }
        }

        private void LoadFiles()
        {
            try
            {
                using (var key = Registry.CurrentUser.OpenSubKey(KeyPath))
                {
                    if (key == null) return;
                    // Reads File0 up to the maximum. Missing or empty values are skipped, so gaps
                    // close up.
                    for (int i = 0; i < m_intMaxEntries; i++)
                    {
                        string s = key.GetValue("File" + i) as string;
                        if (!string.IsNullOrEmpty(s)) m_lstFiles.Add(s);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void SaveFiles()
        {
            try
            {
                // Deleting the key first keeps old values from a longer list from staying behind.
                Registry.CurrentUser.DeleteSubKeyTree(KeyPath, false);
                using (var key = Registry.CurrentUser.CreateSubKey(KeyPath))
                    for (int i = 0; i < m_lstFiles.Count; i++) key.SetValue("File" + i, m_lstFiles[i]);
            }
            catch (Exception)
            {
            }
        }

        private void ShowFiles()
        {
            if (m_mnuParent == null) return;
            m_mnuParent.DropDownItems.Clear();
            for (int i = 0; i < m_lstFiles.Count; i++)
            {
                string strFile = m_lstFiles[i];
                // The caption is numbered from 1 and shows only the file name; the full path goes
                // in Tag and ToolTipText.
                var mnu = new ToolStripMenuItem((i + 1) + " " + Path.GetFileName(strFile)) { Tag = strFile, ToolTipText = strFile };
                // The path is read from the sender's Tag, not from the loop variable.
                mnu.Click += (s, e) => OpenFile?.Invoke((string)((ToolStripMenuItem)s).Tag);
                m_mnuParent.DropDownItems.Add(mnu);
            }
            m_mnuParent.Enabled = m_lstFiles.Count > 0;
        }
    }
}
