// Stand-in for the commercial skin library's SkinEngine component. The real library draws the
// program's windows and menus in a skin; this one only keeps what it is given and draws nothing.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sunisoft.IrisSkin
{
    public class SkinEngine : Component
    {
        public string SerialNumber;
        public bool SkinDialogs;
        public string SkinFile;
        public readonly Form Form;
        public readonly List<ContextMenuStrip> ContextMenuStrips = new List<ContextMenuStrip>();

        public SkinEngine()
        {
        }

        public SkinEngine(Form form)
        {
            Form = form;
        }

        public void AddContextMenuStrip(ContextMenuStrip menu)
        {
            ContextMenuStrips.Add(menu);
        }
    }
}
