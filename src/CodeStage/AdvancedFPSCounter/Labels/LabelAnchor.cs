namespace CodeStage.AdvancedFPSCounter.Labels
{
	/// <summary>
	/// FPS and Memory anchor positions for XGUI and Text Mesh Pro Ugui labels.
	/// </summary>
	public enum LabelAnchor : byte
	{
		///<summary>Upper Left corner of the screen.</summary>
		UpperLeft, 
		
		///<summary>Upper Right corner of the screen.</summary> 
		UpperRight, 
		
		///<summary>Lower Left corner of the screen.</summary>
		LowerLeft, 
		
		///<summary>Lower Right corner of the screen.</summary>
		LowerRight
	}
}
