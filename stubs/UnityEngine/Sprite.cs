// Stand-in for the Unity engine's Sprite: a 2D image asset, here a named placeholder over a texture.
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Texture2D texture;
    }
}
