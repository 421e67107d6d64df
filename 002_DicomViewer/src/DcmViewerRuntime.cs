namespace DicomViewer
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using Utils;

    /// <summary>
    /// Process-wide state shared by the viewer, the print dialog and the print clients.
    /// </summary>
    public class DcmViewerRuntime : Utils.Runtime
    {
        // Static Fields
        public static string currentFileName;
        public static System.Drawing.Image currentImg;

        public static Utils.Config Configuration;
        public static IDictionary<Guid, string> joblist;
        public static PrintPanel printPanel;

        // Static Methods
        static DcmViewerRuntime()
        {
            joblist = null;
            printPanel = null;
            currentFileName = "";
            Configuration = null;
            // Both checks always pass, because the fields were set to null just above.
            if (joblist == null) joblist = new Dictionary<Guid, string>();
            if (Configuration == null) Configuration = new Utils.Config();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void setJoblist(Guid uid, string jobname, string operType)
        {
            lock (joblist)
            switch (operType)
            {
                case "add":  //添加
                    if (!joblist.ContainsKey(uid))
                        joblist.Add(uid, jobname);
                    break;
                case "sub":  //删除
                    if (joblist.ContainsKey(uid))
                      joblist.Remove(uid);
                    break;
            }

            if (printPanel != null)
            {
                printPanel.listClear(); //刷新列表
                // This can run on a print client's network thread. The list box calls marshal to
                // the UI thread, so a copy taken under the dictionary's lock is listed, outside it.
                IEnumerator<KeyValuePair<Guid, string>> it;
                lock (joblist) it = new List<KeyValuePair<Guid, string>>(DcmViewerRuntime.joblist).GetEnumerator();
                while (it.MoveNext())
                {
                    printPanel.AddItemToListBox(it.Current.Value);
                }
            }
        }
    }
}
