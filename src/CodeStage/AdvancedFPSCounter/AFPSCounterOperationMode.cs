using System;

namespace CodeStage.AdvancedFPSCounter
{
	/// <summary>
	/// Setups where Advanced FPS Counter binary should be used (Background or Normal)
	/// </summary>
	public enum AFPSCounterOperationMode : byte
	{
		/// <summary>
		/// FPS Counter will be completely removed from build or turned off in editor.
		/// </summary>
		Disabled, 
		
		/// <summary>
		/// Only "internal" playmode FPS and Memory values will be calculated and no output will be generated.
		/// For editor only.
		/// </summary>
		Background, 
		
		/// <summary>
		/// FPS Counter will operate in a regular mode (by default).
		/// </summary>
		Normal
	}
}
