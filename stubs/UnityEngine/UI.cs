// Stand-in for the engine's UI components: holders of their values, drawn by no one.
namespace UnityEngine.UI
{
    public class Canvas : Behaviour
    {
    }

    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class Toggle : Behaviour
    {
        public bool isOn { get; set; }
    }
}
