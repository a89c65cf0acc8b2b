using System.Windows.Controls;

namespace ONIX.Control
{
    /// <summary>
    /// 水印文本框：程序只用到TextBox本身的成员
    /// </summary>
    public class WatermarkTextBox : TextBox
    {
    }
}
