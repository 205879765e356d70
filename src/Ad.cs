/*
 * Holds an ad's raw image bytes together with its URL string.
 */
namespace GSMDevice
{
    public class Ad
    {
        public byte[] ImageBytes { get; set; }
        public string URL { get; set; }
    }
}
