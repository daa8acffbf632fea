using System;


namespace elbeRo.Audio
{
	/// <summary>
	/// describe how a sequence is player, this value is used for multiple functions when playing a sequence of audios.
	/// </summary>
	public enum PickType
	{	
		/// <summary>
		/// Play the sequence or asset once
		/// </summary>
		Disabled,
		
		/// <summary>
		/// use the sequence in the order in whiche they are in the list. when the end of the list is reached it will start from the beginnig.
		/// </summary>
		Sequence,
		
		/// <summary>
		/// Use every asset in the sequence once in a random order. addtionaly the next time the sequence is repeated the next pick is taken from the last in the row.
		/// </summary>
		Random,
		
		/// <summary>
		/// the SequencePick with the value <c>Random</c> does pick a asset that is picked as the next asset again after the first playback.
		/// This value solvs the problem that the next pick is not the same as the current.
		/// </summary>
		RandomNotTwice,
		
		/// <summary>
		/// starts the sequnece from the begining after the last asset was played and starts from the first asset in the sequence.
		/// </summary>
		LoopStartingWithFirst
	}
}
