/*
 * Inspector attribute carrying an optional character property path; the parameterless constructor
 * leaves that path null.
 */
using UnityEngine;
namespace StoryTime.Attributes {
  public class CharacterExpressionAttribute:PropertyAttribute{
    public readonly string characterPropertyPath;

    public CharacterExpressionAttribute(string characterPropertyPath){
      this.characterPropertyPath = characterPropertyPath;
    }

    public CharacterExpressionAttribute(){
    }
  }
}
