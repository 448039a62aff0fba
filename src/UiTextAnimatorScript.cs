/*
 * Types out the Text's starting string one character every 0.125 seconds, after clearing it in
 * Awake. A 40-character line takes five seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class UiTextAnimatorScript : MonoBehaviour {

    Text txt;
    string story;
    void Awake()
    {
        txt = GetComponent<Text>();
        story = txt.text;
        txt.text = string.Empty;

        StartCoroutine("PlayText");
    }
    IEnumerator PlayText()
    {

        foreach(char c in story)
        {
            txt.text += c;
            yield return new WaitForSeconds(0.125f);
        }
    }
}
