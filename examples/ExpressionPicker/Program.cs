using System;
using System.Windows.Forms;
using BizQQSend.AppMain.SubForm;

/// <summary>
/// Does the host form's part for the emoticon picker: pops it up, writes each picked item's code
/// and name, and ends when the picker hides (a pick without Ctrl, or a click elsewhere).
/// </summary>
static class Program
{
    [STAThread]
    static void Main()
    {
        TExpressionForm picker = new TExpressionForm();
        picker.OutExp += item => Console.WriteLine("picked {0} {1}", item.ExpStr, item.Name);
        picker.VisibleChanged += delegate
        {
            if (!picker.Visible)
                Application.Exit();
        };
        TExpItem random = TExpressionForm.GetRandomExp();
        Console.WriteLine("random {0} {1}", random.ExpStr, random.Name);
        picker.Popup(100, 100);
        Application.Run();
    }
}
