/*
 * Creates the program's data folders when the application object is constructed.
 */
namespace PipeGallery
{
    /// <summary>
    /// App
    /// </summary>
    public partial class App : System.Windows.Application
    {
        /// <summary>
        /// 创建程序写入数据的文件夹
        /// </summary>
        public App()
        {
            // These relative paths resolve against the current working directory, not the
            // executable's folder, and existing folders are left as they are.
            System.IO.Directory.CreateDirectory("data\\listen");
            System.IO.Directory.CreateDirectory("data\\ranging");
            System.IO.Directory.CreateDirectory("data\\locate");
            // Anchored to the executable's folder instead.
            System.IO.Directory.CreateDirectory(System.AppDomain.CurrentDomain.BaseDirectory + "File\\audio");
            System.IO.Directory.CreateDirectory(System.AppDomain.CurrentDomain.BaseDirectory + "File\\snapshot");
        }
    }
}
