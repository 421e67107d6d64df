// Stand-in for cfgtool.exe, the outside configuration tool that NewScp's tray menu item 手动配置 starts
// with "<program path> hidden": it starts and shows which program it was started for.
using System;
using System.Windows.Forms;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        Application.EnableVisualStyles();
        MessageBox.Show("cfgtool (stand-in) started for: " + (args.Length > 0 ? args[0] : "(no program)")
            + "\nArguments: " + string.Join(" ", args), "cfgtool");
    }
}
