/*
 * Shows rotating study messages: a ticker line at the bottom that gets a random text every 5
 * seconds, and a large box whose text alternates between two lists and slides in again every 7
 * seconds. Two coroutines set text, text2, flip, anim and dialog, and OnGUI reads them on each GUI
 * call to draw the bar, the label and the moving box.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class MESSAGE : MonoBehaviour
{
    public string text;
    public string text2;
    public Texture background;
    public GUIStyle myStyle;
    private float pos;
    private bool dialog;
    private float anim;
    public bool flip;
    public virtual IEnumerator Start()
    {
        // Message runs here and again on the first pass of the loop before any wait, so the first
        // text is replaced at once.
        Message();
        StartCoroutine(Dialog());
        while (true)
        {
            Message();
            yield return new WaitForSeconds(5f);
        }
    }

    public virtual void Update()
    {
    }

    public virtual IEnumerator Dialog()
    {
        while (true)
        {
            // flip alternates each cycle, so the two dialog texts take turns, and the same value
            // chooses the slide direction in OnGUI.
            if (flip)
                flip = false;
            else
                flip = true;
            DialogMessage(flip);
            // anim is the slide offset: it starts at 3 times the screen height and OnGUI lowers it
            // toward zero.
            anim = Screen.height * 3;
            dialog = true;
            yield return new WaitForSeconds(7f);
            // No yield follows this, so the next pass sets dialog back to true at once and the box
            // simply restarts with the other text.
            dialog = false;
        }
    }

    public virtual void OnGUI()
    {
        // These steps use Time.deltaTime but run on every OnGUI call, and Unity can call OnGUI
        // more than once per frame, so the speed is at least 100 pixels per second.
        if (!(anim <= 0))
            anim -= Time.deltaTime * 100;
        pos += Time.deltaTime * 50;
        // pos wraps back to 0 once it passes 30 screen widths.
        if (!(pos <= Screen.width * 30))
            pos = 0f;
        // The bar spans 0.93 to 1.03 of the height, so its lower part falls below the screen. The
        // label sits slightly above it, at 0.915.
        GUI.DrawTexture(new Rect(0, Screen.height * 0.93f, Screen.width, Screen.height * 0.1f), background, ScaleMode.StretchToFill, true, 10f);
        GUI.Label(new Rect(0, Screen.height * 0.915f, Screen.width, Screen.height * 0.1f), text, myStyle);
        if (dialog)
        {
            GUI.depth = 5;
            if (flip)
            {
                // Here x = anim - 1.1 * width, so the box moves in from the right. For a 1000 by
                // 600 screen it starts at 700 and reaches 0 when anim falls to 1100.
                GUI.DrawTexture(new Rect(anim - Screen.width - Screen.width * 0.1f, Screen.height * 0.2f, Screen.width * 0.7f, Screen.height * 0.6f), background, ScaleMode.StretchToFill, true, 10f);
                GUI.Label(new Rect(anim - Screen.width - Screen.width * 0.05f, Screen.height * 0.2f, Screen.width * 0.6f, Screen.height * 0.6f), text2, myStyle);
            }
            else
            {
                // y = anim - 2.2 * height, so the box rises from 0.8 * height. Its top reaches 0.2 *
                // height, the same spot as the other branch, when anim = 2.4 * height.
                GUI.DrawTexture(new Rect(Screen.width * 0.15f, -Screen.height * 2.2f + anim, Screen.width * 0.7f, Screen.height * 0.6f), background, ScaleMode.StretchToFill, true, 10f);
                GUI.Label(new Rect(Screen.width * 0.2f, -Screen.height * 2.2f + anim, Screen.width * 0.6f, Screen.height * 0.6f), text2, myStyle);
            }
            GUI.depth = 0;
        }
    }

    public virtual void DialogMessage(bool flip)
    {
        // The parameter hides the flip field, so both checks read the argument and exactly one of
        // them assigns text2.
        if (flip)
            text2 = "To be a successful science student?\nMust study with excellence in\n\nEnglish\nPhysics\nChemistry\nBiology\n\nSTOP PLAYING EXCESSIVE GAMES GET\nSERIOUS WITH YOUR STUDIES";
        if (!flip)
            text2 = "To be a successful science student?\nMust study with excellence in\n\nEnglish\nMathematics\nGeography\nHistory\nEconomics\n\nSTOP PLAYING EXCESSIVE GAMES GET\nSERIOUS WITH YOUR STUDIES";
    }

    public virtual void Message()
    {
        // Range with int bounds excludes the upper one, so a is 1 to 30 and any branch below can
        // be chosen.
        int a = UnityEngine.Random.Range(1, 31);
        if (a == 1)
            text = "Study curriculum before gaming. ";
        if (a == 2)
            text = "Games can wait but study time cannot wait. ";
        if (a == 3)
            text = "Attend classes punctually, put game aside. ";
        if (a == 4)
            text = "Mathematics is all through study period not games. ";
        if (a == 5)
            text = "Understand your studies more than gaming. ";
        if (a == 6)
            text = "Study more and Play less of games. ";
        if (a == 7)
            text = "More studies less games. ";
        if (a == 8)
            text = "Gaming can take all your study time. ";
        if (a == 9)
            text = "Excessive gaming is time wasting";
        if (a == 10)
            text = "Gaming can destroy your study emotions. ";
        if (a == 11)
            text = "Have a proper curriculum plan and Game less. ";
        if (a == 12)
            text = "Study now and enjoy in future. ";
        if (a == 13)
            text = "Game addiction will destroy your future. ";
        if (a == 14)
            text = "Hard work guarantee success not more games. ";
        if (a == 15)
            text = "Develop daily study time table not gaming time table. ";
        if (a == 16)
            text = "Say NO to too much gaming. ";
        if (a == 17)
            text = "Good science students can become Doctors, Engineers. ";
        if (a == 18)
            text = "Good science students can become Lawyers, Bankers. ";
        if (a == 19)
            text = "Excessive or Addictive gamers may not have carrier or future";
        if (a == 20)
            text = "Excessive and Addictive gamers may miss classes. ";
        if (a == 21)
            text = "Excessive gamers may perform poorly in school. ";
        if (a == 22)
            text = "Addicted gamers drop out of school. ";
        if (a == 23)
            text = "Excessive gaming can reduce study emotions. ";
        if (a == 24)
            text = "Excess gaming can lead to aggressive Behaviour. ";
        if (a == 25)
            text = "Make sure you graduate. ";
        if (a == 26)
            text = "Excessive gamers may transfer from school to school. ";
        if (a == 27)
            text = "Excessive may take longer time to graduate. ";
        if (a == 28)
            text = "Excessive or Addictive gamers may graduate with poor grade. ";
        if (a == 29)
            text = "Excessive or Addictive gamers may not graduate. ";
        if (a == 30)
            text = "Excessive or Addictive gamers may drop out of school. ";
    }
}
