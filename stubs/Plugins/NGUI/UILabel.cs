// Stand-in for NGUI's UILabel: the text of a label, its font and size. Nothing is drawn; the printed
// size is worked out from the text with a fixed cell of fontSize × fontSize per character.
using System.Text.RegularExpressions;
using UnityEngine;

public class UILabel : UIWidget
{
    // NGUI's inline codes: colours [rrggbb] / [rrggbbaa], [-], [b] [i] [u] [s] [sub] [sup] and their ends, [url=...] [/url].
    static readonly Regex sCodes = new Regex(@"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?[bius]|/?sub|/?sup|url=[^\]]*|/url)\]");
    static readonly Regex sUrl = new Regex(@"\[url=([^\]]*)\]");

    string mText = "";
    int mFontSize = 16;
    Font mTrueTypeFont;

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }

    public int fontSize
    {
        get { return mFontSize; }
        set { mFontSize = value; }
    }

    public Font trueTypeFont
    {
        get { return mTrueTypeFont; }
        set { mTrueTypeFont = value; }
    }

    /// <summary>(longest line × fontSize, lines × fontSize) of the text without its inline codes.</summary>
    public Vector2 printedSize
    {
        get
        {
            if (string.IsNullOrEmpty(mText)) return Vector2.zero;
            string[] lines = sCodes.Replace(mText, "").Split('\n');
            int longest = 0;
            foreach (string line in lines)
            {
                if (line.Length > longest) longest = line.Length;
            }
            return new Vector2(longest * mFontSize, lines.Length * mFontSize);
        }
    }

    /// <summary>
    /// Without glyph positions the point cannot be placed in the text, so the label's first [url=...] link
    /// stands for the one under it; null when the text has no link.
    /// </summary>
    public string GetUrlAtPosition(Vector3 worldPos)
    {
        Match m = sUrl.Match(mText);
        return m.Success ? m.Groups[1].Value : null;
    }
}
