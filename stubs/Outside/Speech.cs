// Stand-in for Microsoft.CognitiveServices.Speech: the app only holds a recognizer; nothing is heard here.
namespace Microsoft.CognitiveServices.Speech
{
    public class SpeechRecognizer
    {
    }
}
