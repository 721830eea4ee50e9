/*
 * Starts the Windows Forms application on a single-threaded apartment thread, enables visual
 * styles and GDI text rendering, then runs the add-controller dialog as the main form until
 * Application.Exit.
 */
using System;
using System.Windows.Forms;
using Microsoft.EnterpriseManagement.Administration;
using Microsoft.EnterpriseManagement.Monitoring;
using GaldaLor.OM.Library.SCOM;
using GaldaLor.OM.Library.UserControls.Error;

namespace GaldaLor.ControllerAction.AddController
{
    internal static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new OM.Management.Controller.AddController.AddControllerDialog());
        }
    }
}
