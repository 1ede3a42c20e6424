// Stand-in for the UI extensions' TextPic: a text whose links raise onHrefClick with their name
// (the start program's `link NAME`).
namespace UnityEngine.UI.Extensions
{
    using UnityEngine.Events;

    public class TextPic : Text
    {
        public class HrefClickEvent : UnityEvent<string> { }

        public HrefClickEvent onHrefClick = new HrefClickEvent();
    }
}
