// Stand-in for UnityEngine.UI's Text (engine stand-in; not Unity's code).
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        private string m_Text = "";

        public string text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }
    }
}
