// Stand-in for UnityEngine.UI (Text, TextGenerator, TextGenerationSettings): only the members this project calls.
using System;

namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        public string text = "";
        public int fontSize = 14;

        public TextGenerationSettings GetGenerationSettings(Vector2 extents)
        {
            return new TextGenerationSettings { fontSize = fontSize, generationExtents = extents };
        }

        public override string Describe()
        {
            return "text=" + text + Alpha();
        }
    }
}

namespace UnityEngine
{
    public struct TextGenerationSettings
    {
        public int fontSize;
        public Vector2 generationExtents;
    }

    /// A plain estimate: 25 px per line; a line wraps after width / (fontSize * 0.6) characters.
    public class TextGenerator
    {
        public float GetPreferredHeight(string str, TextGenerationSettings settings)
        {
            int perLine = Math.Max(1, (int)(settings.generationExtents.x / (Math.Max(1, settings.fontSize) * 0.6f)));
            int lines = 0;
            foreach (string line in (str ?? "").Split('\n'))
            {
                lines += Math.Max(1, (line.Length + perLine - 1) / perLine);
            }
            return lines * 25f;
        }
    }
}
