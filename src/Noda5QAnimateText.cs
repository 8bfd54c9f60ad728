using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Typewriter effect that reveals a Text's string in proportion to elapsed time.
/// </summary>
public class Noda5QAnimateText : MonoBehaviour
{
    bool animationStarted=false;
    float timeAnimation=0;
    float timeTotal;

    string text;

    Text txt;

    // Use this for initialization
    void Start()
    {
    }

    public void animateString(float time, string t, Text tx)
    {
        // An animation still running is first finished, so the old Text keeps its full string.
        if (timeAnimation != 0)
        {
            txt.text = text;
        }
        txt = tx;
        text = t;
        timeAnimation = time;
        timeTotal = timeAnimation;

        animationStarted = true;
    }

    public void endAnimation()
    {
        timeAnimation = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (!animationStarted) { return; }
        timeAnimation -= Time.deltaTime;

        if (timeAnimation <= 0)
            timeAnimation = 0;

        // Shown length is the elapsed fraction times the length. Example: 10 characters over 2 s
        // shows 5 after 1 s. A time of zero shows the whole string at once.
        txt.text = timeTotal > 0 ? text.Substring(0, (int)((timeTotal - timeAnimation) * text.Length / timeTotal)) : text;
    }
}
