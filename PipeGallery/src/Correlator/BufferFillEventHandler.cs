namespace PipeGallery.Correlator
{
    using System;

    /// <summary>
    /// A buffer fill event handler.
    /// </summary>
    /// <param name="data">The data.</param>
    /// <param name="size">The size.</param>
    public delegate void BufferFillEventHandler(IntPtr data, int size);
}
