/*
 * Shares a line holding the best score saved in PlayerPrefs, which is 0 when none is saved.
 */
using UnityEngine;
using System.Collections;

using EasyMobile;

public class shareTextScript : MonoBehaviour {

    public void ShareText()
    {
        Sharing.ShareText("My best score is " + PlayerPrefs.GetInt("bestScore") + ". Can you beat it?");
    }
}
