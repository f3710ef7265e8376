using System;
using System.Windows.Forms;

using System.Runtime.InteropServices;

namespace BriveLio
{
   // wrapper that allows us to render the ListView the same way Windows Explorer does
   public class ThemedListView : ListView
   {
      [DllImport("uxtheme.dll", ExactSpelling = true, CharSet = CharSet.Unicode)]
      internal extern static int SetWindowTheme(IntPtr hWnd, string appName, string partList);

      /// <summary>
      /// The theme needs a live handle. If the handle is recreated, this runs again and reapplies
      /// it.
      /// </summary>
      protected override void OnHandleCreated(EventArgs e)
      {
         base.OnHandleCreated(e);
         SetWindowTheme(this.Handle, "explorer", null);
         this.DoubleBuffered = true;
      }
   }
}
