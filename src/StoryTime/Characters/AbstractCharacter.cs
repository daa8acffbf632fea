/*
 * Abstract base implementing ICharacter for concrete character types to derive from.
 */
using System.Runtime.CompilerServices;
namespace StoryTime.Characters { 
  public abstract class AbstractCharacter: ICharacter { }
} 
