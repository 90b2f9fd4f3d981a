using System;
using System.Windows.Forms;

namespace MailUI
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new MainForm());
        }
    }
}
