namespace ProtoBuf.Meta
{
    /// <summary>
    /// Indicates that a type has been encounted that is not specified in the model, allowing the event
    /// handler the opportunity to rectify the situation by supplying a custom encoder.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="args">The type that triggered this event.</param>
    public delegate void TypeFormatEventHandler(object sender, TypeFormatEventArgs args);
}
