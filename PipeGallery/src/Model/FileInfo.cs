/*
 * Bindable description of one audio or snapshot file. Each setter stores the value and raises
 * PropertyChanged under its property name.
 */
using PipeGallery.Manage;
using System;

namespace PipeGallery.Model
{
    /// <summary>
    /// 音频或快照文件
    /// </summary>
    public class FileInfo : ModelBase
    {
        private int _order;
        public int Order
        {
            get { return _order; }
            // Setters raise the event even when the new value equals the old one.
            set { _order = value; RaisePropertyChanged("Order"); }
        }

        private string _fileName = string.Empty;
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; RaisePropertyChanged("FileName"); }
        }

        private string _fullPath = string.Empty;
        public string FullPath
        {
            get { return _fullPath; }
            set { _fullPath = value; RaisePropertyChanged("FullPath"); }
        }

        private long _fileSize;
        public long FileSize
        {
            get { return _fileSize; }
            // FileSizeText has no field of its own and is computed from _fileSize, so it is
            // announced here too, which refreshes bindings to it.
            set { _fileSize = value; RaisePropertyChanged("FileSize"); RaisePropertyChanged("FileSizeText"); }
        }

        /// <summary>
        /// 文件大小的显示文本
        /// </summary>
        public string FileSizeText
        {
            get { return Utils.BytesToStringSize(_fileSize); }
        }

        private DateTime _creationTimeUtc;
        public DateTime CreationTimeUtc
        {
            get { return _creationTimeUtc; }
            set { _creationTimeUtc = value; RaisePropertyChanged("CreationTimeUtc"); }
        }
    }
}
