/*
 * Holds one tutorial entry of a kind number, text and an int, defaulting to zero and empty text.
 */
using UnityEngine;

public class TutorialData
{
    public int tutorial_kind;
    public string tutorial_text;
    public int tutorial_get;

    public TutorialData()
    {
        tutorial_kind = 0;
        // Default text is empty, not null, so string members on a default instance won't throw.
        tutorial_text = string.Empty;
        tutorial_get = 0;
    }

    public TutorialData(int kind, string text, int get)
    {
        tutorial_kind = kind;
        tutorial_text = text;
        tutorial_get = get;
    }
}
