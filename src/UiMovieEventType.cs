public enum UiMovieEventType
{
    /// <summary>
    /// Explicit numbers keep stored or passed event codes stable if entries are reordered.
    /// </summary>
    START           = 0,    // on play when start is false.
    PAUSE           = 1,    // On play when pause is false
    END             = 2,    // When a video has ended, and not stopped
    STOP            = 3     // When a video has ended via a stop call
}
