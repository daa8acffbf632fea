/*
 * On Awake, when the screen is 2436 pixels tall or the editor test flag is on, the header sprite
 * grows by twice Offset and Content's top edge moves down by Offset.
 */
using UnityEngine;

public class iPhoneXResizer : MonoBehaviour
{
    public bool TestingiPhoneXResizing;
    public float Offset;
    public SpriteRenderer HeaderSprite;
    public RectTransform Content;

    void Awake()
    {
        if (Screen.height == 2436 || (TestingiPhoneXResizing && Application.isEditor))
        {
            Debug.Log("iPhoneX detected!");
            HeaderSprite.size += new Vector2(0f, Offset * 2);
            Content.offsetMax = new Vector2(0f, -Offset);

        }
    }
}
