namespace ProtoBuf.Meta
{
	/// <summary>
	/// Handles the notification that the model lock was contended.
	/// </summary>
	/// <param name="sender">The source of the event.</param>
	/// <param name="args">The details of the contention.</param>
    public delegate void LockContentedEventHandler(object sender, LockContentedEventArgs args);
}
