namespace PipeGallery.Correlator
{
    /// <summary>
    /// Specifies sound format formats.
    /// </summary>
    public enum WaveFormats 
    {
        /// <summary>WAVE_FORMAT_PCM </summary>
        Pcm= 1,
        /// <summary>WAVE_FORMAT_IEEE_FLOAT.</summary>
        Float = 0x3      
    }
}
