/*
 * Text choice extended with a preview sprite, exposed read-only through Image.
 */
using UnityEngine;
using StoryTime.StoryStateMachine.Nodes;
namespace StoryTime.StoryStateMachine.Choices {
  [AddComponentMenu("StoryTime/Image Choice")]
  public class ImageChoice: TextChoice {
    [SerializeField]
    [elbeRo.Attributes.Preview]
    private Sprite image;

    public Sprite Image{
      get{
        return image;
      }
    }
  }
} 
