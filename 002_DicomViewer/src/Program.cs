/*
 * Starts the viewer: it sets English UI resources, registers the built-in and external codec
 * libraries, loads the DICOM data dictionary, then runs the Main form on this STA thread.
 */
using System;
using System.Windows.Forms;
using Dicom;
using Dicom.Data;
using System.IO;
using Dicom.Codec;
using System.Net.Sockets;
using System.Threading;
using DicomViewer;
using Utils;
using System.Globalization;

namespace DicomViewer
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            DicomCodec.RegisterCodecs();
            DicomCodec.RegisterExternalCodecs(@"externalcodecs\libijg8.dll", @"externalcodecs\libijg12.dll");
            // A userdict file in the working directory replaces the internal dictionary entirely;
            // privatedict, if present, is imported on top of whichever dictionary loaded.
            if (File.Exists("userdict"))
            {
                DcmDictionary.ImportDictionary("userdict");
            }
            else
            {
                DcmDictionary.LoadInternalDictionary();
            }
            if (File.Exists("privatedict"))
            {
                DcmDictionary.ImportDictionary("privatedict");
            }

            Application.Run(new Main());
        }

        
    }
}
