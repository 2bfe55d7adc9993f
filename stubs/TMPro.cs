// A plain stand-in for TextMeshPro: only the member that the scripts in src/ call.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component { public string text = ""; }
}
