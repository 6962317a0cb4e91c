namespace ProtoBuf
{
	/// <summary>
	/// Indicates how implicit fields should be assigned
	/// </summary>
	public enum ImplicitFields
	{
		/// <summary>
		/// No implicit rules (only those defined via attributes)
		/// </summary>
		None,
        /// <summary>
        /// Include ALL public members as implicit fields, using the default rules; do not apply implicit rules to
        /// any non-public members
        /// </summary>
        AllPublic,
        /// <summary>
        /// Include ALL members (public and private) as implicit fields
        /// </summary>
        AllFields
    }
}
