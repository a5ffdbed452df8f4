// Stand-in for the TextMeshPro (TMPro) text field and text label that ElasticCollision reads and
// writes: each only holds its text.
namespace TMPro
{
    public class TMP_InputField
    {
        public string text = "";
    }

    public class TextMeshProUGUI
    {
        public string text = "";
    }
}
