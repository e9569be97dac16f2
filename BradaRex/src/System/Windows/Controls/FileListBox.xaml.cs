using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using BradaRex;
using BradaRex.FileSystem;
using System.Windows.Forms;
using Imf = System.Drawing.Imaging;
using Drawing = System.Drawing;

namespace System.Windows.Controls {
    /// <summary>
    /// FileListBox.xaml 的交互逻辑
    /// </summary>
    public partial class FileListBox : ListBox {
    }
}
