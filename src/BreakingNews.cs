/*
 * Builds one news line from messages, newest first, each separated by " / ", together with a
 * rectangle whose width is zeroed whenever the text changes.
 */
using UnityEngine;

public class BreakingNews
{
    public static string news = string.Empty;

    public static bool displayed = false;

    public static Rect messageRect;

    public static void Clear()
    {
        news = string.Empty;
        messageRect.width = 0.0f;
    }

    /// <summary>
    /// Adding "B" to "A" gives "B / A".
    /// </summary>
    public static void AddMessage(string msg)
    {
        if ( news == string.Empty)
        { 
            news = msg;
        }
        else
        {
            news = msg + " / " + news;
        }

        messageRect.width = 0.0f;
    }


}
