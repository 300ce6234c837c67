/*
 * Holds a token, a token file string and a message.
 */
namespace Lordalia.Portable.Pages
{
    public class TokenFileData
    {
        public string Token { get; set; }
        public string TokenFile { get; set; }
        public string Mesg { get; set; }
    }
}
