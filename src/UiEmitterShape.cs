public enum UiEmitterShape
{
    /// <summary>
    /// RECT is zero, which makes it the default shape.
    /// </summary>
    RECT,           /// <summary> The particles get spawned within a rectangle. </summary>
    Ellipse,        /// <summary> The particles get spawned within a ellipse. </summary>
}
