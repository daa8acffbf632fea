namespace elbeRo.Audio
{
	/// <summary>
	/// determines how playing AudioClips with loop=true are treated in the system
	/// </summary>
	public enum LoopType
	{
		/// <summary>
		/// Every Asset will have its own loop value set
		/// </summary>
		None,
		
		/// <summary>
		/// The Asset with the value of <see cref="Asset.Loop"/> set to  <c>true</c> _will_ loop,
		/// The stopping of the audio will be changed to a transition.
		/// </summary>
		Clip,
		
		/// <summary>
		/// The Asset with the value of <see cref="Asset.Loop"/> set to  <c>true</c> _will_ loop.
		/// This option will try to find the next asset after the starting one that is not the starting asset.
		/// It will start there and play the sequence till the last asset in the sequence and restest the next pointer after the starting asset.
		/// The stopping of the audio will be changed to a transition.
		/// This will _change_ the <see cref="Sequence.Playing"/> value of the current index, so only one index can loop
		/// </summary>
		Sequence,
		
		/// <summary>
		/// The Asset with the value of the <see cref="Asset.Loop"/> set to <c>true</c> _will_ loop
		/// This option will play the sequence and go back to the begining of the sequence when the last asset was played.
		/// This will _change_ the <see cref="Sequence.Playing"/> value of the current index, so only one index can loop
		/// </summary>
		SequenceLoopLast,
		
		/// <summary>
		/// overrides the Settings of <see cref="elbeRo.Audio.AudioSequence.PickType"/> and sets it to <see cref="elbeRo.Audio.PickType"/>.RandomNotTwice 
		/// </summary>
		SequenceRandomOrder,
		
		/// <summary>
		/// overrides the Settings of <see cref="elbeRo.Audio.AudioSequence.PickType"/> and sets it to <see cref="elbeRo.Audio.PickType"/>.DisabledTwice 
		/// the current sequence/asset  will be played back to back once
		/// </summary>
		SequenceOnce
	}
}
