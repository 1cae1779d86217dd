/*
 * Declares an internal class whose single method has an empty body.
 */
namespace oPhotoAlbum2
{
    internal class oImage
    {
        public void Tread_LoadImage()
        {
        }
    }
}
