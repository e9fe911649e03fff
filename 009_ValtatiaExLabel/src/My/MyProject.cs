using System.Windows.Forms;
using Microsoft.VisualBasic.ApplicationServices;
using Microsoft.VisualBasic.Devices;

namespace Valtatia.ExLabel.My
{
    /// <summary>
    /// The "My" objects that the VB compiler writes for a Windows Forms project: the application
    /// (command line, assembly info) and the computer (clipboard, file system, name).
    /// </summary>
    internal static class MyProject
    {
        private static MyApplication m_Application;
        private static Computer m_Computer;

        internal static MyApplication Application
        {
            get
            {
                if (m_Application == null) m_Application = new MyApplication();
                return m_Application;
            }
        }

        internal static Computer Computer
        {
            get
            {
                if (m_Computer == null) m_Computer = new Computer();
                return m_Computer;
            }
        }
    }

    internal class MyApplication : WindowsFormsApplicationBase
    {
        public MyApplication() : base(AuthenticationMode.Windows)
        {
        }
    }
}
