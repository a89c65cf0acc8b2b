/*
 * Shorter name for PopupIsOrNotWindow; content and the optional title pass straight to its
 * constructor.
 */
namespace PipeGallery.View
{
    /// <summary>
    /// 提示窗口（确定/取消），即PopupIsOrNotWindow
    /// </summary>
    public class PopupWindow : PopupIsOrNotWindow
    {
        public PopupWindow(string content, string title = null) : base(content, title)
        {
        }
    }
}
